namespace VelteLix
{
	/// <summary>
	/// How a window comes in when shown: not at all, fading in, growing from small, or sliding down.
	/// </summary>
	public enum ViewAnimationType
	{
		None,
		Alpha,
		Scale,
		Position,
	}
}
