/// <summary>
/// Sent by a pay agent when the billing SDK reports the purchase failed.
/// </summary>
public delegate void OnAppPayFaild();
