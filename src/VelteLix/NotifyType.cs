namespace VelteLix
{
	/// <summary>
	/// What a notice tells of: a finished task or a reached achievement.
	/// </summary>
	public enum NotifyType
	{
		Task,
		Achievement,
	}
}
