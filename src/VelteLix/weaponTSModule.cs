/*
 * Offers the player the trial gun after a battle. OnShowTSGun stores the battle results and opens
 * the panel, and monoInit sets the gun picture and discount widgets from GameData.tryOutGunID. The
 * buy button spends gold or diamonds to give and equip the gun. hide always clears tryOutGunID
 * and, when the panel came from the battle finish flow, passes the stored results on to
 * BattleFinishMonoModule. Closing, or buying through either buy method, also unpauses the battle
 * when a BattleSceneManager is found.
 */
using UnityEngine;

namespace VelteLix {
	public class WeaponTSModule : MonoModuleInterface {
		private Events _event = null;
		static private WeaponTSModule _instance = null;
		private WeaponTuiSongView _root;
        private GlobalPlayerInfo playerInfo;

        private bool isSuccess;
        private int finishTime;
        private MapData mapData;
        private int monsterKills;
        private int displayStar;
        public bool isShowView = false;
        /// <summary>
        /// Marks that hide must forward the stored results to the battle finish screen; hide clears
        /// it, so the forward happens once per opening.
        /// </summary>
        private bool finishEnter = false;
		private BattleSceneManager sceneManager;
		/// <summary>
		/// Fetched lazily from ModuleManager and initialised on first access; OnDestroy resets it
		/// so a later access fetches it again.
		/// </summary>
		public static WeaponTSModule instance {
			get {
				if(_instance == null) {
					_instance = ModuleManager.getModule("WeaponTuiSongView", true) as WeaponTSModule;
					_instance.init();
				}
				return _instance;
			}
		}

        private BattleSceneManager SceneManager
        {
            get
            {
                // Looked up by scene object name only when not cached or when the cached component
                // was destroyed, using Unity's bool test.
                if (!sceneManager)
                    sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();

                return sceneManager;
            }
        }

		void Start() {
			init();
		}
		
		protected override void OnDestroy() {
			base.OnDestroy();
			_instance = null;
		}
		
		protected override bool init() {
			if(!base.init()) {
				return false;
			}
			
			initWindow("WeaponTuiSongView");
			_root = (WeaponTuiSongView)view;
			_root.layer = MonoUIInterface.MiddleLayer;
			
			_root.addEvent(_root.btn_CloseGain, Events.MOUSE_CLICK, closeClick);
			_root.addEvent(_root.btn_Buy, Events.MOUSE_CLICK, buyGunHandle);
            // Runs monoInit once here; show runs it again, so the widgets follow the current
            // tryOutGunID each time the panel opens.
            monoInit();
			return true;
		}

        private void monoInit()
        {  
			// With no weapon data the sprite name stays "bg_"; otherwise it becomes "bg_" plus the
			// model name.
			string spName="bg_";
            WeaponData dataWeapon = returnWeaponData();
            if (dataWeapon != null)
				spName+=dataWeapon.modelName;

			_root.Tu_wp.spriteName = spName;
            isShowView = true;

            // All four price widgets start hidden, and isShowZheKouContent shows them again only
            // when the discount applies.
            GameObjectUtil.hide(_root.moneyLabelYXB.gameObject);
            GameObjectUtil.hide(_root.moneyLabelRMB.gameObject);
            GameObjectUtil.hide(_root.moneyDesc.gameObject);
            GameObjectUtil.hide(_root.zheKouIcon.gameObject);

            isShowZheKouContent(dataWeapon);
        }

