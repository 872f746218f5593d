/*
 * Local-player side of PlayerControllerImp. It binds the character to the battle HUD, pad input,
 * skill GUI and resurrection module, and turns gameplay events into updates of CharacterStatus,
 * PlayerStoreData, tasks, statistics, the guide and on-screen tips. InitPlayer must run before any
 * events arrive, because it sets the main-player flag that OnGetHurt reads and subscribes the HP
 * handlers that ResetPlayer later removes. ResetPlayer disables the battle components, parks the
 * character at a fixed spot and destroys the controller pieces, this component included.
 */
using UnityEngine;

public class LocalPlayerImp : PlayerControllerImp
{
    private SpecialSkillGUI skillGUI;
    private BattleSceneNGUI nguiScript;
    private bool _isMain;

    /// <summary>
    /// Caches the skill GUI, the battle HUD and four labels from the BattleScene script table; the
    /// Hp and LvlUp labels feed the heal and level-up tips.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        skillGUI = GetComponent<SpecialSkillGUI>();
        nguiScript = VelteLix.SceneTalkManager.instance.battleSceneNGUI;
        goldText = StaticGameScripts.GetSceneScript("BattleScene").GetScript("Gold");
        expText = StaticGameScripts.GetSceneScript("BattleScene").GetScript("Exp");
        hpText = StaticGameScripts.GetSceneScript("BattleScene").GetScript("Hp");
        levelUpText = StaticGameScripts.GetSceneScript("BattleScene").GetScript("LvlUp");
    }
    private string goldText;
    private string expText;
    private string hpText;
    private string levelUpText;
    void OnDestroy()
    {
        Debug.Log("[LocalPlayerImp] OnDestroy");
    }

    public override void InitPlayer(GamingCharData charData,bool isMain = true,bool isTryOn = false)
    {
        Debug.Log("InitPlayer name:" + this.gameObject.name + " isMain:" + isMain + " HP:" + charData.hp 
			+ " charID:" + charData.charID + " charName:" + charData.charName 
			+ " gunGrade:" + charData.gunGrade
			+ " isTryOn:" + isTryOn);
        _isMain = isMain;
        BattleSceneNGUI _nguiScript = VelteLix.SceneTalkManager.instance.battleSceneNGUI;
        CharacterStatus status = GetComponent<CharacterStatus>();
        status.ReloadData(charData);
        // HUD, pad and skill wiring happens only for the main character when it is not a try-on;
        // other instances only reload their stats and run InitPlayerComponentsSetting.
        if (isMain && !isTryOn)
        {
			if (_nguiScript != null)
			{
				_nguiScript.weaponScript = GetComponent<Weapon>();
                _nguiScript.refreshGunIcon(status.gamingCharData.gunID);
				// These subscriptions keep the HUD HP display in step with CharacterStatus;
				// ResetPlayer removes them again.
				status.onHpChanged += _nguiScript.HpSync;
				status.onMaxHpChanged += _nguiScript.MaxHpSync;
			}
			PadInput pad = GetComponent<PadInput>();
            // Pad input is bound to the HUD joysticks and control containers only when both exist,
            // and the component is enabled last.
            if (pad != null && _nguiScript != null)
            {
				Debug.Log("Init PadInput");
				pad.leftJoystick = _nguiScript.leftJoystick;
				pad.rightJoystick = _nguiScript.rightJoystick;
                pad.fireDirPriorityStick = _nguiScript.fireDirPriorityStick;
                pad.moveContainer = _nguiScript.moveControlGo;
                pad.fireContainer = _nguiScript.fireControlGo;
                pad.leftJoystickBg = VelteLix.GameObjectUtil.findChild(_nguiScript.mainPanel.gameObject, "texLeftControllerBg");
                GetComponent<PadInput>().enabled = true;
            }

            // Registers this character with the resurrection module, which OnDeath later asks to
            // revive it.
            VelteLix.ResurrectionModule.instance.characterController = GetComponent<PlayerController>();

            SpecialSkillGUI skillGUI = GetComponent<SpecialSkillGUI>();
            if (skillGUI != null)
            {
                skillGUI.LoadSkills();
                skillGUI.canUseSkill = true;
            }
        }
        InitPlayerComponentsSetting();
    }

    public override void ResetPlayer()
    {
        GetComponent<SpecialSkillsController>().RemoveSkills();
        this.GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<PlayerAnimation>().enabled = false;
        this.GetComponent<PlayerMovementMoter>().enabled = false;
        this.GetComponent<PlayerBuffManager>().RemoveAllBuff();
        this.GetComponent<PlayerBuffManager>().enabled = false;
        if (this.GetComponent<PadInput>() != null)
        {
            this.GetComponent<PadInput>().enabled = false;
        }
        this.GetComponent<SpecialSkillsController>().enabled = false;

        // The light and shadow children are optional; only those present are hidden.
        Transform t = this.transform.FindChild("light");
        if (t != null)
        {
            t.gameObject.SetActive(false);
        }
        Transform shadows = this.transform.FindChild("shadows");
        if (shadows != null)
        {
            shadows.gameObject.SetActive(false);
        }
        // With animation control disabled, the idle clip is played directly and the character is
        // then placed at (0, 0, -6).
        this.animation.Play(GetComponent<PlayerAnimation>().idle.name);

        this.transform.position = new Vector3(0, 0, -6);

        BattleSceneNGUI nguiScript = VelteLix.GameData.battleSceneNGUI;
        CharacterStatus status = GetComponent<CharacterStatus>();
        if (nguiScript && status)
        {
            status.onHpChanged -= nguiScript.HpSync;
            status.onMaxHpChanged -= nguiScript.MaxHpSync;
        }

        // Removes the controller, the battle statistics and this implementation, leaving only the
        // components disabled above.
        Object.Destroy(this.GetComponent<PlayerController>());
        Object.Destroy(this.GetComponent<PlayerBattleStatistics>());
        Object.Destroy(this);
    }

    /// <summary>
    /// Passes the item use to the skill controller, store, counter and guide, then refreshes the
    /// item button for that skill and its remaining count.
    /// </summary>
    public override void OnUseItem(int itemID)
    {
        Debug.Log("OnUseItem:" + itemID);
        skillController.UseItem(itemID);
        PlayerStoreData.Instance.UseItem(itemID);
        Counter.OnUseItem(itemID);
        GuideManager.Instance.OnUseItem(itemID);

        skillGUI.StartCoroutine(skillGUI.UpdateItemButton(skillController.GetItemSkill(itemID)));
        skillGUI.ResetItemNum(itemID);
    }

    /// <summary>
    /// The skill button refresh is skipped when there is no SpecialSkillGUI.
    /// </summary>
    public override void OnUseSkill(int skillID, int level)
    {
        skillController.UseSkill(skillID, level);
        Counter.OnUseSkill(skillID);

        if (skillGUI != null)
        {
            skillGUI.StartCoroutine(skillGUI.UpdateSkillButton(skillController.GetSkill(skillID) as SkillBase));
        }
    }

    public override void OnUnlockSkill()
    {
        if (skillGUI != null)
        {
            skillGUI.lockSkill = false;
        }
    }

    public override void OnGetGold(int gold)
    {
        // The adjusted amount is computed, and the store, tasks and statistics all receive it.
        int actualGold = charState.ActualCollectGold(gold);
        PlayerStoreData.Instance.Gold += actualGold;
        TaskModule.Instance.OnCollectGold(actualGold);
        playerStatistics.OnCollectGold(actualGold);
    }

    public override void OnGetBuff(PlayerBuff buffID, float duration, float buffValue)
    {
        Debug.Log("OnGetBuff buffID:" + buffID + " duration:" + duration + " buffValue:" + buffValue);
        // The buff comes from BuffBase.GetBuffInstance for the given id; its duration and value
        // are set before AddBuff, and its BuffInfo text is shown as a red tip.
        BuffBase buff = BuffBase.GetBuffInstance(buffID, charState);

        buff.duration = duration;
        buff.buffValue = buffValue;

        buffManager.AddBuff(buff);
        nguiScript.ShowCharacterTempTip(buff.BuffInfo, Color.red, 20);
    }

    public override void OnGetHeal(int healHp)
    {
        // The tip shows the amount OnHpRecovery reports, not the requested healHp.
        int actual = charState.OnHpRecovery(healHp);
        nguiScript.ShowCharacterTempTip(hpText + " + " + actual, Color.green, 20);
    }

    public override void OnGetHurt(float damage, int effect, GameObject applier)
    {
        // Without an applier the hit is dropped entirely and AcceptDamage is not called.
        if (applier == null)
        {
            Debug.Log("applier is null");
            return;
        }

        float maxDistance = 1.5f;
        float shakeTime = 0.5f;
        // Camera shake, hurt statistics and the low-HP overlay react only to positive processed
        // damage, but AcceptDamage runs for any value.
        float actualDmg = charState.ProcessDamageInfo(damage, effect, applier);
        if (actualDmg > 0)
        {
            if (effect == (int)DamageEffect.CHOP)
            {
                Camera.mainCamera.GetComponent<CameraShakeZombie>().ShakeForSeconds(shakeTime);
            }
            EnemyStatus esd = applier.GetComponent<EnemyStatus>();
            if (esd != null &&  esd.data != null)
            {
                StartCoroutine(Counter.OnHurted(DamageSource.Monster, esd.data.MonsterID, actualDmg));
            }
            else
            {
                Debug.Log("applier EnemyStatus is null, status : " + esd + " applier:" + applier);
            }

            if(_isMain)
            {
                // The cast makes the ratio a float division, so with integer HP, 35 of 100 gives
                // 0.35 and triggers the overlay while 36 of 100 does not; the 1.5 in maxDistance
                // is the value InjuredForSeconds receives.
                if ((float)charState.CurrentHp / charState.MaxHp < 0.36f)
                {
                    Camera.mainCamera.GetComponent<InjuredScreenOverlay>().InjuredForSeconds(maxDistance);
                }
            }
        }
        charState.AcceptDamage(actualDmg, effect);
    }

    /// <summary>
    /// Freezes physics, turns off the collider and stops movement, shooting, skills and pad input
    /// while the dying animation plays; OnFinishResurrection turns skills and pad input back on.
    /// </summary>
    public override void OnProcessDying()
    {
        playerStatistics.OnDeath();
        this.rigidbody.isKinematic = true;
        this.collider.enabled = false;
        this.GetComponent<PlayerMovementMoter>().IsActive = false;
        this.GetComponent<Weapon>().OnStopShooting();
        this.GetComponent<SpecialSkillsController>().enabled = false;
        this.GetComponent<SinglePlayerController>().fire = false;
        this.GetComponent<PlayerAnimation>().OnStartDying();
        SpecialSkillGUI skillGUI = GetComponent<SpecialSkillGUI>();
        if (skillGUI != null)
        {
            skillGUI.canUseSkill = false;
        }
        PadInput padInput = GetComponent<PadInput>();
        if (padInput != null)
        {
            padInput.enabled = false;
        }
    }

    public override void OnDeath()
    {
        Debug.Log("OnDeath");

        // SendMessage notifies the object named BattleSceneManager; when that object is not found,
        // nothing is sent.
        GameObject bsmObj = GameObject.Find("BattleSceneManager");
        if (bsmObj != null)
        {
            bsmObj.SendMessage("OnPlayerDead", gameObject);
        }

        PlayerController pc = GetComponent<PlayerController>();
        // Automatic resurrection is requested only for the main player, in single-player mode, on
        // a map whose type is not Endless.
        if (pc != null && pc.isMain && GlobalPlayerInfo.instance.currentGameMode == GameModeNGUI.SINGLE_PLAYER)
        {
			MapData md = StaticGameData.GetMapData(CommonFunction.currentMapID);
			if(md.MapType != GamePlayMode.Endless)
			{
	            VelteLix.ResurrectionModule.instance.resurrection(gameObject);
			}
		}
    }

    public override void OnResurrection()
    {
        Debug.Log("OnResurrection");
        PlayerController pc = GetComponent<PlayerController>();
        if (pc != null && pc.isMain)
        {
            VelteLix.RoleTalkManager.instance.play(VelteLix.RoleTalkKind.RoleResurrection);
        }
        charState.CharacterResurrect();
        GuideManager.Instance.OnResurrection();
    }

    /// <summary>
    /// Revives through the change-gun path of CharacterStatus, without the role voice line and the
    /// main-player check that OnResurrection has.
    /// </summary>
    public void OnResurrectionWhenChangeGun()
    {
        charState.CharacterResurrectWhenChangeGun();
        GuideManager.Instance.OnResurrection();
    }

    public override void OnFinishResurrection()
    {
        if (GetComponent<SpecialSkillGUI>() != null)
        {
            GetComponent<SpecialSkillGUI>().canUseSkill = true;
        }
        if (GetComponent<PadInput>() != null)
        {
            GetComponent<PadInput>().enabled = true;
        }
    }

    public override void OnKillZombie(int exp)
    {
        // The kill is counted before the experience is adjusted. AddExp returning true is treated
        // as a level-up, which only the main player shows and passes to PlayerController.OnLevelUp
        // with the store's new level.
        playerStatistics.OnKilledZombie();

        exp = charState.ActualAddExp(exp);
        if (PlayerStoreData.Instance.AddExp(exp))
        {
            PlayerController pc = GetComponent<PlayerController>();
            if (pc != null && pc.isMain)
            {
                Debug.Log(this.gameObject.name + "升级~~~");

                if (nguiScript != null)
                {
                    nguiScript.ShowCharacterTempTip(levelUpText, Color.green, 50);
                }

                pc.OnLevelUp(PlayerStoreData.Instance.Level);

            }
            else
            {
                Debug.Log(this.gameObject.name + " 不是主角色不用升级");
            }
        }
    }

    public override void OnPlayerLevelUp(int level)
    {
        charState.OnLevelUp(level);
    }

    public override void DebugActualDamage(float dmg)
    {
        // N2 formats with two decimals, so 7.5 is shown as 7.50.
        nguiScript.ShowCharacterTempTip(dmg.ToString("N2"), Color.red, 20);
    }
}
