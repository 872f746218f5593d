/*
 * Drives a seven-day sign-in reward panel. It builds one gift bag per day button from static
 * reward data and marks the days before the stored sign count as collected. The day at that count
 * can be claimed once the time check passes. The lazy singleton getter fetches the module and runs
 * init, which builds the view and, only in the SelectHero scene, wires the buttons and builds the
 * bags. Clicking a day button previews that day's items, the claim button awards currGift and
 * records the claim time, and closing hides the panel and saves player data; specSignCount and
 * lastSignTime on PlayerStoreData.Instance are the state shared across these steps.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
namespace VelteLix
{
    public class DailySignModule : MonoModuleInterface {
        private Events _event;
        private DailySignView _root;
        private bool _alertDaySign;
        
        /// <summary>
        /// InitALLBag indexes AllDayBtnBacks and the static daily reward table with the same
        /// indices as AllDayBtns, so both need at least as many entries as there are day buttons.
        /// </summary>
        public List<GameObject> AllDayBtns;
        public List<GameObject> GiftInfos;
        public List<UISprite> AllDayBtnBacks;
        /// <summary>
        /// One collected marker per day; refleshGetGift shows the first specSignCount of them and
        /// hides the rest.
        /// </summary>
        public List<GameObject> haveGetGift;

        // 初始化包裹;
        private List<DailySignLoginGiftBag> AllGiftBags;
        private List<CharacterItemData> characterItems;

        /// <summary>
        /// Set by InitAllBagShowUI to the bag being previewed, and awarded by CilckGetGain. The
        /// claim button is only enabled while that bag's GetBtnState is true, which keeps a claim
        /// tied to the current day.
        /// </summary>
        private DailySignLoginGiftBag currGift;


        private static DailySignModule _instance = null;
        /// <summary>
        /// _instance is assigned before init runs, so code reached during init that reads instance
        /// gets this object instead of fetching the module a second time.
        /// </summary>
        public static DailySignModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("DailySignView", true) as DailySignModule;
                    _instance.init();
                }
                return _instance;
            }
        }

        private void Start()
        {
            init();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clearing the static reference lets the next read of instance fetch and initialise a
            // fresh module after this one is destroyed.
            _instance = null;
        }

        protected override bool init()
        {
            if (!base.init()) return false;
            initWindow("DailySignView");
            // The window's view must be a DailySignView, or this cast throws.
            _root = (DailySignView)this.view;
            _root.layer = MonoUIInterface.MiddleLayer;
            monoInit();
            Debug.Log("DailySignModule start");
            return true;
        }

        private void monoInit()
        {
            // Outside the SelectHero scene the panel is hidden at once and nothing else is set up,
            // so AllGiftBags stays null and no button handlers are attached.
            if (Application.loadedLevelName != "SelectHero")
            {
                immediatelyHide();
                return;
            }

            // Kept so the claim can pass the player's item list to AwardAndSyncData.
            characterItems = PlayerStoreData.Instance.itemsList;

            AllGiftBags = new List<DailySignLoginGiftBag>();

            // init all bags
            InitALLBag();

            // Shows the selected character's render-texture preview while the panel is open;
            // closeClick hides it again.
            CommonFunction.ShowRenderTextureRole(PlayerStoreData.Instance.selectedCharID, PlayerStoreData.Instance.SelectedChar.outfit.currentGunID, true, 0f);
            
            // All seven day buttons share one handler, which tells them apart by object name or
            // label text.
            _root.addEvent(_root.Btn_OneDay, Events.MOUSE_CLICK, WeekButtonClick);
            _root.addEvent(_root.Btn_TwoDay, Events.MOUSE_CLICK, WeekButtonClick);
            _root.addEvent(_root.Btn_ThreeDay, Events.MOUSE_CLICK, WeekButtonClick);
            _root.addEvent(_root.Btn_ThourDay, Events.MOUSE_CLICK, WeekButtonClick);
            _root.addEvent(_root.Btn_FiveDay, Events.MOUSE_CLICK, WeekButtonClick);
            _root.addEvent(_root.Btn_SixDay, Events.MOUSE_CLICK, WeekButtonClick);
            _root.addEvent(_root.Btn_SevenDay, Events.MOUSE_CLICK, WeekButtonClick);
            _root.addEvent(_root.btnGotBoutique, Events.MOUSE_CLICK, ReceiveDailyGain);
            _root.addEvent(_root.Btn_ClosePanel, Events.MOUSE_CLICK, closeClick);
        }

        private void closeClick(Events evt)
        {
            hide();
            GoWorkRotateHero(true);
            CommonFunction.HideRenderTextureRole();

            // Only on the first close is the flag stored and the game point event sent; SaveData
            // below still runs on every close.
            if(!PlayerStoreData.Instance.isFirstLoginGiftClose){
                PlayerStoreData.Instance.isFirstLoginGiftClose = true;
                PlayerStoreData.Instance.SaveData();
                CommonFunction.gamePointHandle(GamePointState.IS_FIRSHT_LOGINGIFTCLOSE);
            }
                

            PlayerStoreData.Instance.SaveData();
            // 继续显示被打断的弹窗

            SelectHeroModule.instance.yanChiShowChongZhiFanLiPanel();
        }

        public override void show()
        {
            base.show();
        }

        public override void hide()
        {
            base.hide();
        }

        // 初始化所有的包裹;
        private void InitALLBag()
        {
            Debug.Log("PlayerStoreData.Instance.specSignCount:" + PlayerStoreData.Instance.specSignCount + "    " + AllDayBtns.Count);
            // Counts of 7 or more are rewritten to 6 in the store, so with a stored 9, days 1–6
            // show as collected and day 7 becomes the current day.
            if (PlayerStoreData.Instance.specSignCount >= 7) {
                PlayerStoreData.Instance.specSignCount = 6;
            }
            for (int i = 0; i < AllDayBtns.Count; i++)
            {
                // DayId is 1-based, while the bag list and the reward table use the 0-based index
                // i.
                DailySignLoginGiftBag cell = new DailySignLoginGiftBag();
                cell.DayId = i + 1;
                cell.DayBtn = AllDayBtns[i];
                cell.DayBtnBack = AllDayBtnBacks[i];
                Debug.Log("~~~~~~~~~~loginGift.DayBtn.name:" + cell.DayBtn.name);
                cell.GetBtn = _root.btnGotBoutique.gameObject;
                cell.GiftBag = CreateGiftBag(i);

                // With specSignCount 2, indices 0 and 1 are collected, index 2 is the current day
                // and is claimable only if CheckRwardTime returns true, and indices 3 onward stay
                // Normal and cannot be claimed.
                if (i < PlayerStoreData.Instance.specSignCount)
                {
                    cell.DayBtnState = DayBtnState.HasReward;
                    cell.GetBtnState = false;
                    cell.DayBtnBack.spriteName = "qiandao_down";
                }else if(i == PlayerStoreData.Instance.specSignCount){
                    Debug.Log("setting jin can click");
                    cell.DayBtnState = DayBtnState.Cilcked;
                    if(CheckRwardTime()){
                        cell.GetBtnState = true;
                        cell.DayBtnBack.spriteName = "qiandao_up";
                    }else{
                        cell.GetBtnState = false;
                        cell.DayBtnBack.spriteName = "qiandao_down";
                    }


                }else {
                    cell.DayBtnState = DayBtnState.Normal;
                    cell.GetBtnState = false;
                    cell.DayBtnBack.spriteName = "qiandao_down";
                }

                AllGiftBags.Add(cell);
                cell.UpdateDayBtnStateBySelf();

            }
            refleshGetGift();
            // Opens the panel on the current day's bag.
            InitAllBagShowUI(PlayerStoreData.Instance.specSignCount);
        }

        /// <summary>
        /// Shows the first showNum entries and hides the rest; a showNum of 0 or less hides all of
        /// them.
        /// </summary>
        public void HideNotUseGiftInfo(int showNum)
        {
            for (int i = 0; i < GiftInfos.Count; i++)
            {
                if (i > showNum - 1)
                    GiftInfos[i].SetActive(false);
                else
                    GiftInfos[i].SetActive(true);
            }
        }

        public void refleshGetGift()
        {
            Debug.Log("PlayerStoreData.Instance.specSignCount:" + PlayerStoreData.Instance.specSignCount);
            for (int i = 0; i < haveGetGift.Count; i++)
            {
                if (i < PlayerStoreData.Instance.specSignCount)
                    haveGetGift[i].gameObject.SetActive(true);
                else
                    haveGetGift[i].gameObject.SetActive(false);
            }
        }

        // 更新UI 显示;
        public void InitAllBagShowUI(int showdayID)
        {

            Debug.Log("InitAllBagShowUI:" + showdayID);
            // Only the upper bound is clamped, so any value above 6 shows the seventh bag.
            if (showdayID >= 6)
            {
                showdayID = 6;
            }
            List<DailySignGiftItem> currBag = AllGiftBags[showdayID].GiftBag;

            // Previewing any day other than a claimable current day disables the claim button's
            // collider and greys its sprite.
            if (AllGiftBags[showdayID].GetBtnState)
            {
                Debug.Log("可领取");
                _root.btnGotBoutique.GetComponent<BoxCollider>().enabled = true;
                _root.btnGoBoutiqueBack.spriteName = "button_light";
            }
            else
            {
                Debug.Log("不可领取");
                _root.btnGotBoutique.GetComponent<BoxCollider>().enabled = false;
                _root.btnGoBoutiqueBack.spriteName = "button_black";
            }

            // The previewed bag is marked Cilcked even if it had HasReward.
            AllGiftBags[showdayID].DayBtnState = DayBtnState.Cilcked;
            AllGiftBags[showdayID].UpdateDayBtnStateBySelf();

            // Only five display slots exist: gold always fills slot 1, stone fills slot 2 only
            // when nonzero, and any item past the fifth is not shown.
            for (int i = 0; i < currBag.Count; i++)
            {
                if (i == 0)
                {
                    _root.Lab_BouNum1.text = currBag[i].Count.ToString();
                    _root.Tu_Boutique1.spriteName = currBag[i].GiftPic;
                }
                else if (i == 1)
                {
                    _root.Lab_BouNum2.text = currBag[i].Count.ToString();
                    _root.Tu_Boutique2.spriteName = currBag[i].GiftPic;
                }
                else if (i == 2)
                {
                    _root.Lab_BouNum3.text = currBag[i].Count.ToString();
                    _root.Tu_Boutique3.spriteName = currBag[i].GiftPic;
                }
                else if (i == 3)
                {
                    _root.Lab_BouNum4.text = currBag[i].Count.ToString();
                    _root.Tu_Boutique4.spriteName = currBag[i].GiftPic;
                }
                else if (i == 4)
                {
                    _root.Lab_BouNum5.text = currBag[i].Count.ToString();
                    _root.Tu_Boutique5.spriteName = currBag[i].GiftPic;
                }

            }


            currGift = AllGiftBags[showdayID];
            // 清空其它节点的状态;
            foreach (DailySignLoginGiftBag item in AllGiftBags)
            {
                // Other bags not yet collected go back to Normal, so only the previewed day
                // appears selected.
                if (item.DayId != showdayID + 1 && item.DayBtnState != DayBtnState.HasReward)
                {
                    item.DayBtnState = DayBtnState.Normal;
                    item.UpdateDayBtnStateBySelf();
                }

                // With a sign count of 0 no day may show as collected, so any HasReward state is
                // reset as well.
                if (PlayerStoreData.Instance.specSignCount == 0 && item.DayBtnState == DayBtnState.HasReward)
                {
                    Debug.Log("specSignCount3");
                    item.DayBtnState = DayBtnState.Normal;
                    item.UpdateDayBtnStateBySelf();
                }

              
            }
            refleshGetGift();
        }

        /// <summary>
        /// Runs the claim: it shows a success message, starts the network check coroutine, awards
        /// the bag, marks it collected, stores the claim time, refreshes the gold and diamond
        /// labels, and redraws on the day at specSignCount.
        /// </summary>
        public void CilckGetGain()
        {
            CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyGetPriceSuccess"), true);
            StartCoroutine(CheckNetwork.Instance.Check());
            currGift.AwardAndSyncData(characterItems);
            Debug.Log("开始同步");
            currGift.DayBtnState = DayBtnState.HasReward;
            currGift.GetBtnState = false;
            currGift.UpdateDayBtnStateBySelf();
            refleshGetGift();
            // The time is stored with DateTime.ToString, and CheckRwardTime reads it back with
            // DateTime.Parse.
            PlayerStoreData.Instance.lastSignTime = NetTime.NTPTimeClient.GetInternetTime().ToString();

            UpdateUIData();

            InitAllBagShowUI(PlayerStoreData.Instance.specSignCount);

        }

        private void UpdateUIData()
        {
            // The currency labels are looked up by object name; a label that is not found is
            // skipped.
            GameObject goldLab = GameObject.Find("Money_NUM");
            GameObject diamondLab = GameObject.Find("DFI_NUM");
            if (goldLab != null)
            {
                goldLab.GetComponent<UILabel>().text = PlayerStoreData.Instance.Gold.ToString();
            }
            if (diamondLab != null)
            {
                diamondLab.GetComponent<UILabel>().text = PlayerStoreData.Instance.Diamond.ToString();
            }
        }


        private void WeekButtonClick(Events evt)
        {
            GameObject btn = (GameObject)evt.data.get("go");
            Debug.Log("btn.name:" + btn.name);
            string btnName = btn.GetComponentInChildren<UILabel>().text;

            int dayIndex = 0;
            // Chinese maps the button's object name, and English parses the last character of the
            // label text as the day, so a label ending in "3" gives 3. Other languages leave
            // dayIndex at 0.
            if (GlobalPlayerInfo.instance.Language == ScriptLanguage.Chinese)
            {
                dayIndex = returnDayIndex(btn.name);
            }
            else if (GlobalPlayerInfo.instance.Language == ScriptLanguage.English)
            {
                dayIndex = int.Parse(btnName[btnName.Length - 1].ToString());
            }

            // Converts the 1-based day number to the 0-based bag index.
            InitAllBagShowUI(dayIndex - 1);
        }

        /// <summary>
        /// Names that match no day button fall back to day 1.
        /// </summary>
        private int returnDayIndex(string btnName)
        {
            int returnIndex = 1;

            if (btnName == "Btn_OneDay")
            {
                returnIndex = 1;
            }
            else if (btnName == "Btn_TwoDay")
            {
                returnIndex = 2;
            }
            else if (btnName == "Btn_ThreeDay")
            {
                returnIndex = 3;
            }
            else if (btnName == "Btn_ThourDay")
            {
                returnIndex = 4;
            }
            else if (btnName == "Btn_FiveDay")
            {
                returnIndex = 5;
            }
            else if (btnName == "Btn_SixDay")
            {
                returnIndex = 6;
            }
            else if (btnName == "Btn_SevenDay")
            {
                returnIndex = 7;
            }

            return returnIndex;

        }


        /// <summary>
        ///  设置主公围绕旋转
        /// </summary>
        private void GoWorkRotateHero(bool isRotate)
        {
            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(isRotate);
            }
        }


        private void ReceiveDailyGain(Events evt)
        {
            // Only the first claim sets the flag, saves and sends the game point event; the claim
            // itself runs on every click.
            if(!PlayerStoreData.Instance.isFirstGetLoginGift){
                PlayerStoreData.Instance.isFirstGetLoginGift = true;
                PlayerStoreData.Instance.SaveData();
                
                CommonFunction.gamePointHandle(GamePointState.IS_FIRSHT_GETLOGINGIFT);
            }

            CilckGetGain();
        }

        /// <summary>
        /// Takes a 0-based day index into the static reward table and returns that day's gift list.
        /// </summary>
        private List<DailySignGiftItem> CreateGiftBag(int DayId)
        {

            List<DailySignGiftItem> AllGiftBag = new List<DailySignGiftItem>();

            DailyGainS dailyGain = StaticGameData.SignRewardS.DailyGainS[DayId];

            // Item ids and their amounts are space-separated lists paired by position. For
            // example, ids "12 30" with amounts "1 5" give item 12 ×1 and item 30 ×5, with sprites
            // "bg_12" and "bg_30". Every entry must parse as an int, and the amount list needs at
            // least as many entries as the id list.
            string[] giftsPicNames = dailyGain.GainItemId.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string[] giftCounts = dailyGain.ItemNum.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // 特意多增加gold 和 stone
            DailySignGiftItem GoldGift = new DailySignGiftItem();
            // Gold is always the first entry, even when its amount is 0.
            GoldGift.Id = 0;
            GoldGift.GiftPic = "bg_gold8"; 
            GoldGift.Count = dailyGain.GainGold;

            AllGiftBag.Add(GoldGift);

            DailySignGiftItem StoneGift = new DailySignGiftItem();
            StoneGift.Id = 1;
            StoneGift.GiftPic = "bg_stone2";
            StoneGift.Count = dailyGain.GainMoney;

            // Stone is only added for a nonzero amount, which shifts the listed items up one
            // display slot.
            if(StoneGift.Count != 0)
                AllGiftBag.Add(StoneGift);

            

            if ((giftsPicNames.Length != 0 && giftsPicNames.Length != 0))
            {
                for (int i = 0; i < giftsPicNames.Length; i++)
                {
                    DailySignGiftItem cell = new DailySignGiftItem();
                    cell.Id = int.Parse(giftsPicNames[i]);
                    cell.GiftPic = "bg_" + giftsPicNames[i];
                    cell.Count = int.Parse(giftCounts[i]);

                    AllGiftBag.Add(cell);
                }
            }

            return AllGiftBag;
        }

        /// <summary>
        /// Returns true when no claim time is stored. Otherwise it returns true only when the day
        /// of year differs from the stored claim and the internet hour is 4 or later.
        /// </summary>
        public  bool CheckRwardTime()
        {
            try
            {
                if (string.IsNullOrEmpty(PlayerStoreData.Instance.lastSignTime))
                    return true;

                DateTime lastSignDate = DateTime.Parse(PlayerStoreData.Instance.lastSignTime);
                DateTime interTime = NetTime.NTPTimeClient.GetInternetTime();

                // Last claim on day 60 with the current time on day 61 at 03:30 gives Hour − 3 =
                // 0, so false; at 04:00 the result is true. Only DayOfYear is compared, so the
                // year is ignored.
                if (Mathf.Abs(lastSignDate.DayOfYear - interTime.DayOfYear) >= 1 && (interTime.Hour- 3>0))
                {
                    return true;
                }
            }
            catch
            {
                // A parse failure or a failed internet time lookup ends here, and the method
                // returns false.
                Debug.Log("nohasTime");
            }


            return false;
        }
    }

}