        //显示 购买武器 半价促销信息
        private void isShowZheKouContent(WeaponData weaponData)
        {
            if (weaponData != null)
            {
                int Num = 0;
                string weaponSelfPriceStr = string.Empty;
                // Num comes from the diamond or gold commodity table: index 3 when simiYYS is 2 or
                // 3, index 4 otherwise. The shown price string follows the same split.
                if (weaponData.payType == GameData.diamondType)
                {
                    if (GameData.simiYYS == 2 || GameData.simiYYS == 3)
                    {
                        weaponSelfPriceStr = "19";                    
                        Num = CsConst.CommodityDiamondNum[3];
                    }
                    else
                    {
                        weaponSelfPriceStr = "29"; 
                        Num = CsConst.CommodityDiamondNum[4];
                    }
                }
                else
                {
                    if (GameData.simiYYS == 2 || GameData.simiYYS == 3)
                    {                       
                        weaponSelfPriceStr = "19";
                        Num = CsConst.CommodityGoldNum[3];
                    }
                    else
                    {                    
                        weaponSelfPriceStr = "29";
                        Num = CsConst.CommodityGoldNum[4];
                    }
                }

                // Widgets appear only when Num is below the price floored at 1. For example, Num
                // 10 and Price 0 compares 10 < 1 and keeps them hidden, while Num 10 and Price 30
                // shows "30" with the currency word.
                if (Num < Mathf.Max(1, weaponData.Price))
                {                
                    GameObjectUtil.show(_root.moneyLabelYXB.gameObject);
                    GameObjectUtil.show(_root.moneyLabelRMB.gameObject);
                    GameObjectUtil.show(_root.moneyDesc.gameObject);
                    GameObjectUtil.show(_root.zheKouIcon.gameObject);

					string priceStr = Mathf.Max(1, weaponData.Price).ToString();
					if(weaponData.payType==GameData.diamondType)
						priceStr +=" 钻石";
					else
						priceStr +=" 金币";

					_root.moneyLabelYXB.text = priceStr;
                    _root.moneyLabelRMB.text = weaponSelfPriceStr;
                }
            }
        }

        /// <summary>
        /// Returns null when StaticGameData has no weapon for tryOutGunID, which its caller checks.
        /// </summary>
        private WeaponData returnWeaponData()
        {
            return StaticGameData.GetWeaponData(GameData.tryOutGunID);
        }

        /// <summary>
        /// Buys the trial gun with no balance gate. If the balance covers the price (at least 1),
        /// that price is deducted; otherwise Num from the commodity table is deducted. For example,
        /// Price 30, 20 diamonds and Num 15 leaves 5 diamonds. The gun is then given, equipped and
        /// counted, the panel hides and the battle unpauses.
        /// </summary>
        public void buyGunFromZhiFu()
        {
            WeaponData gunID = StaticGameData.GetWeaponData(GameData.tryOutGunID);

            if (gunID != null)
            {
                int Num = 0;
                if (gunID.payType == GameData.diamondType)
                {
                    if (GameData.simiYYS == 2 || GameData.simiYYS == 3)
                    {
                        Num = CsConst.CommodityDiamondNum[3];
                    }
                    else
                    {
                        Num = CsConst.CommodityDiamondNum[4];
                    }
                }
                else
                {
                    if (GameData.simiYYS == 2 || GameData.simiYYS == 3)
                    {
                        Num = CsConst.CommodityGoldNum[3];
                    }
                    else
                    {
                        Num = CsConst.CommodityGoldNum[4];
                    }
                }

                Debug.Log("购买武器 start~" + Mathf.Max(1, gunID.Price));
                if (gunID.payType == GameData.diamondType)
                {
                    Debug.Log("购买武器 start1:" + PlayerStoreData.Instance.Diamond);
                    if (PlayerStoreData.Instance.Diamond >= Mathf.Max(1, gunID.Price))
                    {
                        PlayerStoreData.Instance.Diamond -= Mathf.Max(1, gunID.Price);
                    }
                    else
                    {
                        PlayerStoreData.Instance.Diamond -= Num;
                    }
                }
                else
                {
                    Debug.Log("购买武器 start2:" + PlayerStoreData.Instance.Gold);
                    if (PlayerStoreData.Instance.Gold >= Mathf.Max(1, gunID.Price))
                    {
                        PlayerStoreData.Instance.Gold -= Mathf.Max(1, gunID.Price);
                    }
                    else
                    {
                        PlayerStoreData.Instance.Gold -= Num;
                    }
                }
                PlayerStoreData.Instance.BuyGun(gunID.id);
                PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = gunID.id;
                Counter.OnGetWeapon();
                Debug.Log("购买武器 end~");
                Debug.Log("购买武器 start3:" + PlayerStoreData.Instance.Gold + "@" + PlayerStoreData.Instance.Diamond);
                CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("BattleScene").GetScript("BuyTryOutGunSuccess"), true);
                hide();

                if (this.SceneManager != null)
                    this.SceneManager.PauseGame(false);
            }
        }

