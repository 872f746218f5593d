/// <summary>
/// What a slot machine prize pays.
/// </summary>
public enum SlotMachinePrizetype
{
    Gold = 0,
    Diamond,
}
