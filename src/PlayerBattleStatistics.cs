using UnityEngine;

/// <summary>
/// One battle's figures for a player: gold collected, zombies killed and deaths. Each death raises
/// the diamond price of the next resurrection by CsConst.BASE_RESURRECTION_COST.
/// </summary>
public class PlayerBattleStatistics : MonoBehaviour
{
	private int _collectedGold;
	private int _killedZombies;
	private int _deathCount;

	/// <summary>
	/// 3 diamonds after the first death, 6 after the second, and so on.
	/// </summary>
	public int ResurrectionDiamond
	{
		get { return CsConst.BASE_RESURRECTION_COST * Mathf.Max(1, _deathCount); }
	}

	public void OnCollectGold(int gold)
	{
		_collectedGold += gold;
	}

	public void OnKilledZombie()
	{
		_killedZombies++;
	}

	public void OnDeath()
	{
		_deathCount++;
	}
}
