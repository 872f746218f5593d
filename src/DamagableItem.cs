/*
 * Base for destructible scene objects: it owns Life and its cached maximum, a pooled health bar
 * fed through the HealthChange event, and the destruction reactions. Damage enters through
 * ApplyDamage, passes through a replaceable controller and comes back to OnDamageApplying. That
 * method lowers Life and either flashes the hit color or broadcasts OnItemDestroyed to the
 * components on the object. Awake must fill baseLife from the data tables before anything reads
 * MaxLife, because the first read caches the result.
 */
using UnityEngine;
using System.Collections;

public delegate void OnHealthChange (float percent);

public class DamagableItem : DamagableObject {
	private static int testGameObject = 0;   //test
	private int id = testGameObject++;   //test
	public int objId;
	public float dmg;

	public Color onHitColor;
	public Color DamagedColor;
	public float baseLife;
	public Renderer mainRender;

	public AudioClip destroySound;
	public event OnHealthChange HealthChange;

	public GameObject healthBarPrefab;
	public Transform healthBarAnchor;

	protected GlobalPlayerInfo playerInfo;
	protected Color mainColor;
	protected HealthBar healthBar;
	protected GameObject healthBarGo;

	private float actualLife;
	private float totalLife;

	private bool isXmlData = false;
	private DamagableItemZerosDataTest damagableItemZerosData;
	
	private DamagableItemController controller;

	/// <summary>
	/// Created lazily as the single-item controller; assigning a new one also starts a
	/// once-per-second SendDamageInfo loop that runs for as long as Life stays above -1.
	/// </summary>
	public DamagableItemController Controller {
		get {
			if(controller == null){
				controller = new SingleDamagableItemController(this);
			}
			return controller;
		}
		set {
			controller = value;
			StartCoroutine(InvokeDamageInfoSending());
		}
	}

	/// <summary>
	/// Table-driven items use their base value plus one (baseLife 99 gives 100); others scale
	/// baseLife by level.
	/// </summary>
	protected virtual int CalculateMaxLife (int level) {
		if(isXmlData)
			return (int)(1 + baseLife);
		else
			return CsConst.CalculateItemHealth(baseLife, level, 0.8f);
	}

	protected virtual void disableAllRender(){
		Renderer[] renders = GetComponentsInChildren<Renderer>();
		for(int i = 0; i < renders.Length; ++i){
			renders[i].enabled = false;
		}
		renderer.enabled = false;
	}

	protected virtual void enableAllRender(){
		Renderer[] renders = GetComponentsInChildren<Renderer>();
		for(int i = 0; i < renders.Length; ++i){
			renders[i].enabled = true;
		}
		renderer.enabled = true;
	}

	protected virtual void Awake () {
		if( destroySound != null && !audio )
			gameObject.AddComponent<AudioSource>();
		if( audio != null )
			audio.Stop();
		playerInfo = GlobalPlayerInfo.instance;
		mainColor = Color.white;
		if(mainRender){
			if(mainRender.material.HasProperty("_Color")){
				mainColor = mainRender.material.color;
			}
		} else {
			Renderer render = GetComponentInChildren<Renderer>();
			if(render.material.HasProperty("_Color")){
				mainColor = render.material.GetColor("_Color");
			}
 		}
		
		// Must run before MaxLife is read, because MaxLife caches its first result and
		// CalculateMaxLife depends on the baseLife and isXmlData set here.
		setBaseLife();
		
		// Assigned to the field, not to Life, so no HealthChange event or subclass stage logic
		// runs during setup.
		actualLife = MaxLife;
	}

	private void OnEnable () {
		if (healthBarPrefab != null) {
			// Requires healthBarAnchor whenever a prefab is set; the bar follows the anchor and is
			// updated through HealthChange.
			healthBarGo = VelteLix.GamePool.spawn(healthBarPrefab, true);
			healthBarGo.transform.position = healthBarAnchor.position;
			healthBar = healthBarGo.GetComponent<HealthBar>();
			healthBar.followTransform = healthBarAnchor;
			healthBarGo.SetActive(true);
			//make the event listen on it
			HealthChange += healthBar.SetHealth;
		}
	}

	private void OnDisable () {
		if (healthBar != null)
			HealthChange -= healthBar.SetHealth;
		if (healthBarGo != null) {
			VelteLix.GamePool.despawn(healthBarGo);
			healthBarGo = null;
			healthBar = null;
		}
	}


