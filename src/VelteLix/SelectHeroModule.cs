/*
 * Drives the hero selection screen: it builds the view, places all four hero models in one
 * container, and keeps labels, lock state, star display and gift or achievement badges in step
 * with the shared PlayerStoreData singleton. Setup runs through init, which registers the four
 * hero click targets and then calls startInit. startInit clears leftover battle objects, starts
 * the badge timer, subscribes to gold and diamond changes, and shows the stored or default hero
 * through initShowHero. Later clicks go from selectRoleClick to SelectHero, then HeroBtnOnClick,
 * and reuse the HeroMan instances cached in heroManMap by initShowHero and createOtherHeroModule.
 * The timer is started in OnEnable, stopped in OnDisable, and removed along with the money
 * subscriptions in OnDestroy.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace VelteLix
{
    public  class SelectHeroModule : MonoModuleInterface
    {
        private SelectHeroView _root;
        private static SelectHeroModule _instance = null;
        private GlobalPlayerInfo _globalPlayer;
        /// <summary>
        /// UnLockPic and HeroPic are indexed by charID - 1, so UpdateFourHeroButton needs at least
        /// one entry per hero ID it meets.
        /// </summary>
        public  List<UITexture> UnLockPic;//锁定的英雄图片
        public  List<UITexture> HeroPic;//解锁的英雄图片
        /// <summary>
        /// Indexed 0 to 3. showHeroStarGrade and SelectHero enable the first selectedCharID entries
        /// and disable the rest.
        /// </summary>
        public  List<UISprite> StarShowHero;//星级显示
        public GameObject HeroPoint;
        /// <summary>
        /// skillStrs, skillLevelStrs and skills are parallel arrays indexed by a skill's position
        /// in HeroMan.SkillItems. Each must be at least as long as the longest skill list.
        /// </summary>
        public UILabel[] skillStrs;
        public UILabel[] skillLevelStrs;
        public UITexture[] skills;
        /// <summary>
        /// Every hero model is parented here and positioned from its child named "Cube" plus the
        /// hero ID.
        /// </summary>
        public GameObject roleRotationContainer;

        /// <summary>
        /// The delegates are stored so that the same instances can be removed later, in startInit
        /// before re-subscribing and in OnDestroy.
        /// </summary>
        private OnPlayerValueChanged goldSync;
        private OnPlayerValueChanged diamondSync;

        /// <summary>
        /// Fires GuangYunTick. The null checks in OnEnable and startInit keep a single timer with a
        /// single listener.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Lazily fetches the module from ModuleManager under the view name and runs init on first
        /// access. The static reference is cleared again in OnDestroy.
        /// </summary>
        public static SelectHeroModule instance
        {
            get
            {
                if (_instance == null)
                {

                    _instance = ModuleManager.getModule("SelectHeroView", true) as SelectHeroModule;
                    _instance.init();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Start and the instance getter can both reach init. A second call ends early if base.init
        /// returns false.
        /// </summary>
        void Start()
        {
            init();
        }

        /// <summary>
        /// Detaches from the long-lived PlayerStoreData events so the store does not call handlers
        /// on a destroyed module.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            _instance = null;
            if (diamondSync != null) PlayerStoreData.Instance.onDiamondChanged -= diamondSync;
            if (goldSync != null) PlayerStoreData.Instance.onGoldChanged -= goldSync;
        }

        /// <summary>
        /// Restarts badge polling whenever the screen becomes active, creating the timer the first
        /// time.
        /// </summary>
        void OnEnable()
        {
            if (_timer == null)
            {
                _timer = new Timer(1000);
                _timer.addEventListener(Events.TIMER, GuangYunTick);
            }
            _timer.start();
        }

        void OnDisable()
        {
            if (_timer != null)
            {
                _timer.stop();
            }
        }

        public override void show()
        {
            base.show();
        }

        public override void hide()
        {
            base.hide();
        }

        /// <summary>
        /// Registers all four hero click targets to one handler, which tells them apart by
        /// GameObject name in SelectHero. So the names Coken1, Roy2, Bernard3 and Ruby4 must match
        /// the switch cases there.
        /// </summary>
        protected override bool init()
        {
            if (!base.init()) return false;

            initWindow("SelectHeroView");
            _root = view as SelectHeroView;
            _root.layer = MonoUIInterface.BottomLayer;
            _root.addEvent(_root.Coken1, Events.MOUSE_CLICK, this.selectRoleClick);
            _root.addEvent(_root.Roy2, Events.MOUSE_CLICK, this.selectRoleClick);
            _root.addEvent(_root.Bernard3, Events.MOUSE_CLICK, this.selectRoleClick);
            _root.addEvent(_root.Ruby4, Events.MOUSE_CLICK, this.selectRoleClick);

            Debug.Log("SelectHeroModule Awake");
            startInit();
            return true;
        }

        /// <summary>
        /// The order matters here: heroManMap is created before initShowHero fills it, and the
        /// per-hero display is set before the data is saved.
        /// </summary>
        private void startInit()
        {
            Debug.Log("SelectHeroModule Start");
            _globalPlayer = GlobalPlayerInfo.instance;

            //回到主菜单销毁主角和相机
            if (GameData.zombieBattleCamera != null)
            {
                // Before despawning the leftover battle camera, the loading mask on the shake root
                // is disabled and the static reference is cleared, so no later code sees the
                // despawned object.
                GameData.cameraShakeRoot.GetComponent<UISceneLoadingMask>().enabled = false;
                var battleModule = GameData.zombieBattleCamera;
                GameData.zombieBattleCamera = null;

                GamePool.despawn(battleModule);
                Debug.Log("Destory zombieBattleCamera");
            }
            Resources.UnloadUnusedAssets();

            // Also covers the case where init runs before OnEnable has created the timer.
            // GuangYunTick is then called once at once so the badges are correct without waiting
            // for the first timer event.
            if (_timer == null)
            {
                _timer = new Timer(1000);
                _timer.addEventListener(Events.TIMER, GuangYunTick);
            }
            _timer.start();
            GuangYunTick(null);

            // A nonzero FirstPlayTryGunID means a trial gun is still held. It is removed, the
            // bought gun is equipped again, the ID is zeroed so this runs only once, both map
            // progress fields are reset, and any main player object is despawned.
            if (PlayerStoreData.Instance.FirstPlayTryGunID != 0)
            {
                PlayerStoreData.Instance.RemoveGun(PlayerStoreData.Instance.FirstPlayTryGunID);
                PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = PlayerStoreData.Instance.FirstPlayBuyGunID;
                PlayerStoreData.Instance.FirstPlayTryGunID = 0;
                PlayerStoreData.Instance.maxFinishedMapID = PlayerStoreData.Instance.maxFinishedMapIDForSelectLevel = 101;

                GameObject mainPlayer = CommonFunction.getMainPlayer(true);
                if (mainPlayer != null)
                {
                    GamePool.despawn(mainPlayer);
                }
            }

            CommonFunction.getMobilePhoneType();

            // 游戏中心，更多游戏
            if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.EgamePay)
            {
                if (_root.btnEgameMoreGame != null)
                {
                    GameObjectUtil.show(_root.btnEgameMoreGame.gameObject);
                }
                if (_root.btnEgameAbout != null)
                {
                    GameObjectUtil.show(_root.btnEgameAbout.gameObject);
                }
            }
            else
            {
                if (_root.btnEgameMoreGame != null)
                {
                    GameObjectUtil.hide(_root.btnEgameMoreGame.gameObject);
                }
                if (_root.btnEgameAbout != null)
                {
                    GameObjectUtil.hide(_root.btnEgameAbout.gameObject);
                }
            }

            // Old delegates are removed before new ones are added, so running startInit again does
            // not leave two gold or diamond handlers attached.
            if (diamondSync != null) PlayerStoreData.Instance.onDiamondChanged -= diamondSync;
            if (goldSync != null) PlayerStoreData.Instance.onGoldChanged -= goldSync;
            diamondSync = new OnPlayerValueChanged(OnDiamondChanged);
            goldSync = new OnPlayerValueChanged(OnGoldChanged);
            PlayerStoreData.Instance.onDiamondChanged += diamondSync;
            PlayerStoreData.Instance.onGoldChanged += goldSync;

            heroManMap = new HashMap();//初始化资源
            Debug.Log("任务提示图标:" + PlayerStoreData.Instance.isNewTask);

            if (!GameObject.Find("GlobalData").audio.isPlaying)
            {
                GameObject.Find("GlobalData").audio.Play();
            }

            StartCoroutine(CheckNetwork.Instance.Check());

            _root.StartButtonLabel.text = StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("Start");
            ShowGoldDFILevel();

            // A nonzero defaultCharID from the scene info overrides the stored selection and is
            // also written back as selectedCharID. Zero keeps the stored selection.
            if (GlobalPlayerInfo.instance.selectCharSceneInfo.defaultCharID != 0)
            {
                Debug.Log("defaultCharID=" + GlobalPlayerInfo.instance.selectCharSceneInfo.defaultCharID);
                PlayerStoreData.Instance.selectedCharID = GlobalPlayerInfo.instance.selectCharSceneInfo.defaultCharID;

                initShowHero(GlobalPlayerInfo.instance.selectCharSceneInfo.defaultCharID);
            }
            else
            {
                initShowHero(PlayerStoreData.Instance.selectedCharID);
                Debug.Log("PlayerStoreData.Instance.selectedCharID=" + PlayerStoreData.Instance.selectedCharID);
            }
            setHeroAttribute();
            showHeroStarGrade();
            PlayerStoreData.Instance.SaveData();

            //为空则调用服务器查询昵称并赋值
            if (PlayerStoreData.Instance.nickName == string.Empty)
            {
                Debug.Log("昵称为空调用服务器根据设备id查询昵称");
                CommonFunction.getUserNickName();
            }
            // The flag is consumed here, so the ranking list opens only once for each return to
            // this screen.
            if (GameData.isEndLessBack)
            {
                GameData.isEndLessBack = false;
                GameData.eventHandleFunction.RankingList();
            }
            setMoneyPurchasePanel();

            hideDuiHuanMaBtn();
            hideThreeSityGiftBtn();
        }

        /// <summary>
        /// The redeem button is hidden once haveDuiHuanGift is set, and shown otherwise.
        /// </summary>
        public void hideDuiHuanMaBtn()
        {
            if (PlayerStoreData.Instance.haveDuiHuanGift)
            {
                _root.btnDuiHuanMa.gameObject.SetActive(false);
            }
            else
            {
                _root.btnDuiHuanMa.gameObject.SetActive(true);
            }
        }

        public void hideThreeSityGiftBtn()
        {
            _root.btnExclusiveGift.gameObject.SetActive(false);
        }

        /// <summary>
        /// Recomputes the gift and achievement badges on each timer event. Example: if the gun pack
        /// holds IDs 52, 31 and 41, ShouChongGiftType is 2 and characters 2 to 4 are unlocked, the
        /// flag stays false and the gift badge is hidden. If any one of these conditions differs,
        /// it is shown when GameData.showGift is true.
        /// </summary>
        private void GuangYunTick(Events evt)
        {
            bool isShowChongZhiFanLiBtn = false;
            bool isHasMoLunGun = false;
            bool isHasZiQiangGun = false;
            bool isHasHuoJianPao = false;
            var hasGunPackData = PlayerStoreData.Instance.gunPack;
            // Only the presence of each ID matters. Duplicate gun entries just set the same flag
            // again.
            for (int i = 0; i < hasGunPackData.Count; i++)
            {
                if (hasGunPackData[i].id == 52)
                {
                    isHasMoLunGun = true;
                }
                if (hasGunPackData[i].id == 31)
                {
                    isHasZiQiangGun = true;
                }
                if (hasGunPackData[i].id == 41)
                {
                    isHasHuoJianPao = true;
                }
            }
            if (isHasMoLunGun && isHasZiQiangGun && isHasHuoJianPao)
            {
                isShowChongZhiFanLiBtn = false;
            }
            else
            {
                isShowChongZhiFanLiBtn = true;
            }

            if (PlayerStoreData.Instance.ShouChongGiftType == 0 || PlayerStoreData.Instance.ShouChongGiftType == 1)
            {
                isShowChongZhiFanLiBtn = true;
            }
            // charData[1] to charData[3] must exist. A locked hero 2, 3 or 4 forces the gift badge
            // on.
            if (PlayerStoreData.Instance.charData[3].isLocked || PlayerStoreData.Instance.charData[2].isLocked || PlayerStoreData.Instance.charData[1].isLocked)
            {
                isShowChongZhiFanLiBtn = true;
            }

            if (GameData.showGift && isShowChongZhiFanLiBtn)
            {
                // activeSelf is checked first so SetActive is called only when the state actually
                // changes.
                if (_root.GiftPointOut.gameObject.activeSelf == false)
                {
                    _root.GiftPointOut.gameObject.SetActive(true);
                }
            }
            else
            {
                if (_root.GiftPointOut.gameObject.activeSelf == true)
                {
                    _root.GiftPointOut.gameObject.SetActive(false);
                }
            }

            // Any nonzero isNewAchieveNum, negative values included, shows the achievement badge.
            if (PlayerStoreData.Instance.isNewAchieveNum == 0)
            {
                if (_root.AchievementPointOut.gameObject.activeSelf == true)
                {
                    _root.AchievementPointOut.gameObject.SetActive(false);
                }
            }
            else
            {
                if (_root.AchievementPointOut.gameObject.activeSelf == false)
                {
                    _root.AchievementPointOut.gameObject.SetActive(true);
                }
            }

            _root.GuangYun.gameObject.SetActive(false);
        }

        public void yanChiShowChongZhiFanLiPanel()
        {
        }

        public void showChongZhiFanLiPanel(Events evt)
        {
        }

        /// <summary>
        /// currentYiJiaoPack is set before opening the panel, so repeated clicks return early
        /// instead of opening it again.
        /// </summary>
        private void showOneJiaoPanel(Events evt)
        {
            if (GameData.currentYiJiaoPack)
            {
                return;
            }
            GameData.currentYiJiaoPack = true;
            GameData.eventHandleFunction.OneJiaoPanelClick();
        }

        private void setMoneyPurchasePanel()
        {
        }

        private void OnGoldChanged(int gold)
        {
            // The text is written only if the label exists, because the store events can fire
            // whenever gold or diamonds change.
            if (_root.goldNum != null) _root.goldNum.text = "" + gold;
        }

        private void OnDiamondChanged(int diamond)
        {
            if (_root.diamondNum != null) _root.diamondNum.text = "" + diamond;
        }

        /// <summary>
        /// Example: with selectedCharID 2, the first loop disables stars 3 and 2 (indexes 3 and 2),
        /// then the second loop enables indexes 0 and 1. With ID 4 the first loop is skipped and
        /// all four are enabled.
        /// </summary>
        private void showHeroStarGrade()
        {
            if (PlayerStoreData.Instance.selectedCharID < 4)
            {
                for (int i = 4; i > PlayerStoreData.Instance.selectedCharID; i--)
                {
                    StarShowHero[i-1].enabled = false;
                }
            }
            for (int j = 0; j < PlayerStoreData.Instance.selectedCharID; j++)
            {
                StarShowHero[j].enabled = true;
            }
        }

        public void changeMoney()
        {
            _root.goldNum.text = PlayerStoreData.Instance.Gold.ToString();
            _root.diamondNum.text = PlayerStoreData.Instance.Diamond.ToString();
        }

        /// <summary>
        /// Attribute strings come from InnateManager, so they reflect whatever innate list is
        /// current in PlayerStoreData. That is why SelectHero calls this after setLevelAndExp.
        /// </summary>
        public void setHeroAttribute()
        {
            _root.HeroATK.text = InnateManager.GetAttrStrById(CharAttr.ATT);
            _root.HeroCrit.text = InnateManager.GetAttrStrById(CharAttr.CRITODDS);
            _root.HeroDEF.text = InnateManager.GetAttrStrById(CharAttr.DEFENSE);
            _root.HeroHP.text = InnateManager.GetAttrStrById(CharAttr.HP);
            _root.HeroMSpeed.text = InnateManager.GetAttrStrById(CharAttr.MSPEED);
            _root.HeroVolume.text = InnateManager.GetAttrStrById(CharAttr.LOAD);

            getAttributePro();
        }

        /// <summary>
        /// Builds the full scene for a fresh screen. It destroys any existing Player-tagged
        /// objects, places the selected hero and then the other three, caches every HeroMan in
        /// heroManMap, and fills the skill labels.
        /// </summary>
        public void initShowHero(int selectedCharID)
        {
            GameObject[] heros = FindTag.instance.finds("Player", true);
            foreach (var item in heros)
            {
                DestroyImmediate(item);
            }
            UpdateFourHeroButton();
            HeroHome heroHome = this.GetComponent<HeroHome>();
            // HeroId is set before AllHero is read, and the same HeroHome is stored in
            // GameData.herohome only if none is stored yet.
            heroHome.HeroId = selectedCharID;
            HeroMan hero = heroHome.AllHero;
            if (GameData.herohome == null)
            {
                GameData.herohome = heroHome;
            }
            PlayerStoreData.Instance.heroNickName = hero.Name;
            _root.HeroName.text = "Lv" + PlayerStoreData.Instance.Level + " " + hero.Name;
            _root.HeroDescribe.text = hero.Des;
            SettingUnLockCondition(selectedCharID);
            hero.HeroModel.transform.parent = roleRotationContainer.transform;
            GameObject heroObj = GameObjectUtil.findChild(roleRotationContainer, "Cube" + selectedCharID);
            hero.HeroModel.transform.localPosition = GameObjectUtil.findChild(roleRotationContainer, "Cube" + selectedCharID).transform.localPosition;
            hero.HeroModel.transform.localRotation = GameObjectUtil.findChild(roleRotationContainer, "Cube" + selectedCharID).transform.localRotation;
            // A locked hero is tinted very dark (0.1), an unlocked one at full colour. The other
            // heroes get 0.3 in createOtherHeroModule.
            if (!hero.IsLock)
            {
                setColour(hero, 1, 1, 1, 1);
            }
            else
            {
                setColour(hero, 0.1f, 0.1f, 0.1f, 1);
            }
            heroManMap.put(selectedCharID, hero);
            createOtherHeroModule(heroHome, selectedCharID);
            setHeroRotation();
            LockChangeBtnState(hero.IsLock);
            // index starts at -1 and is incremented before use, so the first skill writes slot 0.
            // A skill with no saved data keeps whatever level text the label already had.
            var index = -1;
            foreach (var skill in hero.SkillItems)
            {
                index++;
                skillStrs[index].lineWidth = 150;
                skillStrs[index].multiLine = true;
                skillStrs[index].text = skill.SkillDes;
                skills[index].mainTexture = skill.SkillPic;
                var skillData = PlayerStoreData.Instance.SelectedChar.GetSkill(skill.SkillIDXML);
                if (skillData != null)
                {
                    skillLevelStrs[index].text = "lv" + skillData.skillLevel;
                }
            }
            showSelectHero();

            //判断是否需要弹出首充提示
            if (PlayerStoreData.Instance.ShouChongGiftType == 1)
            {
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("GetShouChong"), true, false);
            }
        }



        /// <summary>
        /// A null hero is logged and skipped. Otherwise every MeshRenderer and SkinnedMeshRenderer
        /// under the model gets the same colour.
        /// </summary>
        private void setColour(HeroMan hero, float r, float g, float b, float a)
        {
            if (hero == null)
            {
                Debug.Log("hero is null");
                return;
            }
            var meshRenderers = hero.HeroModel.GetComponentsInChildren<MeshRenderer>();
            Color color = new Color(r, g, b, a);
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                meshRenderers[i].renderer.material.color = color;
            }
            var skinnedMeshRenderers = hero.HeroModel.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int i = 0; i < skinnedMeshRenderers.Length; i++)
            {
                skinnedMeshRenderers[i].renderer.material.color = color;
            }
        }

        //屏蔽面板的角色旋转
        /// <summary>
        /// 屏蔽面板的角色旋转
        /// </summary>
        private void setHeroRotation()
        {
            // Applies a world rotation of 180 degrees about Y to every direct child of the
            // container, whether it is a hero model or a Cube marker.
            int num = roleRotationContainer.transform.childCount;
            Transform heroModel;
            for (int i = 0; i < num; i++)
            {
                heroModel = roleRotationContainer.transform.GetChild(i);
                if (heroModel == null)
                {
                    continue;
                }
                heroModel.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
        }

        /// <summary>
        /// Needs heroManMap to hold btnID already, because the hero is cast from the cache without
        /// a null check. initShowHero or createOtherHeroModule must have stored it.
        /// </summary>
        public void HeroBtnOnClick(int btnID)
        {
            UpdateFourHeroButton();
            HeroHome heroHome = this.GetComponent<HeroHome>();
            heroHome.HeroId = btnID;
            HeroMan hero = (HeroMan)heroManMap.get(btnID);
            // The cached lock flag is refreshed from charData[btnID - 1], so unlocking a hero
            // elsewhere shows up on the next click.
            if (hero.IsLock != PlayerStoreData.Instance.charData[btnID - 1].isLocked)
            {
                hero.IsLock = PlayerStoreData.Instance.charData[btnID - 1].isLocked;
                heroManMap.put(btnID, hero);
            }
            hero.HeroModel.GetComponent<PlayerAnimation>().playRestAnimation();
            _root.HeroName.text = "Lv" + PlayerStoreData.Instance.Level + " " + hero.Name;
            _root.HeroDescribe.text = hero.Des;
            SettingUnLockCondition(btnID);

            // The chosen hero is drawn at full colour even when locked. setHeroColour dims the
            // other three to 0.3.
            setColour(hero, 1, 1, 1, 1);
            setHeroColour(btnID);
            LockChangeBtnState(hero.IsLock);
            //把技能的数值初始化
            foreach (UILabel label in skillLevelStrs)
            {
                label.text = string.Empty;
            }
            var index = -1;
            foreach (var skill in hero.SkillItems)
            {
                index++;
                skillStrs[index].lineWidth = 150;
                skillStrs[index].multiLine = true;
                skillStrs[index].text = skill.SkillDes;
                skills[index].mainTexture = skill.SkillPic;
                var charSkillData = PlayerStoreData.Instance.SelectedChar.GetSkill(skill.SkillIDXML);
                if (charSkillData != null)
                {
                    skillLevelStrs[index].text = "lv" + charSkillData.skillLevel;
                }
            }
        }

        private void setHeroLocalScale(int heroId, HeroMan hero)
        {
            // ID 1 is scaled to 0.4, IDs 2 to 4 to 0.5. Any other ID leaves the scale unchanged.
            switch (heroId)
            {
                case 1:
                    hero.HeroModel.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    break;
                case 2:
                    hero.HeroModel.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    break;
                case 3:
                    hero.HeroModel.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    break;
                case 4:
                    hero.HeroModel.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    break;
            }
        }

        private void setHeroColour(int btnID)
        {
            HeroMan hero;
            // Loops over IDs 1 to 4. A hero missing from the map arrives as null and is only
            // logged by setColour.
            for (int i = 1; i < 5; i++)
            {
                if (i != btnID)
                {
                    hero = (HeroMan)heroManMap.get(i);
                    setColour(hero, 0.3f, 0.3f, 0.3f, 1.0f);
                }
            }
        }

        private void showSelectHero()
        {
            //订制在场景中调用
            RotateHero rotateHero = Camera.main.gameObject.GetComponent<RotateHero>();
            if (rotateHero != null)
            {
                rotateHero.showSelectHero();
            }
        }

        private void createOtherHeroModule(HeroHome heroHome, int selectedCharID)
        {
            HeroMan hero;
            // Creates each non-selected hero from 1 to 4 at its Cube marker and dims it. A hero
            // that getAllHero cannot supply is logged and left out of heroManMap.
            for (int i = 1; i < 5; i++)
            {
                if (i != selectedCharID)
                {
                    hero = heroHome.getAllHero(i);
                    if (hero == null)
                    {
                        Debug.Log("hero is null, i:" + i + "selectedCharID:" + selectedCharID);
                        continue;
                    }
                    hero.HeroModel.transform.parent = roleRotationContainer.transform;
                    GameObject heroObj = GameObjectUtil.findChild(roleRotationContainer, "Cube" + i);
                    hero.HeroModel.transform.localPosition = GameObjectUtil.findChild(roleRotationContainer, "Cube" + i).transform.localPosition;
                    hero.HeroModel.transform.localRotation = GameObjectUtil.findChild(roleRotationContainer, "Cube" + i).transform.localRotation;
                    setColour(hero, 0.3f, 0.3f, 0.3f, 1.0f);
                    heroManMap.put(i, hero);
                }
            }
        }

        /// <summary>
        /// A locked hero disables the colliders of shop, gun, attribute, start and endless buttons
        /// so they take no clicks, shows the unlock button, and switches to the dark sprites.
        /// Unlocking reverses all of this.
        /// </summary>
        private void LockChangeBtnState(bool isLock)
        {
            {
                _root.btnShop.GetComponent<BoxCollider>().enabled = !isLock;
                _root.btnGun.GetComponent<BoxCollider>().enabled = !isLock;
                _root.btnAttribute.GetComponent<BoxCollider>().enabled = !isLock;
                _root.btnStart.GetComponent<BoxCollider>().enabled = !isLock;
                _root.btnEndLess.GetComponent<BoxCollider>().enabled = !isLock;

                _root.btnUnlock.gameObject.SetActive(isLock);

                _root.HeroLockTexture.enabled = isLock;
                if (isLock)
                {
                    _root.btnStart.GetComponentInChildren<UISprite>().spriteName = "btn_common_down";
                    _root.btnEndLess.GetComponentInChildren<UISprite>().spriteName = "btn_common_down";
                    _root.btnShop.GetComponentInChildren<UISprite>().spriteName = "shop_black";
                    _root.UnLockGet.GetComponent<UILabel>().enabled = true; ;

                    // This check reads the stored selectedCharID, not the hero passed in.
                    // SelectHero therefore stores the new ID before calling HeroBtnOnClick.
                    if (PlayerStoreData.Instance.selectedCharID == 2)
                    {
                        _root.ShowUnLock.enabled = false;
                        _root.UnLockWhere.GetComponent<UILabel>().enabled = false;
                    }
                    else
                    {
                        _root.ShowUnLock.enabled = true;
                        _root.UnLockWhere.GetComponent<UILabel>().enabled = true;
                    }



                }
                else
                {
                    _root.UnLockGet.GetComponent<UILabel>().enabled = false;
                    _root.ShowUnLock.enabled = false;
                    _root.UnLockWhere.GetComponent<UILabel>().enabled = false;
                    _root.btnStart.GetComponentInChildren<UISprite>().spriteName = "btn_common_up";
                    _root.btnEndLess.GetComponentInChildren<UISprite>().spriteName = "btn_common_up";
                    _root.btnShop.GetComponentInChildren<UISprite>().spriteName = "shop_light";
                }
            }
        }

        public void UpdateFourHeroButton()
        {
            var charDatas = PlayerStoreData.Instance.charData;
            // Reads the first four charData entries. Only unlocked heroes are changed: their lock
            // picture is hidden and their hero picture is set to the fixed local position. Locked
            // entries keep their current state.
            for (int i = 0; i < 4; i++)
            {
                var data = charDatas[i];
                {
                    {
                        //如果解锁则显示字眼
                        if (data.isLocked == false)
                        {
                            //保证每次图片计算都是正常的数值 								
                            UnLockPic[data.charID - 1].enabled = false; ;
                            HeroPic[data.charID - 1].transform.localPosition = new Vector3(0, 0, -1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 显示当前的排名，游戏币
        /// </summary>
        public void ShowGoldDFILevel()
        {
            // Refreshes the gold, diamond and per-hero level labels from the store.
            _root.goldNum.text = PlayerStoreData.Instance.Gold.ToString();
            _root.diamondNum.text = PlayerStoreData.Instance.Diamond.ToString();
            _root.CokenLevelNUM.text = "Lv " + PlayerStoreData.Instance.CokenLevel;
            _root.RoyLevelNUM.text = "Lv " + PlayerStoreData.Instance.RoyLevel;
            _root.RubyLevelNUM.text = "Lv " + PlayerStoreData.Instance.RubyLevel;
            _root.BernardLevelNUM.text = "Lv " + PlayerStoreData.Instance.BernardLevel;

            float bulletS = 0;
            float PBulletS = 0;
            float progressRate = 0;
            // Levels at or above CsConst.MaxLevel are clamped back into the store and count as a
            // full progress rate of 1. Below the maximum, the rate is Exp divided by the
            // experience needed for the current level.
            if (PlayerStoreData.Instance.Level >= CsConst.MaxLevel)
            {
                PlayerStoreData.Instance.Level = CsConst.MaxLevel;
                progressRate = 1;
            }
            else
            {
                progressRate = (float)PlayerStoreData.Instance.Exp / StaticGameData.GetLevelExp(PlayerStoreData.Instance.Level);
            }
            bulletS = progressRate * 200;
            PBulletS = bulletS - 100;

            if (bulletS <= 0)
            {
                bulletS = 0.1f;
            }
        }

        private void getAttributePro()
        {
            // Runs only while getLianXuGain is 0, and sets it to 1 before saving, so it acts once
            // per save.
            if (PlayerStoreData.Instance.getLianXuGain == 0)
            {
                int playGold = 0;
                int playDiamond = 0;
                int playerLevel = 1;
                if (GameData.isRelease)
                {
                    playDiamond = 2000;
                }
                else
                {
                    playDiamond = 100000;
                }

                var itemClones = StaticGameData.ItemCloneList;
                ItemCloneData itemcolne = null;
                if (itemClones != null && itemClones.Count > 1)
                {
                    itemcolne = itemClones[1];
                }

                //GM
                if (playDiamond < PlayerStoreData.Instance.Diamond)
                {
                    PlayerStoreData.Instance.Gold = playGold;
                    PlayerStoreData.Instance.Diamond = playDiamond;
                    PlayerStoreData.Instance.Level = playerLevel;

                    PlayerStoreData.Instance.getLianXuGain = 1;
                }
                PlayerStoreData.Instance.getLianXuGain = 1;
                PlayerStoreData.Instance.SaveData();
            }
        }

        /// <summary>
        /// 设置解锁的评率
        /// </summary>
        /// <param name="heroId"></param>
        private void SettingUnLockCondition(int heroId)
        {

            // Hero ID N reads the unlock price from charData[N - 1]. Hero 1 clears both texts,
            // hero 2 hides both icons, and heroes 3 and 4 show the unlock icon.
            _root.UnLockGet.transform.localPosition = Vector3.zero;

            if (heroId == 2)
            {
                _root.ShowUnLock.enabled = false;
                _root.UnLockWhere.enabled = false;
                _root.UnLockGet.text = string.Format(StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("unLockLucieDesc"), PlayerStoreData.Instance.charData[1].unlockMoney);
            }
            else if (heroId == 1)
            {
                _root.UnLockGet.text = string.Empty;
                _root.UnLockWhere.text = string.Empty;
                _root.ShowUnLock.enabled = false;
            }
            else
            {
                _root.ShowUnLock.enabled = true;
                _root.UnLockWhere.enabled = false;
                if (heroId == 3)
                {
                    _root.UnLockGet.text = string.Format(StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("unLockNiLuDesc"), PlayerStoreData.Instance.charData[2].unlockMoney);
                }
                else if (heroId == 4)
                {
                    _root.UnLockGet.text = string.Format(StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("unLockWenNiDesc"), PlayerStoreData.Instance.charData[3].unlockMoney);
                }
            }
        }

        /// <summary>
        /// 广点通推送广告
        /// </summary>
        private void TuiSongAD()
        {
            //未购买广点通首充大礼包
            if (!PlayerStoreData.Instance.HasFirstCharge)
            {
                //已经过关才弹出，未过关随机弹出
                if (PlayerStoreData.Instance.IsSceneAccessable(2) && PlayerStoreData.Instance.IsMapFinished(202))
                {
                    GameObject.Find("EventHandle").GetComponent<EventHandleFunction>().GiftBagClick();
                }
                else
                {
                    int TSADIndex = UnityEngine.Random.Range(1, 11);
                    if (TSADIndex <= 3)
                    {
                        GameObject.Find("EventHandle").GetComponent<EventHandleFunction>().GiftBagClick();
                    }
                }
            }
        }

        private void selectRoleClick(Events evt)
        {
            // The clicked GameObject comes from the event data under "go". A missing target ends
            // the handler, and the object name chooses the hero.
            GameObject target = (GameObject)evt.data.get("go");
            if (target == null)
            {
                return;
            }
            Debug.Log(target.name);
            SelectHero(target.name);
        }

        //选择英雄进行切换（装甲猪，路易丝，尼禄，温妮）
        public void SelectHero(string name)
        {
            // The previous ID is kept so the selection voice line plays only when the hero
            // actually changes.
            int beforeCharId = PlayerStoreData.Instance.selectedCharID;
            switch (name)
            {
                case "Coken1":
                    PlayerStoreData.Instance.heroNickName = "比尔";
                    PlayerStoreData.Instance.selectedCharID = 1;
                    // For each case, selectedCharID is stored before HeroBtnOnClick
                    // (LockChangeBtnState reads it). The hero's own level, experience and innate
                    // list are then copied into the shared current fields.
                    HeroBtnOnClick(1);
                    setLevelAndExp(PlayerStoreData.Instance.CokenLevel, PlayerStoreData.Instance.CokenExp, PlayerStoreData.Instance.cokenInnateList);
                    break;
                case "Roy2":
                    PlayerStoreData.Instance.heroNickName = "露丝";
                    PlayerStoreData.Instance.selectedCharID = 2;
                    HeroBtnOnClick(2);
                    setLevelAndExp(PlayerStoreData.Instance.RoyLevel, PlayerStoreData.Instance.RoyExp, PlayerStoreData.Instance.royInnateList);
                    break;
                case "Bernard3":
                    PlayerStoreData.Instance.heroNickName = "尼禄";
                    PlayerStoreData.Instance.selectedCharID = 3;
                    HeroBtnOnClick(3);
                    setLevelAndExp(PlayerStoreData.Instance.BernardLevel, PlayerStoreData.Instance.BernardExp, PlayerStoreData.Instance.bernardInnateList);
                    break;
                case "Ruby4":
                    PlayerStoreData.Instance.heroNickName = "温妮";
                    PlayerStoreData.Instance.selectedCharID = 4;
                    HeroBtnOnClick(4);
                    setLevelAndExp(PlayerStoreData.Instance.RubyLevel, PlayerStoreData.Instance.RubyExp, PlayerStoreData.Instance.rubyInnateList);
                    break;
            }
            // The name label is rewritten here because HeroBtnOnClick wrote it using Level from
            // before setLevelAndExp ran. An unmatched name changes nothing above but still
            // refreshes the label and stars for the current hero.
            _root.HeroName.text = "Lv" + PlayerStoreData.Instance.Level + " " + PlayerStoreData.Instance.heroNickName;
            if (PlayerStoreData.Instance.selectedCharID < 4)
            {
                for (int i = 4; i > PlayerStoreData.Instance.selectedCharID; i--)
                {
                    StarShowHero[i - 1].enabled = false;
                }
            }
            for (int j = 0; j < PlayerStoreData.Instance.selectedCharID; j++)
            {
                StarShowHero[j].enabled = true;
            }
            setHeroAttribute();
            //如果角色切换调用角色说话
            if (beforeCharId != PlayerStoreData.Instance.selectedCharID)
            {
                RoleTalkManager.instance.play(RoleTalkKind.SelectRole);
            }
        }

        /// <summary>
        /// 技能，特性，奖章的同步，以及等级与经验
        /// </summary>
        /// <param name="selectLevel"></param>
        /// <param name="selectExp"></param>
        /// <param name="selectInnateList"></param>
        private void setLevelAndExp(int selectLevel, int selectExp, List<CharacterInnateData> selectInnateList)
        {
            // Sets the shared current Level, Exp and innateList that the rest of the screen reads
            // from the chosen hero's values.
            PlayerStoreData.Instance.Level = selectLevel;
            PlayerStoreData.Instance.Exp = selectExp;
            PlayerStoreData.Instance.innateList = selectInnateList;
        }

        public UISprite AchievementPointOut
        {
            get { return _root.AchievementPointOut; }
        }

        /// <summary>
        /// Null until startInit creates it. It maps hero ID 1 to 4 to the HeroMan placed in the
        /// scene.
        /// </summary>
        public HashMap heroManMap
        {
            get { return _heroManMap; }
            set { _heroManMap = value; }
        }
        private HashMap _heroManMap;
    }
}
