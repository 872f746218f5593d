/*
 * Keeps the set of tutorial guides now running, starts them when game events meet their
 * conditions, and forwards player actions to the guide they advance. It is a lazily created
 * singleton holding a dictionary from GuideIdentifier to a running GuideProcessBase. The event
 * methods do one of three things: register a guide, whose phase 0 runs at once inside its
 * constructor; call OnOperationComplete on a registered guide to move it one phase; or call
 * OnGuideComplete to end it outright. Ending a guide calls back into UnRegisterGuideProcess, which
 * removes it, records its ID and saves player data.
 */
using VelteLix;
using UnityEngine;
using System.Collections.Generic;

public class GuideManager
{
    #region singleton method
    private static GuideManager _instance;

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static GuideManager Instance
    {
        get
        {
            // Created on first access; the private constructor means all callers share this one
            // instance.
            if (_instance == null)
            {
                _instance = new GuideManager();
            }

            return _instance;
        }
    }

    #endregion

    /// <summary>
    /// The guides.
    /// key 为新手引导key
    /// </summary>
    private Dictionary<GuideIdentifier, GuideProcessBase> guides;
    /// <summary>
    /// Starts from GameConstants.GuideDisabled and can be changed at run time. While it is true,
    /// GetGuide returns null and RegisterGuideProcess does nothing, so running guides stop
    /// receiving events but stay in the dictionary.
    /// </summary>
    private bool _disabled = GameConstants.GuideDisabled;
    /// <summary>
    /// Initializes a new instance of the <see cref="GuideManager"/> class.
    /// </summary>
    private GuideManager()
    {
        this.guides = new Dictionary<GuideIdentifier,GuideProcessBase>();
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="GuideManager"/> is activated.
    /// </summary>
    /// <value><c>true</c> if activated; otherwise, <c>false</c>.</value>
    public bool Activated
    {
        get
        {
            // True while at least one guide is registered; removing the last one in
            // UnRegisterGuideProcess makes it false, and disabling does not.
            return this.guides != null && this.guides.Count > 0;
        }
    }

    public bool disabled
    {
        get { return _disabled; }
        set { _disabled = value; }
    }
    /// <summary>
    /// Gets the guide.
    /// </summary>
    /// <returns>The guide.</returns>
    /// <param name="indentify">Indentify.</param>
    public GuideProcessBase GetGuide(GuideIdentifier indentify)
    {
        if (disabled)
        {
            return null;
        }
        // Returns null for an unregistered ID; every caller below checks for null before
        // advancing.
        if (this.guides != null && this.guides.ContainsKey(indentify))
        {
            Debug.Log("~~~~~~~~~GuideIdentifier indentify:" + indentify.ToString());
            return this.guides[indentify];
        }

        return null;
    }

    /// <summary>
    /// Registers the guide process.
    /// </summary>
    /// <param name="guideID">Guide I.</param>
    private void RegisterGuideProcess(GuideIdentifier guideID)
    {
        if (disabled)
        {
            return;
        }
        if (this.guides == null)
        {
            this.guides = new Dictionary<GuideIdentifier, GuideProcessBase>();
        }
        // A guide already running for this ID is left alone, so repeated triggers do not restart
        // it.
        if (!this.guides.ContainsKey(guideID))
        {
            // RunGuide is called before construction, and construction runs phase 0 immediately.
            // During that run the guide is not yet in the dictionary, so GetGuide returns null for
            // it until Add completes. An ID with no case below still reaches RunGuide, but nothing
            // is added.
            PlayerStoreData.Instance.RunGuide((int)guideID);
            switch(guideID)
            {
                case GuideIdentifier.BattlePlayOperation:
                    this.guides.Add(guideID, new BattleOperationGuide(this));
                    break;
                case GuideIdentifier.BattlePlayOperationFire:
                    this.guides.Add(guideID, new BattleOperationFireGuide(this));
                    break;
                case GuideIdentifier.EnterShopOperation:
                    this.guides.Add(guideID, new EnterShopGuide(this));
                    break;
                case GuideIdentifier.BuySkillOperation:
                    this.guides.Add(guideID, new BuySkillGuide(this));
                    break;
                case GuideIdentifier.DamageItem:
                    this.guides.Add(guideID, new DamageItemGuide(this));
                    break;
                case GuideIdentifier.CollectItem:
                    this.guides.Add(guideID, new CollectItemGuide(this));
                    break;
                case GuideIdentifier.UseBattleShop:
                    this.guides.Add(guideID, new UseBattleShopGuide(this));
                    break;
                case GuideIdentifier.UpgradeWeapon:
                    this.guides.Add(guideID, new UpgradeWeaponGuide(this));
                    break;
                case GuideIdentifier.LearnInnate:
                    this.guides.Add(guideID, new LearnInnateGuide(this));
                    break;
                case GuideIdentifier.UseResurrection:
                    this.guides.Add(guideID, new ResurrectionGuide(this));
                    break;
                case GuideIdentifier.UseHealthBag:
                    this.guides.Add(guideID, new UseHealthBagGuide(this));
                    break;
                case GuideIdentifier.LuckDraw:
                    this.guides.Add(guideID, new LuckDrawGuide(this));
                    break;
            }
        }
    }
    /// <summary>
    /// 从引导队列中移除引导（在引导结束时调用）
    /// </summary>
    /// <param name="guidID"></param>
    public void UnRegisterGuideProcess(GuideIdentifier guidID)
    {
        // Called from GuideProcessBase.OnGuideComplete. It clears the global guiding flag even
        // when another guide is still registered.
        GameData.isGuid = false;
        Debug.Log("从引导队列中移除引导（在引导结束时自动调用）:" + GameData.isGuid+ "   guidID:"+guidID);
        if (this.guides != null && this.guides.ContainsKey(guidID))
        {
            this.guides.Remove(guidID);
        }
        VelteLix.GuideModule.instance.removeGuideTeXiao();
        // 记录引导的阶段信息
        if (PlayerStoreData.Instance.guideIdentifierList == null)
        {
            PlayerStoreData.Instance.guideIdentifierList = new List<GuideIdentifier>();
        }

        // The ID is appended without a duplicate check, so ending the same guide twice records it
        // twice; SaveData persists the list at once.
        PlayerStoreData.Instance.guideIdentifierList.Add(guidID);
        PlayerStoreData.Instance.SaveData();
    }

    public void OnEnterBattleScene()
    {
        // Only for a player who has finished no map yet (maxFinishedMapID 0) and for whom HasGuide
        // still reports this guide.
        if (PlayerStoreData.Instance.maxFinishedMapID == 0 && PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.BattlePlayOperation))
        {
            RegisterGuideProcess(GuideIdentifier.BattlePlayOperation);
        }
    }
    public void OnEnterBattleSceneFire()
    {
        // Reached from BattleOperationGuide.OnGuideComplete, so the firing guide follows the
        // movement guide under the same conditions.
        if (PlayerStoreData.Instance.maxFinishedMapID == 0 && PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.BattlePlayOperationFire))
        {
            RegisterGuideProcess(GuideIdentifier.BattlePlayOperationFire);
        }
    }

    /// <summary>
    /// true表示自动进关卡
    /// </summary>
    /// <returns></returns>
    public bool OnEnterSelectHeroScene()
    {
        // The branches are tried in order and at most one guide is registered; registering one
        // makes this return false.
        bool isCanAutoRum = true;
        // Example: map 101, gold 250, character 1 holding the default gun at grade 0, the guide
        // pending and isFinishGuide false registers UpgradeWeapon and returns false.
        if (PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.UpgradeWeapon) &&
           GameData.CurrentSenceMapID == 101 &&
           !CommonFunction.isFinishGuide() &&
           PlayerStoreData.Instance.Gold >= 200 &&
           PlayerStoreData.Instance.SelectedChar.outfit.currentGunID == GameConstants.DefaultGunID &&
           PlayerStoreData.Instance.GetGun(GameConstants.DefaultGunID).grade == 0 &&
           PlayerStoreData.Instance.selectedCharID == 1)
        {
            RegisterGuideProcess(GuideIdentifier.UpgradeWeapon);
            isCanAutoRum = false;
        }else if (!CommonFunction.isFinishGuide() && 
                GameData.CurrentSenceMapID == 103 && 
                PlayerStoreData.Instance.Level >= 3 && 
                PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.LearnInnate) &&
                PlayerStoreData.Instance.Gold >= 1260 &&
                PlayerStoreData.Instance.Level >= 4 &&
                PlayerStoreData.Instance.GetInnateLvl(6001) == 0 &&
                PlayerStoreData.Instance.selectedCharID == 1)
        {
            // The two level checks together require level 4 or higher. This branch also needs map
            // 103, at least 1260 gold, innate 6001 at level 0 and character 1.
            RegisterGuideProcess(GuideIdentifier.LearnInnate);
            isCanAutoRum = false;
        }
        else if (GameData.CurrentSenceMapID == 104 && 
            PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.EnterShopOperation) && 
            PlayerStoreData.Instance.Gold >= 1200 && 
            !PlayerStoreData.Instance.HasGun(81)
        )
        {
            // Unlike the two branches above, this one does not check CommonFunction.isFinishGuide.
            // It needs map 104, at least 1200 gold and gun 81 not owned.
            RegisterGuideProcess(GuideIdentifier.EnterShopOperation);
            isCanAutoRum = false;
        }
        else if (PlayerStoreData.Instance.maxFinishedMapID > 102 && 
            PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.UpgradeWeapon) && 
            PlayerStoreData.Instance.Gold >= 200 && 
            PlayerStoreData.Instance.HasGun(21))
        {
        }

        return isCanAutoRum;
    }

    public bool OnEnterSelectLevelScene()
    { 
        bool isCanAutoRum = true;
        // No guide starts here, so auto-run is always allowed.
        return isCanAutoRum;
    }
    public void OnEnterShop()
    {
        Debug.Log("OnEnterShop");
        // The shop guides are tried in a fixed order and only the first registered one advances.
        // If EnterShopOperation and BuySkillOperation were both running, only EnterShopOperation
        // would move a phase.
        GuideProcessBase guide = this.GetGuide(GuideIdentifier.EnterShopOperation);
        if (guide == null)
        {
            guide = this.GetGuide(GuideIdentifier.BuySkillOperation);
        }
        if (guide == null)
        {
            guide = this.GetGuide(GuideIdentifier.UpgradeWeapon);
        }
        if (guide == null)
        {
            guide = this.GetGuide(GuideIdentifier.LearnInnate);
        }
        if (guide != null)
        {
            guide.OnOperationComplete();
        }
    }

    /// <summary>
    /// 枪械商店中购买枪械
    /// </summary>
    public void OnBuyGun()
    {
        // When EnterShopGuide is at phase 2, this moves it to phase 3, which points at the home
        // button.
        GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.EnterShopOperation);
        if (guide != null)
        {
            guide.OnOperationComplete();
            
        }
    }

    public void OnUpgradeGun()
    {
        GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.UpgradeWeapon);
        if (guide != null)
        {
            guide.OnOperationComplete();
        }
    }

    public void OnTryUpgradeSkill()
    {
        GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.BuySkillOperation);
        if (guide != null)
        {
            guide.OnOperationComplete();
        }
    }


    public void OnLearnInnate()
    {
        GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.LearnInnate);
        if (guide != null)
        {
            guide.OnOperationComplete();
        }
    }

    public void OnEnsureCancelInnateCD()
    {
        // Shares the LearnInnate guide with OnLearnInnate. Each call moves it one phase whatever
        // phase is showing.
        GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.LearnInnate);
        if (guide != null)
        {
            guide.OnOperationComplete();
        }
    }

    public void OnSelectShopCategory()
    {
        // BuySkillOperation takes precedence; LearnInnate advances only when no buy-skill guide is
        // registered.
        GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.BuySkillOperation);
        if (guide == null)
        {
            guide = Instance.GetGuide(GuideIdentifier.LearnInnate);
        }
        if (guide != null)
        {
            guide.OnOperationComplete();
        }
    }

    public void OnSpawnZombieWave(int sceneID, int waveIndex)
    {
        Debug.Log("~~~~~~~~~~GuideIdentifier.UseBattleShop:" + (int)(GuideIdentifier.UseBattleShop));
        // Each wave starts at most one guide. Scene 101 wave 1 gives DamageItem, scene 101 wave 2
        // gives CollectItem, and scene 102 wave 1 gives UseBattleShop unless the player holds item
        // 2002.
        if (sceneID == 101 && waveIndex == 1 && PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.DamageItem))
        {
            RegisterGuideProcess(GuideIdentifier.DamageItem);
        }
        else if (sceneID == 101 && waveIndex == 2 && PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.CollectItem))
        {
            RegisterGuideProcess(GuideIdentifier.CollectItem);
        }
        else if (sceneID == 102 && waveIndex == 1 && PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.UseBattleShop) && !PlayerStoreData.Instance.HasItem(2002))
        {
            RegisterGuideProcess(GuideIdentifier.UseBattleShop);
        }
    }

    public void OnEnterGuideBattleShopTrigger()
    {
        // Skips the item 2002 check made in OnSpawnZombieWave; if a wave already registered the
        // guide, this call is ignored.
        if (PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.UseBattleShop))
        {
            RegisterGuideProcess(GuideIdentifier.UseBattleShop);
        }
    }

    public void OnEnterBattleShop()
    {
        GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.UseBattleShop);
        if (guide != null)
        {
            guide.OnOperationComplete();
        }
    }

    public void OnEquipItemInBattle()
    {
        GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.UseBattleShop);

        if (guide != null)
        {
            guide.OnOperationComplete();
        }
    }

    public void OnUseItem(int itemID)
    {
        // The battle is unpaused for any item ID, whether or not a guide matches.
        GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>().PauseGame(false, 0);
        
        // UseBattleShopGuide's last phase points at the item button, so using item 2001 there
        // reaches phase 4 and completes that guide.
        if (itemID == 2001)
        {
            GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.UseBattleShop);
            if (guide != null)
            {
                guide.OnOperationComplete();
            }
        }else if (itemID == 2007)
        {
            GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.UseHealthBag);
            if (guide != null)
            {
                guide.OnOperationComplete();
            }
        }
    }

    public void OnExitShop()
    {
        // Same fallback order as OnEnterShop. For EnterShopGuide at phase 3, this advance reaches
        // totalPhase 4 and completes it.
        GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.EnterShopOperation);
        if (guide == null)
        {
            guide = this.GetGuide(GuideIdentifier.BuySkillOperation);
        }
        if (guide == null)
        {
            guide = this.GetGuide(GuideIdentifier.UpgradeWeapon);
        }
        if (guide == null)
        {
            guide = this.GetGuide(GuideIdentifier.LearnInnate);
        }
        if (guide != null)
        {
            guide.OnOperationComplete();
        }
    }

    public void OnPlayerDeath()
    {
        if(PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.UseResurrection))
        {
            RegisterGuideProcess(GuideIdentifier.UseResurrection);
        }
    }

    public void OnResurrection()
    {
        GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.UseResurrection);
        if (guide != null)
        {
            // Ends the guide directly rather than advancing it, so any remaining phases are
            // skipped.
            guide.OnGuideComplete();
        }
    }

    public void OnPlayerEndangered()
    {
        if(PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.UseHealthBag))
        {
            RegisterGuideProcess(GuideIdentifier.UseHealthBag);
        }
    }

    public void OnPlaySlotMachine()
    {
        if (PlayerStoreData.Instance.HasGuide((int)GuideIdentifier.LuckDraw))
        {
        }
    }

    public void OnEndSlotMachine()
    {
        GuideProcessBase guide = Instance.GetGuide(GuideIdentifier.LuckDraw);
        if (guide != null)
        {
            // Like OnResurrection, this completes the guide without stepping through its phases.
            guide.OnGuideComplete();
        }
    }
}