	void setBaseLife() {
		DamagableItemData itemData = StaticGameData.GetDamagableItem(objId);
		if(objId > 0 && itemData != null){
			isXmlData = true;
			baseLife = itemData.baseLife;
			// Damage grows with the square of the first digit of the map ID: baseDmg 10 on map 305
			// gives 10 * (1 + 9) = 100.
			if(itemData.baseDmg > 0)
				dmg = (float)(itemData.baseDmg *
				              (1 + System.Math.Pow(System.Double.Parse(CommonFunction.currentMapID.ToString().Substring(0,1)), 2)));
		} else {
			// The per-map table is cached and fetched again only when the scene map changes;
			// entries are matched by objName.
			if (damagableItemZerosData == null || damagableItemZerosData.sceneIDE != VelteLix.GameData.CurrentSenceMapID)
			{
				damagableItemZerosData = StaticGameData.DamagableItemZerosDatasTest[VelteLix.GameData.CurrentSenceMapID];
			}
			if (damagableItemZerosData != null)
			{
				DamagableMapData mapData = StaticGameData.getDamagableItemZeroData(damagableItemZerosData.itemZeros, objName);
				if (mapData != null)
				{
					isXmlData = true;
					baseLife = mapData.baseLife;
				}
			}
		}
	}

	public void ApplyDamage(BuffDmgInfo buffDmg) {
		Controller.ApplyDamage(buffDmg);
	}

	public void ApplyDamage(BulletInfo bulletHit) {
		Controller.ApplyDamage(bulletHit);
	}

	public virtual void OnDamageApplying(int dmg, GameObject applier) {
		//检查最后一击是不是主角
		try{
		// Only player hits count, and an item already at or below zero ignores further damage.
		if(applier.tag != "Player")
			return;
		if(Life <= 0)
			return;
		}catch{}
		Life -= dmg;
        

		if(Life <= 0)
			SendMessage("OnItemDestroyed", applier, SendMessageOptions.DontRequireReceiver);
		else
			StartCoroutine(OnHitChangeColor());
	}

	protected void PlayDestroySound () {
		//destroy sound plays independantly
		if(destroySound) {
			GameObject soundObj = new GameObject("Sound");
			SoundFXController sfx = soundObj.AddComponent<SoundFXController>();
			sfx.PlayOneShot(destroySound,0, false);
			StartCoroutine(DestroySoundObject(soundObj));
		}
	}

	protected virtual IEnumerator OnHitChangeColor () {
		if(!mainRender)
			yield break;
		mainRender.material.color = onHitColor;
		yield return new WaitForSeconds(0.1f);
		mainRender.material.color = mainColor;
	}

	protected IEnumerator DestroySoundObject (GameObject soundObj) {
		if(soundObj.audio)
			yield return new WaitForSeconds(destroySound.length);
		if(soundObj)
			VelteLix.GamePool.despawn(soundObj);
	}

	/// <summary>
	/// Raises the item destroyed event.
	/// </summary>
	/// <param name='applier'>
	/// Applier.
	/// </param>
	void OnItemDestroyed(GameObject applier) {
		PlayDestroySound();
		StartCoroutine(Counter.OnDestoryObj(objId));
		if (healthBar != null)
			HealthChange -= healthBar.SetHealth;
		if (healthBarGo != null) {
			VelteLix.GamePool.despawn(healthBarGo);
			healthBarGo = null;
			healthBar = null;
		}
		SendMessage("OnDropItem",SendMessageOptions.DontRequireReceiver);
	}

	IEnumerator InvokeDamageInfoSending () {
		while(Life > -1){
			controller.SendDamageInfo();
			yield return new WaitForSeconds(1);
		}
	}

	public virtual float Life {
		get {
			return actualLife;
		} set {
			actualLife = value;
			// The event gets a fraction of totalLife, e.g. 50 of 200 gives 0.25; totalLife is the
			// cached field, which Awake fills by reading MaxLife.
			if(HealthChange != null)
				HealthChange(value/totalLife);
		}
	}

	public float MaxLife {
		get {
			// Zero means not yet computed, so a result of zero would be recalculated on every
			// read.
			if(totalLife == 0){
				GlobalPlayerInfo tmpPlayerInfo = GlobalPlayerInfo.instance;
				totalLife = CalculateMaxLife(StaticGameData.GetMapLevel(tmpPlayerInfo.currentMapID, 
				                                                        tmpPlayerInfo.currentGameMode));
			}
			return totalLife;
		}
	}
}
