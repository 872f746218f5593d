/// <summary>
/// Character bonuses from buffs and skills. The *Per fields that are added to start at 0 (0.2 means
/// +20%); expPer and cdTimePer are multipliers that start at 1.
/// </summary>
public class CharBuffAttribute
{
	public float hpPer;
	public float mSpeedPer;
	public float def;
	public float goldPer;
	public float expPer = 1f;
	public float cdTimePer = 1f;
}
