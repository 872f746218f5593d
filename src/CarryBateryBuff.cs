using VelteLix;

/// <summary>
/// The hero carries a battery. It has no time limit: a defence turret takes it off when the hero
/// brings the battery there.
/// </summary>
public class CarryBateryBuff : BuffBase
{
	public CarryBateryBuff(CharacterStatus charState)
		:base(PlayerBuff.CarryBatery, charState)
	{
		auto = false;
	}

	public override string BuffInfo
	{
		get
		{
			return StaticGameScripts.GetSceneScript("GainItemInfo").GetScript("Battery");
		}
	}
}