        /// <summary>
        /// Button handler that compares the balance in the gun's currency with Price. When it is
        /// enough, it deducts at least 1, gives and equips the gun, hides and unpauses. When short,
        /// it sets buyTypeGlobal to BuyTryOutGun and opens the money panel for the matching
        /// currency.
        /// </summary>
        public void buyGunHandle(Events evt)
		{
            WeaponData gunID = StaticGameData.GetWeaponData(GameData.tryOutGunID);
            
            if (gunID != null)
            {
                int ownValue = 0;
                if (gunID.payType == GameData.diamondType)
                {
                    ownValue = PlayerStoreData.Instance.Diamond;
                }
                else
                {
                    ownValue = PlayerStoreData.Instance.Gold;
                }

                // Example: Price 120 with 150 gold passes and leaves 30 gold; 100 gold falls to
                // the else branch.
                if (ownValue >= gunID.Price)
                {        
                    Debug.Log("购买武器 start~" + Mathf.Max(1, gunID.Price));
                    if (gunID.payType == GameData.diamondType)
                    {
                        Debug.Log("购买武器 start1:" + PlayerStoreData.Instance.Diamond);
                        PlayerStoreData.Instance.Diamond -= Mathf.Max(1, gunID.Price);
                    }
                    else
                    {
                        Debug.Log("购买武器 start2:" + PlayerStoreData.Instance.Gold);
                        PlayerStoreData.Instance.Gold -= Mathf.Max(1, gunID.Price);
                    }
                    PlayerStoreData.Instance.BuyGun(gunID.id);
                    PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = gunID.id;
                    Counter.OnGetWeapon();
                    Debug.Log("购买武器 end~");
                    Debug.Log("购买武器 start3:" + PlayerStoreData.Instance.Gold + "@" + PlayerStoreData.Instance.Diamond);
                    CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("BattleScene").GetScript("BuyTryOutGunSuccess"), true);
                    hide();

                    if (this.SceneManager != null)
                        this.SceneManager.PauseGame(false);
                }
                else
                {
                    bool isDiamond = false;
                    Debug.Log("钱不够~");
                    if (gunID.payType == GameData.diamondType)
                    {
                        isDiamond = true;
                    }
                    // buyTypeGlobal is the shared marker that the other purchase paths in these
                    // files also set before opening a money panel.
                    GameData.buyTypeGlobal = BuyType.BuyTryOutGun;
                    CommonFunction.showMoneyPurchasePanel(isDiamond);
                }
            }
            else
            {
                // With no weapon data the panel stays open, but the battle is unpaused.
                if (this.SceneManager != null)
                    this.SceneManager.PauseGame(false);
            }
		}

        /// <summary>
        /// Stores the battle results for hide to forward later, then shows the panel, which
        /// rebuilds its widgets through monoInit.
        /// </summary>
        public void OnShowTSGun(int playTime, int kills, int starNum, MapData mapdata, bool success, bool finishFightEnter)
        {
            isSuccess = success;
            finishTime = playTime;
            mapData = mapdata;
            monsterKills = kills;
            displayStar = starNum;
            finishEnter = finishFightEnter;
            show();
        }

		//关闭界面
		private void closeClick( Events evt ){
            // Unpauses before hiding; hide may then open the battle finish screen.
            if (this.SceneManager != null)
                this.SceneManager.PauseGame(false);
		    hide();
		}

		public override void show()	{
            // monoInit runs before base.show, so the sprite and prices match tryOutGunID when the
            // panel appears.
            monoInit();
			base.show();
		}

		public override void hide()	{
            // Cleared on every hide, so a later show without a new tryOutGunID finds no weapon
            // data.
            GameData.tryOutGunID = 0;
            if (finishEnter)
            {
                Debug.Log("~~~~~~~~~~~~~~~~~~hide Weapon");
                // Forwards the results stored by OnShowTSGun; finishEnter is reset right after, so
                // a repeat hide does not forward them again.
                BattleFinishMonoModule.instance.OnNofityBalance(finishTime, monsterKills, displayStar, mapData, isSuccess);
            }
            finishEnter = false;
			base.hide();
		}
	}
}
