using VelteLix;

/// <summary>
/// Protection after a resurrection: while it lasts the hero takes no damage.
/// </summary>
public class BornBackBuff : BuffBase
{
	public BornBackBuff(CharacterStatus charState)
		:base(PlayerBuff.BornBack, charState)
	{
		auto = true;
	}

	/// <summary>
	/// A second resurrection only restarts the protection.
	/// </summary>
	public override void RefreshBuff(BuffBase newBuff)
	{
		this.duration = newBuff.duration;
	}
}
