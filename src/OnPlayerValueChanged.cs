/// <summary>
/// Called with the new value when a player's gold, diamonds, level, experience or health changes.
/// </summary>
public delegate void OnPlayerValueChanged(int value);
