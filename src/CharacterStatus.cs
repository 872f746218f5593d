using UnityEngine;
using System.Collections;
using VelteLix;

/// <summary>
/// A hero's battle values: HP, attack, defence, speed and crit from the level table, the talents
/// and the buffs, plus damage, healing, level-up and resurrection. CurrentHp is mirrored into
/// gamingCharData.hp, which other code reads to tell whether the hero is dead.
/// </summary>
public class CharacterStatus : MonoBehaviour
{
	public GamingCharData gamingCharData = new GamingCharData();
	public bool alive = true;

	/// <summary>
	/// 跑步声音
	/// </summary>
	public AudioClip adiRun;
	/// <summary>
	/// 技能声音
	/// </summary>
	public AudioClip[] adiSkills;
	public SoundFXController soundFx;

	/// <summary>
	/// 模型缩放，refreshScale 时应用
	/// </summary>
	public float modelScale = 1f;

	/// <summary>
	/// 暴击倍率
	/// </summary>
	public float critRate = 2f;

	/// <summary>
	/// Bonuses from buffs and skills.
	/// </summary>
	public CharBuffAttribute buffAttribute = new CharBuffAttribute();

	public event OnPlayerValueChanged onHpChanged;
	public event OnPlayerValueChanged onMaxHpChanged;

	private PlayerBuffManager _buffManager;
	private LevelData _levelData;
	private int _baseMaxHp;
	private float _gunWeightSpeed;
	private float _reloadTime;
	private HealthBar _healthBar;

	public PlayerBuffManager buffManager
	{
		get {
			if (_buffManager == null)
			{
				_buffManager = GetComponent<PlayerBuffManager>();
			}
			return _buffManager;
		}
	}

	/// <summary>
	/// Level table HP plus the HP talent, raised by the HP buff. A value given by SetMaxHP replaces
	/// the table value.
	/// </summary>
	public int MaxHp
	{
		get {
			return (int)(_baseMaxHp * (1f + buffAttribute.hpPer));
		}
	}

	public int CurrentHp
	{
		get {
			if (gamingCharData == null)
			{
				return 0;
			}
			return gamingCharData.hp;
		}
		set {
			if (gamingCharData == null)
			{
				return;
			}
			int hp = Mathf.Clamp(value, 0, MaxHp);
			gamingCharData.hp = hp;
			// The HUD reads the maximum first, so its label and bar are hp / the maximum of now.
			if (onMaxHpChanged != null)
			{
				onMaxHpChanged(MaxHp);
			}
			if (onHpChanged != null)
			{
				onHpChanged(hp);
			}
			if (_healthBar != null && MaxHp > 0)
			{
				_healthBar.SetHealth((float)hp / MaxHp);
			}
		}
	}

	public float Atk
	{
		get {
			float atk = _levelData != null ? _levelData.ATK : 0;
			return atk + InnateManager.Attack;
		}
	}

	public float Def
	{
		get {
			float def = _levelData != null ? _levelData.DEF : 0;
			return def + InnateManager.Defense + buffAttribute.def;
		}
	}

	/// <summary>
	/// Walk speed from the level table and the speed talent, raised by the speed buffs and lowered by
	/// the weight of the gun held; never below a tenth of the base.
	/// </summary>
	public float MSpeed
	{
		get {
			float speed = (_levelData != null ? _levelData.MSpeed : 0) + InnateManager.MSpeed;
			return Mathf.Max(speed * 0.1f, speed * (1f + buffAttribute.mSpeedPer) - _gunWeightSpeed);
		}
	}

	public float CritProb
	{
		get {
			float crit = _levelData != null ? _levelData.Crit : 0;
			return crit + InnateManager.CritOdds;
		}
	}

	public float CritRate
	{
		get { return critRate; }
	}

	public float GunWeightSpeed
	{
		get { return _gunWeightSpeed; }
		set {
			_gunWeightSpeed = value;
			PlayerMovementMoter moter = GetComponent<PlayerMovementMoter>();
			if (moter != null)
			{
				moter.WalkSpeed = MSpeed;
			}
		}
	}

	/// <summary>
	/// Reload progress from 0 to 1; the main hero shows it on the battle HUD.
	/// </summary>
	public float ReloadTime
	{
		get { return _reloadTime; }
		set {
			_reloadTime = value;
			PlayerController pc = GetComponent<PlayerController>();
			if (pc != null && pc.isMain && GameData.battleSceneManager != null)
			{
				GameData.battleSceneManager.OnPlayReload(value);
			}
		}
	}

	/// <summary>
	/// Loads the level values for the hero in charData. A charData without hp starts at full HP.
	/// </summary>
	public void ReloadData(GamingCharData charData)
	{
		gamingCharData = charData;
		_levelData = StaticGameData.GetCharacterLevelData(charData.charID, charData.level);
		_baseMaxHp = (int)((_levelData != null ? _levelData.HP : 0) + InnateManager.Hp);
		alive = true;
		if (gamingCharData.hp <= 0 || gamingCharData.hp > MaxHp)
		{
			gamingCharData.hp = MaxHp;
		}
		CurrentHp = gamingCharData.hp;
	}

	/// <summary>
	/// Used for story roles whose HP is given by the script instead of the level table.
	/// </summary>
	public void SetMaxHP(int hp)
	{
		_baseMaxHp = hp;
		CurrentHp = MaxHp;
	}

