/*
 * Serializable damage record a bullet carries; DamageManager sums dmg per target and caches the
 * target's receiver components here.
 */
using UnityEngine;
using VelteLix;

[System.Serializable]
public class BulletInfo {

    public float dmg;
    public GameObject shooter;
    public Vector3 direction;
    public int effect;
    public WeaponData weaponData;
    public LocalEnemyController enemyController;
	public SinglePlayerController playerController;
    public DamagableItem damagableItem;
    public bool boom;
}
