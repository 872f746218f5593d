/// <summary>
/// Sent by a pay agent when the player cancels the purchase or the SDK gives no result.
/// </summary>
public delegate void OnAppPayCanceled();
