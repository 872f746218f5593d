/*
 * A plain data holder for one ranking row, built before the row is shown.
 */
using UnityEngine;

public class RankingData
{	
	public int RankingId;	
	public string PlayerName;	
	public string DiamondCount;	
	public string KillPoint;
	public Texture HeadDescTexName;
}
