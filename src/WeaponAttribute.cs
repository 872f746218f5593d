/*
 * Base firing stats, mostly filled by Weapon.InitWeapon, plus the buff percentages that Weapon's
 * derived properties add on top of those stats.
 */
using UnityEngine;

[System.Serializable]
public class WeaponAttribute
{	
	[HideInInspector]
	public float cdTime; // 发射子弹的间隔时间
    public float range; // 发射子弹的射程
	[HideInInspector]
	public int loaderSize;	// 装弹量
	public float bulletSpeed = 20f; // 子弹速度
    [HideInInspector]
    public float dmgPerBullet;
    [HideInInspector]
    public float critProb; // 暴击概率
    [HideInInspector]
    public float critRate; // 暴击倍率
}


public class WeaponBuffAttribute
{
    public float cdTimePer;
    public float rangePer;
    public float loaderSizePer;
    public float dmgPerBulletPer;
    public float critScalePer;
    public float critProbPer;
}
