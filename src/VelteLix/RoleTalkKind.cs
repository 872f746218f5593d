namespace VelteLix
{
	/// <summary>
	/// The moments a hero says a line of its own.
	/// </summary>
	public enum RoleTalkKind
	{
		SelectRole,
		GameWin,
		GameFail,
		RoleResurrection,
		ZombieDead,
	}
}
