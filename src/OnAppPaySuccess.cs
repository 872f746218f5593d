/// <summary>
/// Sent by a pay agent when the billing SDK reports the purchase paid.
/// </summary>
public delegate void OnAppPaySuccess();