	/// <summary>
	/// Nothing gets through right after a resurrection. A shield buff soaks up damage first; what gets through is reduced by defence in percent, and
	/// at least 1 is dealt. A dead hero takes nothing.
	/// </summary>
	public float ProcessDamageInfo(float dmg, int effect, GameObject applier)
	{
		if (!alive || dmg <= 0)
		{
			return 0;
		}
		// Right after a resurrection the hero is protected.
		if (buffManager != null && buffManager.HasBuff(PlayerBuff.BornBack))
		{
			return 0;
		}
		if (buffManager != null && buffManager.HasBuff(PlayerBuff.DmgAbsorb))
		{
			BuffBase shield = buffManager.GetBuffData(PlayerBuff.DmgAbsorb);
			float absorb = Mathf.Min(shield.buffValue, dmg);
			shield.buffValue -= absorb;
			dmg -= absorb;
			if (shield.buffValue <= 0)
			{
				buffManager.RemoveBuff(PlayerBuff.DmgAbsorb);
			}
			if (dmg <= 0)
			{
				return 0;
			}
		}
		float damage = dmg * (100 - Mathf.Min(Def, 90)) * 0.01f;
		if (damage < 1)
		{
			damage = 1;
		}
		return damage;
	}

	/// <summary>
	/// Takes the damage off HP; reaching 0 starts dying through the PlayerController.
	/// </summary>
	public void AcceptDamage(float dmg, int effect)
	{
		if (!alive || dmg <= 0)
		{
			return;
		}
		CurrentHp = CurrentHp - Mathf.CeilToInt(dmg);
		if (CurrentHp <= 0)
		{
			alive = false;
			PlayerController pc = GetComponent<PlayerController>();
			if (pc != null)
			{
				pc.OnStartDying();
			}
		}
	}

	/// <summary>
	/// Returns the HP actually gained, which stops at MaxHp.
	/// </summary>
	public int OnHpRecovery(int hp)
	{
		if (!alive || hp <= 0)
		{
			return 0;
		}
		int old = CurrentHp;
		CurrentHp = old + hp;
		return CurrentHp - old;
	}

	/// <summary>
	/// A level-up reloads the level values and refills HP.
	/// </summary>
	public void OnLevelUp(int level)
	{
		if (gamingCharData == null)
		{
			return;
		}
		gamingCharData.level = level;
		gamingCharData.hp = 0;
		ReloadData(gamingCharData);
	}

	public int ActualAddExp(int exp)
	{
		return (int)(exp * buffAttribute.expPer);
	}

	public int ActualCollectGold(int gold)
	{
		return (int)(gold * (1f + buffAttribute.goldPer));
	}

	/// <summary>
	/// Plays the rebirth clip, then brings the hero back with full HP and a blast that stuns the
	/// zombies around.
	/// </summary>
	public void CharacterResurrect()
	{
		// The main player's death stopped the game's time; the rebirth clip plays in it again.
		Time.timeScale = 1;
		StartCoroutine(Resurrect(true));
	}

	/// <summary>
	/// Same as CharacterResurrect without the rebirth clip, for a hero rebuilt with another gun.
	/// </summary>
	public void CharacterResurrectWhenChangeGun()
	{
		StartCoroutine(Resurrect(false));
	}

	private IEnumerator Resurrect(bool playRebirth)
	{
		PlayerAnimation anim = GetComponent<PlayerAnimation>();
		alive = true;
		CurrentHp = MaxHp;
		if (playRebirth && anim != null && anim.rebirth != null)
		{
			animation.Play(anim.rebirth.name, PlayMode.StopAll);
			LevelUpBlast();
			yield return new WaitForSeconds(anim.rebirth.length);
		}
		if (anim != null)
		{
			anim.OnAlive();
		}
		rigidbody.isKinematic = false;
		collider.enabled = true;
		GetComponent<PlayerMovementMoter>().IsActive = true;
		GetComponent<SpecialSkillsController>().enabled = true;
		PlayerControllerImp imp = GetComponent<PlayerControllerImp>();
		if (imp != null)
		{
			imp.OnFinishResurrection();
		}
	}

	/// <summary>
	/// A blast around the hero that hurts and stuns the zombies near it.
	/// </summary>
	public void LevelUpBlast()
	{
		GameObject blast = GamePool.spawn("Skill/RebirthAOE", transform.position, transform.rotation, true);
		if (blast == null)
		{
			return;
		}
		// The blast's damage is made when it is enabled, so its applier is set just after.
		RebirthAOE aoe = blast.GetComponent<RebirthAOE>();
		if (aoe != null)
		{
			aoe.player = gameObject;
			if (aoe.dmgInfo != null)
			{
				aoe.dmgInfo.applier = gameObject;
			}
		}
	}

	public void PlayCharSoundFX(AudioClip clip)
	{
		if (clip == null || soundFx == null)
		{
			return;
		}
		if (!soundFx.IsPlaying)
		{
			soundFx.PlayOneShot(clip, 0, false);
		}
	}

	public void refreshScale()
	{
		transform.localScale = Vector3.one * modelScale;
	}

	/// <summary>
	/// Puts a health bar over the hero, for story teammates.
	/// </summary>
	public void showHealthBar()
	{
		ZombieSpawnManager spawnManager = SceneTalkManager.instance.spawnManager;
		if (_healthBar != null || spawnManager == null)
		{
			return;
		}
		_healthBar = spawnManager.RequireHealthBar(transform);
		if (_healthBar != null && MaxHp > 0)
		{
			_healthBar.SetHealth((float)CurrentHp / MaxHp);
		}
	}
}
