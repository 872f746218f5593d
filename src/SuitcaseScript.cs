/*
 * A spinning pickup that, when the local player touches it on the matching map, either pays out
 * gold or hands over a temporary weapon. Awake fills the reward fields from CsConst, Start copies
 * them into a BoxWeaponBuff, and OnTriggerEnter compares the player's current gun damage with Dmg
 * to choose the outcome.
 */
using System.Collections;
using UnityEngine;
using VelteLix;

public class SuitcaseScript : EatableItem {
	public Texture WeaponIcon;
	[HideInInspector]
	public string WeaponName;
	[HideInInspector]
	public int DurationTime;
	[HideInInspector]
	public string WeaponType;
	[HideInInspector]
	public int WeaponId;
	private BoxWeaponBuff boxWeapon;
	private string playerName;
	public GameObject FlashTarget;
	[HideInInspector]
	public int Dmg;
	
	private Vector3 rotateTrans = new Vector3();
	public float rotateSpeed=1.5f,existTime=90,bumpTime=0.5f;
	private int modelId;
	private float startTime;
	[HideInInspector]
	public int gold = 0;
	private Vector3 startPosition;
	
	[HideInInspector]
	public int MapID;
	void Awake(){
		WeaponName = CsConst.ExperienceWeaponName;
		DurationTime = CsConst.DurationTime;
		WeaponType = CsConst.ExperienceWeaponType;
		WeaponId = CsConst.ExperienceWeaponId;
		Dmg = CsConst.ExperienceWeaponDmg;
		gold = CsConst.ReimburseGold;
		MapID = CsConst.ProperMapId;
	}
	
	// Use this for initialization
	void Start () {
		startTime = Time.time;
		startPosition = transform.root.position;
		modelId = PlayerStoreData.Instance.selectedCharID;
		// selectedCharID is treated as 1-based here: ID 1 reads charData[0].
		playerName = PlayerStoreData.Instance.charData[modelId-1].charName;
		MapID = CsConst.ProperMapId;
		// The buff is built once from the values Awake set, so fields changed after Start are not
		// carried into it.
		boxWeapon = new BoxWeaponBuff();
		boxWeapon.WeaponId = WeaponId;
		boxWeapon.WeaponName = WeaponName;
		boxWeapon.WeaponType = WeaponType;
		boxWeapon.DurationTime = DurationTime;
		boxWeapon.PlayerName = playerName;
	}
	// Update is called once per frame
	void Update () {
		transform.RotateAroundLocal(Vector3.up,rotateSpeed*Time.deltaTime);
	}
	
	protected override void OnTriggerEnter(Collider theCollision)
	{
		if(theCollision.gameObject.layer == LayerMask.NameToLayer("myPlayer") && GlobalPlayerInfo.instance.currentMapID == MapID )
		{
			int id = PlayerStoreData.Instance.SelectedChar.outfit.currentGunID;
			//武器等级
			int GunLevel = PlayerStoreData.Instance.GetGun(id).grade;
			//数据库中武器对应等级的伤害
			float s = StaticGameData.GetWeaponData(id).power[GunLevel];
			// If the current gun already does more damage than the boxed weapon, the player gets
			// gold instead: a power of 120 against Dmg 100 pays gold, while 100 against 100 hands
			// over the weapon.
			if(s>Dmg)
			{
				OnEaten(theCollision.gameObject);
			}
			else
			{
				// The weapon path passes the prebuilt buff to HeroChangeGun, shows the weapon's
				// icon and returns this object to GamePool.
				GameObject.Find("GlobalData").GetComponent<HeroChangeGun>().GetBoxWeaponInfo(boxWeapon);
				GameData.battleSceneNGUI.uiGunIcon.spriteName = "bg_"+WeaponName;
				GamePool.despawn(gameObject);
			}
		}
	}
	
	protected override void OnEaten(GameObject eater)
	{
		// Gold is credited to the touching player before the base class handles the pickup.
		eater.GetComponent<PlayerController>().OnTryCollectGold(gold);
        base.OnEaten(eater);
	}
	
	private void Flash()
	{
		StartCoroutine(Disapearing());
	}
	
	private IEnumerator Disapearing(){
		StartCoroutine(Blinking());
		yield return new WaitForSeconds(3);
	}
	
	private IEnumerator Blinking(){
		while(renderer){
			FlashTarget.renderer.enabled = !renderer.enabled;
			yield return new WaitForSeconds(0.1f);
		}
	}
	
}
