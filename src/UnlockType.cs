/// <summary>
/// What a pay-for-unlock panel unlocks: the assigned scenes or endless mode.
/// </summary>
public enum UnlockType
{
	AssignScene,
	Endless
}
