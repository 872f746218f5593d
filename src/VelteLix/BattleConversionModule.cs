/*
 * Builds a purchase panel that lists diamond packs and then gold packs from the CsConst tables,
 * and sends a clicked pack to the payment agent of the current pay channel. A click goes through a
 * daily spending cap and a platform block check. It then sets GameData.payFlag, stores the pack
 * index, and builds a charge code and a description string for the agent. The agent callbacks are
 * subscribed once in init for the current channel only and removed in OnDestroy. Every callback
 * ends the transaction and may unpause the battle; success callbacks also credit currency, and the
 * payFlag guard limits that to one credit per attempt.
 */
using UnityEngine;
using ProtoBuf;
using System.Collections.Generic;

namespace VelteLix
{
    /// <summary>
    /// Reached through the lazy static instance property; the fields below carry one purchase from
    /// the click to the agent's callback.
    /// </summary>
    public class BattleConversionModule : MonoModuleInterface
    {
        private Events _event;
        /// <summary>
        /// The window's view, cast from the base view in init; it holds the close button, the item
        /// grid and the scroll view.
        /// </summary>
        private BattleConversionMonoView _root;
        //金币和钻石的显示面板lab
        private UILabel GoldPanel;
        private UILabel DiamondPanel;
        private List<ConversionItemInfo> ALLConversionItem = new List<ConversionItemInfo>();

        /// <summary>
        /// Index of the pack in the last OnAttemptBuyDiamond call; the description builders and the
        /// MM success callback read it after that call returns.
        /// </summary>
        private int commodityIndex;
        /// <summary>
        /// Chooses the scroll start in InitConversionPanel: true scrolls to x = -1000, false to x =
        /// 0.
        /// </summary>
        private bool isMoney;
        /// <summary>
        /// Items created by the last InitConversionPanel call; the next call destroys them before
        /// building new ones.
        /// </summary>
        private List<GameObject> shopTaskItemListClon;

        /// <summary>
        /// Set on the first checkInitPayMethod call, so later calls subscribe nothing and each
        /// handler is attached at most once.
        /// </summary>
        private bool _initPayMethod;

        /// <summary>
        /// Set to true just before the channel dispatch in OnAttemptBuyDiamond and cleared by
        /// OnTransactionComplete.
        /// </summary>
        public bool isZhiFu;


        #region private var

        private static BattleConversionModule _instance = null;
        /// <summary>
        /// On first access, fetches the module from ModuleManager and runs init. Start also calls
        /// init, and _initPayMethod keeps that second run from adding the pay handlers again.
        /// </summary>
        public static BattleConversionModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("BattleConversionMonoView", true) as BattleConversionModule;
                    _instance.init();
                }
                return _instance;
            }
        }
        private void Start()
        {
            init();
        }
        /// <summary>
        /// Removes the pay handlers and clears the static reference, so the next instance access
        /// fetches and initializes the module again.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribing depends on the pay channel at destroy time, because
            // removePayInitMethod picks its branch from payChannel.
            removePayInitMethod();
            _instance = null;
        }
        /// <summary>
        /// Returns false as soon as base.init fails, with no window and no handlers set up.
        /// Otherwise it builds the window, puts it one layer above the middle layer, subscribes the
        /// pay callbacks and binds the close button.
        /// </summary>
        protected override bool init()
        {
            if (!base.init()) return false;

            initWindow("BattleConversionMonoView");
            _root = (BattleConversionMonoView)view;
            _root.layer = MonoUIInterface.MiddleLayer + 1;

            checkInitPayMethod();

            //back按钮绑定事件
            _root.addEvent(_root.Btn_CloseSelf, Events.MOUSE_CLICK, closeClick);
            

            return true;
        }

        #endregion

        /// <summary>
        /// 检查初始化支付回调，防止初始化支付回调的时候平台并没有初始化
        /// </summary>
        public void checkInitPayMethod()
        {
            if (_initPayMethod) 
                return;
            // The flag is set before the channel is checked, so a channel with no branch below is
            // also marked as done.
            _initPayMethod = true;
            Debug.Log("MoneyPurchasePanel checkInitPayMethod payChannel:" + GlobalPlayerInfo.instance.payChannel);
            // Only the branch for the current channel subscribes. IAppPay, StoreKit and None have
            // no branch here, so they get no callbacks.
            if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.NbPay)
            {
                NbSdkPayAgent.OnNbPaySuccess += NbSdkPayAgent_OnNbPaySuccess;
                NbSdkPayAgent.OnNbPayFaild += NbSdkPayAgent_OnNbPayFaild;
                NbSdkPayAgent.OnNbPayCancel += NbSdkPayAgent_OnNbPayCancel;
                
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.XiaoMiPay)
            {
                XiaoMiPayAgent.OnXMPaySuccess += XiaoMiPayAgent_OnXMPaySuccess;
                XiaoMiPayAgent.OnXMPayFaild += XiaoMiPayAgent_OnXMPayFaild;
                XiaoMiPayAgent.OnXMPayCancel += XiaoMiPayAgent_OnXMPayCancel;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.UnicomPay)
            {
                UnicomPayAgent.OnUnicomCancel += UnicomPayAgent_OnUnicomCancel;
                UnicomPayAgent.OnUnicomFaild += UnicomPayAgent_OnUnicomFaild;
                UnicomPayAgent.OnUnicomSuccess += UnicomPayAgent_OnUnicomSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.Unicom3Pay)
            {
                Unicom3PayAgent.OnUnicomCancel += Unicom3PayAgent_OnUnicomCancel;
                Unicom3PayAgent.OnUnicomFaild += Unicom3PayAgent_OnUnicomFaild;
                Unicom3PayAgent.OnUnicomSuccess += Unicom3PayAgent_OnUnicomSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.EgamePay)
            {
                Debug.Log("Init EgamePayAgent method!");
                EgamePayAgent.OnEgameCancel += EgamePayAgent_OnEgameCancel;
                EgamePayAgent.OnEgameFaild += EgamePayAgent_OnEgameFaild;
                EgamePayAgent.OnEgameSuccess += EgamePayAgent_OnEgameSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.Egame3Pay)
            {
                Debug.Log("Init Egame3PayAgent method!");
                Egame3PayAgent.OnEgameCancel += Egame3PayAgent_OnEgameCancel;
                Egame3PayAgent.OnEgameFaild += Egame3PayAgent_OnEgameFaild;
                Egame3PayAgent.OnEgameSuccess += Egame3PayAgent_OnEgameSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.MobileMMPay)
            {
                MobileMMPayAgent.OnMobileMMCancel += MobileMMPayAgent_OnMobileMMCancel;
                MobileMMPayAgent.OnMobileMMFaild += MobileMMPayAgent_OnMobileMMFaild;
                MobileMMPayAgent.OnMobileMMSuccess += MobileMMPayAgent_OnMobileMMSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.MobileJDPay)
            {
                MobileJDPayAgent.OnMobileJDCancel += MobileJDPayAgent_OnMobileJDCancel;
                MobileJDPayAgent.OnMobileJDFaild += MobileJDPayAgent_OnMobileJDFaild;
                MobileJDPayAgent.OnMobileJDSuccess += MobileJDPayAgent_OnMobileJDSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.AndriodAppPay)
            {
                MmSdkAgent.onMmFailure += MmSdkAgent_onMmFailure;
                MmSdkAgent.onMmSuccess  += MmSdkAgent_onMmSuccess;
                MmSdkAgent.onMmPayCancel += MmSdkAgent_onMmPayCancel;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.ThreehundredAndSixty)
            {
                ThreeSixZeroAgent.OnTSZPaySuccess += ThreeSixZeroAgent_OnTSZPaySuccess;
                ThreeSixZeroAgent.OnTSZPayFaild += ThreeSixZeroAgent_OnTSZPayFaild;
                ThreeSixZeroAgent.OnTSZPayCancel += ThreeSixZeroAgent_OnTSZPayCancel;
             }
        }

        /// <summary>
        /// 移除平台购买请求
        /// </summary>
        private void removePayInitMethod()
        {
            // Mirrors checkInitPayMethod branch for branch, removing the same three handlers for
            // the current channel.
            if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.NbPay)
            {
                NbSdkPayAgent.OnNbPaySuccess -= NbSdkPayAgent_OnNbPaySuccess;
                NbSdkPayAgent.OnNbPayFaild -= NbSdkPayAgent_OnNbPayFaild;
                NbSdkPayAgent.OnNbPayCancel -= NbSdkPayAgent_OnNbPayCancel;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.XiaoMiPay)
            {
                XiaoMiPayAgent.OnXMPaySuccess -= XiaoMiPayAgent_OnXMPaySuccess;
                XiaoMiPayAgent.OnXMPayFaild -= XiaoMiPayAgent_OnXMPayFaild;
                XiaoMiPayAgent.OnXMPayCancel -= XiaoMiPayAgent_OnXMPayCancel;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.UnicomPay)
            {
                UnicomPayAgent.OnUnicomCancel -= UnicomPayAgent_OnUnicomCancel;
                UnicomPayAgent.OnUnicomFaild -= UnicomPayAgent_OnUnicomFaild;
                UnicomPayAgent.OnUnicomSuccess -= UnicomPayAgent_OnUnicomSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.Unicom3Pay)
            {
                Unicom3PayAgent.OnUnicomCancel -= Unicom3PayAgent_OnUnicomCancel;
                Unicom3PayAgent.OnUnicomFaild -= Unicom3PayAgent_OnUnicomFaild;
                Unicom3PayAgent.OnUnicomSuccess -= Unicom3PayAgent_OnUnicomSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.EgamePay)
            {
                EgamePayAgent.OnEgameCancel -= EgamePayAgent_OnEgameCancel;
                EgamePayAgent.OnEgameFaild -= EgamePayAgent_OnEgameFaild;
                EgamePayAgent.OnEgameSuccess -= EgamePayAgent_OnEgameSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.Egame3Pay)
            {
                Egame3PayAgent.OnEgameCancel -= Egame3PayAgent_OnEgameCancel;
                Egame3PayAgent.OnEgameFaild -= Egame3PayAgent_OnEgameFaild;
                Egame3PayAgent.OnEgameSuccess -= Egame3PayAgent_OnEgameSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.MobileMMPay)
            {
                MobileMMPayAgent.OnMobileMMCancel -= MobileMMPayAgent_OnMobileMMCancel;
                MobileMMPayAgent.OnMobileMMFaild -= MobileMMPayAgent_OnMobileMMFaild;
                MobileMMPayAgent.OnMobileMMSuccess -= MobileMMPayAgent_OnMobileMMSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.MobileJDPay)
            {
                MobileJDPayAgent.OnMobileJDCancel -= MobileJDPayAgent_OnMobileJDCancel;
                MobileJDPayAgent.OnMobileJDFaild -= MobileJDPayAgent_OnMobileJDFaild;
                MobileJDPayAgent.OnMobileJDSuccess -= MobileJDPayAgent_OnMobileJDSuccess;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.AndriodAppPay)
            {
                MmSdkAgent.onMmFailure -= MmSdkAgent_onMmFailure;
                MmSdkAgent.onMmSuccess -= MmSdkAgent_onMmSuccess;
                MmSdkAgent.onMmPayCancel -= MmSdkAgent_onMmPayCancel;
            }
            else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.ThreehundredAndSixty)
            {
                ThreeSixZeroAgent.OnTSZPaySuccess -= ThreeSixZeroAgent_OnTSZPaySuccess;
                ThreeSixZeroAgent.OnTSZPayFaild -= ThreeSixZeroAgent_OnTSZPayFaild;
                ThreeSixZeroAgent.OnTSZPayCancel -= ThreeSixZeroAgent_OnTSZPayCancel;
            }
        }

        #region click event
        //back按钮点击事件的回调
        private void closeClick(Events evt)
        {
            // Hides the panel, then turns rotation back on in the global event handler when one is
            // present.
            Debug.Log("closeClick");
            hide();

            if (GameData.eventHandleFunction != null)
            {
                GameData.eventHandleFunction.SetActiveRotate(true);
            }
        }

        #endregion
        
        /// <summary>
        /// Records which scroll start to use, then shows the panel; show rebuilds the item grid.
        /// </summary>
        public void OnNofityConversion(bool ismoney)
        {
            isMoney = ismoney;
            show();
        }

        /// <summary>
        /// Calls base.show first, then finds the two labels by name and rebuilds the grid.
        /// GameObject.Find returns only active objects, so both names must be active when this runs
        /// or GetComponent throws on null.
        /// </summary>
        public override void show()
        {

            Debug.Log("Show BattleConversionMonoView");
            base.show();
            GoldPanel = GameObject.Find("goldNum").GetComponent<UILabel>();
            DiamondPanel = GameObject.Find("diamondNum").GetComponent<UILabel>();

            InitConversionPanel();
        }

         //初始化主币商店购买界面
         public void InitConversionPanel()
        {
   
            //购买商店的总的商品数量
            int allCount = CsConst.CommodityDiamondNum.Length + CsConst.CommodityGoldNum.Length;
            // The index counters start at -1 and are raised before use, so the first pack of each
            // kind gets index 0.
            int allDiamondCount = CsConst.CommodityDiamondNum.Length;
            int CommodityGlobalIndex = -1;
            int allDiamondIndex = -1;
            int allGoldIndex = -1;

            // Without this, each show would add a second set of items on top of the old grid.
            if (shopTaskItemListClon != null)
            {
                foreach (var item in shopTaskItemListClon)
                {
                    Destroy(item);
                }         
            }
            shopTaskItemListClon = new List<UnityEngine.GameObject>();

            // With three diamond and three gold entries, i = 0..2 gives diamond indexes 0..2 and i
            // = 3..5 gives gold indexes 0..2. CommodityGlobalIndex always equals i.
            for (int i = 0; i < allCount; i++)
            {
                CommodityGlobalIndex += 1;

                // Items come from GamePool by prefab name and are placed under the grid on the
                // view.
                GameObject shopItemObj = GamePool.instance.createGameObject("ConversionItem", true);

                shopItemObj.transform.parent = _root.UIGridMoney.transform;
                // Items are spaced 200 units apart starting at -250: i = 0 gives -250, i = 1 gives
                // -50 and i = 2 gives 150.
                shopItemObj.transform.localPosition = new Vector3(200 * i-250, -10, -50);
                shopItemObj.transform.localScale = new Vector3(1f, 1f, 1);

                BattleConversionItem shopItem = shopItemObj.GetComponent<BattleConversionItem>();

                //创建箱子信息
                ConversionItemInfo m_info = new ConversionItemInfo();

                // Diamond packs fill the first positions, and gold packs continue after the last
                // diamond.
                if (i < allDiamondCount)
                {
                    allDiamondIndex += 1;
                    m_info = CreateConversionItemInfo(CommodityGlobalIndex, allDiamondIndex, i, ConversionItemType.BUY_DIAMOND);
                }
                else
                {
                    allGoldIndex += 1;
                    m_info = CreateConversionItemInfo(CommodityGlobalIndex, allGoldIndex, i, ConversionItemType.BUY_GOLD);
                }

                ALLConversionItem.Add(m_info);
                // For diamonds the index is used as given; for gold it selects a gold icon.
                shopItem.Tu_Item.spriteName = m_info.MainTokenIcon;                
                //箱子的介绍条
                shopItem.Lab_up.text = string.Format("{0:N0}", m_info.givingMoney);

                // N0 formatting uses group separators and no decimals, so 3000 shows as X3,000 in
                // an English culture.
                shopItem.Lab_down.text = "X" + string.Format("{0:N0}", m_info.gainedMoney);
                //购买钻石需要的人民币数量
                shopItem.Lab_Taskbook.text = m_info.PayTokenCount + "元";

                // buyClick reads this data back from the item to learn the pack type and index.
                shopItem.data = m_info;
                //绑定购买事件
                _root.addGoEvent(shopItem.buyMoney.gameObject, Events.MOUSE_CLICK, buyClick);

                if (shopTaskItemListClon != null)
                    shopTaskItemListClon.Add(shopItemObj);

            }

            var dragPanel = _root.PayPanelScrollView.gameObject;
            var scrollView = _root.PayPanelScrollView.GetComponent<UIScrollView>();

            Vector3 SpringPanelPos = Vector3.zero;

            // ResetScrollView receives the chosen start offset.
            if (isMoney)
            {
                SpringPanelPos.x = -1000;
            }
            else
            {
                SpringPanelPos.x = 0;
            }
            CommonFunction.ResetScrollView(scrollView, SpringPanelPos);


        }

        /// <summary>
        /// 创建购买位置上的商品
        /// </summary>
        /// <param name="ItemId">物品的ID。对应到物品的SN</param>
        /// <param name="DiamondIndex">物品的数组位置。</param>
        private ConversionItemInfo CreateConversionItemInfo(int ItemId, int DiamondIndex, int i, ConversionItemType itemType)
        {

            ConversionItemInfo m_Info = new ConversionItemInfo();

            m_Info.ItemId = ItemId;

            m_Info.ArrayId = DiamondIndex;

            m_Info.ItemType = itemType;

            switch (GlobalPlayerInfo.instance.Language)
            {
                case ScriptLanguage.Chinese:
                    m_Info.PayTokenCount = CsConst.CommodityMoneyCh[DiamondIndex].ToString();
                    break;
                case ScriptLanguage.English:
                    m_Info.PayTokenCount = CsConst.CommodityMoneyEn[DiamondIndex].ToString();
                    break;
            }
            

            if (itemType == ConversionItemType.BUY_DIAMOND)
            {
                m_Info.SellTokenIcon = "bg_diamond";

                // Icon names are 1-based, so index 0 gives "bg_stone1".
                m_Info.MainTokenIcon = "bg_stone" + (DiamondIndex + 1);

                // The pack total is split into two parts that add back to it. Example:
                // CommodityDiamondNum 60 and PayDiamondForGold 3 give gainedMoney 30 and
                // givingMoney 30.
                m_Info.givingMoney = CsConst.CommodityDiamondNum[DiamondIndex] - CsConst.PayDiamondForGold[DiamondIndex] * 10;

                m_Info.gainedMoney = CsConst.PayDiamondForGold[DiamondIndex] * 10;

                // Only diamond items are marked as selected, and only when their grid position
                // equals PlayerStoreData.LocateItem and LocateItem is not -1.
                if (i == PlayerStoreData.Instance.LocateItem && PlayerStoreData.Instance.LocateItem != -1)
                {
                    m_Info.SelectState = true;
                }
                else
                {
                    m_Info.SelectState = false;
                }

            }
            else if (itemType == ConversionItemType.BUY_GOLD)
            {
                m_Info.SellTokenIcon = "bg_gold";

                m_Info.MainTokenIcon = "bg_gold" + (DiamondIndex + 1);

                // The same split is done with a factor of 1000. Example: CommodityGoldNum 50000
                // and PayDiamondForGold 3 give gainedMoney 3000 and givingMoney 47000.
                m_Info.givingMoney = CsConst.CommodityGoldNum[DiamondIndex] - CsConst.PayDiamondForGold[DiamondIndex] * 1000;

                m_Info.gainedMoney = CsConst.PayDiamondForGold[DiamondIndex] * 1000;
            }


            return m_Info;

        }

        #region buy money
        /// <summary>
        /// The clicked object is the buy button, so the item component is looked up on its parent.
        /// If either lookup returns null, the click is logged and ignored.
        /// </summary>
        private void buyClick(Events evt)
        {
            GameObject BtnGO = (GameObject)evt.data.get("go");

            if (BtnGO == null)
            {
                Debug.Log("buy click go is null");
                return;
            }
            BattleConversionItem shopItem = BtnGO.transform.parent.GetComponent<BattleConversionItem>();
            if (shopItem == null)
            {
                Debug.Log("buy click shopItem is null, " + BtnGO.transform.parent.name);
                return;
            }
            Debug.Log("buyClick:" + shopItem.data.ArrayId);
            buyMoney(shopItem.data, shopItem);
        }

        /// <summary>
        /// Turns the item's type into the diamond flag and passes on its per-kind index.
        /// </summary>
        public void buyMoney(ConversionItemInfo mainConver, BattleConversionItem converItem)
        {
            switch (mainConver.ItemType)
            {
                case ConversionItemType.BUY_DIAMOND:
                    OnAttemptBuyDiamond(mainConver.ArrayId, true);
                    break;
                case ConversionItemType.BUY_GOLD:
                    OnAttemptBuyDiamond(mainConver.ArrayId, false);
                    break;
            }
           
        }

        #endregion

        /// <summary>
        /// The order matters. The cap check and the platform check can stop the purchase before any
        /// state changes. Only then is payFlag armed, the index stored and the code and description
        /// built for the channel agent.
        /// </summary>
        public void OnAttemptBuyDiamond(int commodityIndex, bool buyDiam)
        {
            
            // The cap check always uses the Chinese price table, whatever the display language.
            if (!checkChargeFlag(CsConst.CommodityMoneyCh[commodityIndex]))
            {
                return;
            }

            if (isMZandUnicom())
            {
                Debug.Log("平台是拇指玩~");
                return;
            }
            else
            {
                Debug.Log("平台不是拇指玩~");
            }

            // DepositDiamond credits only while this flag is true and clears it. Setting it here
            // allows exactly one credit for this attempt.
            GameData.payFlag = true;

            this.commodityIndex = commodityIndex;
            Debug.Log("支付信息:" + commodityIndex + "@" + buyDiam);
            string itemCode = getPayID(commodityIndex, buyDiam);
            string payDesc = getPaydesc(commodityIndex, buyDiam);
            isZhiFu = true;
            switch (GlobalPlayerInfo.instance.payChannel)
            {
                // IAppPay, StoreKit and None call no agent from here.
                case IAPPlugin.IAppPay:
                    break;
                case IAPPlugin.StoreKit:
                    this.commodityIndex = commodityIndex;
                    break;
                case IAPPlugin.None:
                    break;
                case IAPPlugin.AndriodAppPay:
                    MmPayForDFI(itemCode, payDesc);
                    break;
                case IAPPlugin.NbPay:
                    NbMobileMmPay(itemCode, payDesc);
                    break;
                case IAPPlugin.UnicomPay:
                    UnicomPayForDfi(itemCode, payDesc);
                    break;
                case IAPPlugin.Unicom3Pay:
                    Unicom3PayForDfi(itemCode, payDesc);
                    break;
                case IAPPlugin.EgamePay:
                    EgamePayForDfi(itemCode, payDesc);
                    break;
                case IAPPlugin.Egame3Pay:
                    Egame3PayForDfi(itemCode, payDesc);
                    break;
                case IAPPlugin.MobileMMPay:
                    MobileMMPayForDfi(itemCode, payDesc);
                    break;
                case IAPPlugin.MobileJDPay:
                    MobileJDPayForDfi(itemCode, payDesc);
                    break;
                case IAPPlugin.XiaoMiPay:
                    XiaoMiPayForDFI(itemCode, payDesc);
                    break;
                case IAPPlugin.ThreehundredAndSixty:
                    ThreeSixZeroPayForDfi(itemCode, payDesc);
                    break;

            }
        }

        //获取itemCode
        private string getPayID(int commodityIndex, bool buyDiam)
        {
            Debug.Log("commodityIndex：" + commodityIndex + "         buyDiam:" + buyDiam.ToString());
            string itemCode = commodityIndex.ToString();
            string temp = string.Empty;

            if (buyDiam)
            {
                itemCode = "1" + itemCode;
            }
            else
            {
                itemCode = "0" + itemCode;
            }
            temp = StaticGameData.GetChargeID(GlobalPlayerInfo.instance.payChannel.ToString(), itemCode);
            Debug.Log("支付id：" + temp);
            return temp;
        }

        /// <summary>
        /// Builds a '#'-separated string of four fields. The first field has a unit word added, the
        /// third is the fixed currency tag, and the last is the pack amount.
        /// </summary>
        private string getPaydesc(int commodityIndex, bool buyDiam)
        {
            string payDesc = string.Empty;
            if (buyDiam)
            {
                payDesc = CsConst.PayDiamondForGold[commodityIndex] + "钻石#" + CsConst.PayDiamondForGold[commodityIndex] + "#CNY#" + CsConst.CommodityDiamondNum[commodityIndex];
            }
            else
            {
                payDesc = CsConst.CommodityMoneyCh[commodityIndex] + "金币#" + CsConst.CommodityMoneyCh[commodityIndex] + "#CNY#" + CsConst.CommodityGoldNum[commodityIndex];
            }

            return payDesc;
        }

        /// <summary>
        /// Checks the cap before a purchase. It runs when the stored daily total is already over
        /// GameData.dailyChargeSX, or would go over it after adding money. Example: cap 500, total
        /// 480, price 30 gives 510. If CheckCommonDate accepts the last charge time, the purchase
        /// is refused with a message. Otherwise the total is reset to 0 and the purchase is
        /// allowed.
        /// </summary>
        private bool checkChargeFlag(int money)
        {
            Debug.Log("PlayerStoreData.Instance.dailyChargeMoney1:" + PlayerStoreData.Instance.dailyChargeMoney + "  money:" + money);
            if (PlayerStoreData.Instance.dailyChargeMoney > GameData.dailyChargeSX || PlayerStoreData.Instance.dailyChargeMoney + money > GameData.dailyChargeSX)
            {
                if (CommonFunction.CheckCommonDate(PlayerStoreData.Instance.dailyChargeLastTime))
                {
                    PlayerStoreData.Instance.dailyChargeMoney += money;
                    CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("chargeSXDesc"), true, false, true);
                    return false;
                }
                else
                {
                    PlayerStoreData.Instance.dailyChargeMoney = 0;
                }
            }
            Debug.Log("PlayerStoreData.Instance.dailyChargeMoney5:" + PlayerStoreData.Instance.dailyChargeMoney + "  money:" + money);
            return true;
        }

        /// <summary>
        /// Returns true and shows a lock message when GameData.PTDesc matches a PTName script entry
        /// together with a GameData.simiYYS value. The first entry matches only with 2, the second
        /// only with 3, and the third with either.
        /// </summary>
        private bool isMZandUnicom()
        {
            Debug.Log(GameData.PTDesc);
            if (GameData.PTDesc == StaticGameScripts.GetSceneScript("PTName").GetScript("MuZhiWan") && GameData.simiYYS == 2)                                                                                                                                                                                                                     
            {
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("UnicomPayLock"), true, false, true);
                return true;
            }


            if (GameData.PTDesc == StaticGameScripts.GetSceneScript("PTName").GetScript("MeiZu") && GameData.simiYYS == 3)
            {
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("EgamePayLock"), true, false, true);
                return true;
            }

            if (GameData.PTDesc == StaticGameScripts.GetSceneScript("PTName").GetScript("LiQu"))
            {
                if (GameData.simiYYS == 2 || GameData.simiYYS == 3)
                {
                    CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("LiQuPayLock"), true, false, true);
                    return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Writes into the itemDesc field rather than returning a value. The script key is the
        /// position of the item in the channel's charge list, turned into a string.
        /// </summary>
        void getDesc(string item)
        {
          int scriptIndex=  StaticGameData.GetChargeListIndex(GlobalPlayerInfo.instance.payChannel.ToString(), item);

          itemDesc = "立即购买" + StaticGameScripts.GetSceneScript("ShopDesc").GetScript(scriptIndex.ToString());
          Debug.Log("getDesc:" + itemDesc);
        }

        /// <summary>
        /// Shared by getDesc and the two Egame paths. The other builders declare a local with the
        /// same name and do not change this field.
        /// </summary>
        private string itemDesc = string.Empty;

        //91sdk支付
        private void NbMobileMmPay(string itemCode, string payDesc)
        {

            // Reads the commodityIndex field, which OnAttemptBuyDiamond sets just before
            // dispatching here.
            string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("YouWillPay") + CsConst.CommodityMoneyCh[commodityIndex] + StaticGameScripts.GetSceneScript("Shop").GetScript("ToBuyDFI") + CsConst.CommodityDiamondNum[commodityIndex] + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");

            itemDesc = itemDesc + "@" + payDesc;
            // Each GameObject.Find call searches by name again, so the agent object must be active
            // in the scene.
            GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().IsBuyToken = true;
            GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().PayMoneyBy91Sdk(itemCode, itemDesc);

        }
        //mmsdk支付
        private void MmPayForDFI(string itemCode, string payDesc)
        {

            // Uses the same sentence as the path above, from the same commodityIndex field, joined
            // to payDesc with '@'.
            string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("YouWillPay") + CsConst.CommodityMoneyCh[commodityIndex] + StaticGameScripts.GetSceneScript("Shop").GetScript("ToBuyDFI") + CsConst.CommodityDiamondNum[commodityIndex] + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");

            itemDesc = itemDesc + "@" + payDesc;
            GameObject.Find("IMmAppPayAgent").GetComponent<MmSdkAgent>().PayMoneyByMMSdk(itemCode, itemDesc);

        }
        //联通支付商品
        private void UnicomPayForDfi(string itemCode, string payDesc)
        {
            // Uses a shorter sentence: the buy word, the diamond count for commodityIndex and the
            // unit word, then '@' and payDesc.
            string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + (CsConst.CommodityDiamondNum[commodityIndex]).ToString() + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
            itemDesc = itemDesc + "@" + payDesc;
            Debug.Log(itemDesc);
            GameObject.Find("UnicomPayAgent").GetComponent<UnicomPayAgent>().PayMoneyByUnicomSdk(itemCode, itemDesc);
        }
        //联通3.0支付商品
        private void Unicom3PayForDfi(string itemCode, string payDesc)
        {
            string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + (CsConst.CommodityDiamondNum[commodityIndex]).ToString() + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
            itemDesc = itemDesc + "@" + payDesc;

            GameObject.Find("Unicom3PayAgent").GetComponent<Unicom3PayAgent>().PayMoneyByUnicomSdk(itemCode, itemDesc);
        }
        //电信支付商品
        private void EgamePayForDfi(string itemCode, string payDesc)
        {

            // getDesc must run first, because it fills the itemDesc field that the next line adds
            // to.
            getDesc(itemCode);
            itemDesc = itemDesc + "@" + payDesc;

            GameObject.Find("EgamePayAgent").GetComponent<EgamePayAgent>().PayMoneyByEgameSdk(itemCode, itemDesc);
        }
        //电信支付商品
        private void Egame3PayForDfi(string itemCode, string payDesc)
        {
            // As in EgamePayForDfi, getDesc has to fill the field before payDesc is added.
            getDesc(itemCode);
            itemDesc = itemDesc + "@" + payDesc;
            GameObject.Find("Egame3PayAgent").GetComponent<Egame3PayAgent>().PayMoneyByEgameSdk(itemCode, itemDesc);
        }
        //移动彩云支付商品
        private void MobileMMPayForDfi(string itemCode, string payDesc)
        {
            string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + (CsConst.CommodityDiamondNum[commodityIndex]).ToString() + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
            itemDesc = itemDesc + "@" + payDesc;
            GameObject.Find("MobileMMPayAgent").GetComponent<MobileMMPayAgent>().PayMoneyByEgameSdk(itemCode, itemDesc);

        }
        //京东wap支付商品
        private void MobileJDPayForDfi(string itemCode, string payDesc)
        {
            string itemDesc = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy") + (CsConst.CommodityDiamondNum[commodityIndex]).ToString() + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
            itemDesc = itemDesc + "@" + payDesc;
            GameObject.Find("MobileJDPayAgent").GetComponent<MobileJDPayAgent>().PayMoneyByEgameSdk(itemCode, itemDesc);

        }
        //小米支付
        private void XiaoMiPayForDFI(string itemCode, string payDesc)
        {

            // Only the charge code is passed on; payDesc is not used on this channel.
            GameObject.Find("XiaoMiSDK").GetComponent<XiaoMiPayAgent>().PayMoneyByXiaoMiSDK(itemCode);
      
        }


       
        //360支付
        private void ThreeSixZeroPayForDfi(string itemCode, string payDesc)
        {


            // As with the previous channel, only the item code reaches the agent.
            GameObject.Find("IThreeSixZeroAgent").GetComponent<ThreeSixZeroAgent>().ThreeSixZeroPay(itemCode);
        }



        /// <summary>
        /// On success, the transaction is ended first and then the code in GameData.currentCode is
        /// credited. That is the value at callback time, not the itemCode built in
        /// OnAttemptBuyDiamond.
        /// </summary>
        private void UnicomPayAgent_OnUnicomSuccess()
        {
            OnTransactionComplete();
            DepositDiamond(GameData.currentCode);
        }
        /// <summary>
        /// Failure and cancel only end the transaction. payFlag stays true until the next attempt
        /// sets it again.
        /// </summary>
        private void UnicomPayAgent_OnUnicomFaild()
        {
            OnTransactionComplete();
        }
        private void UnicomPayAgent_OnUnicomCancel()
        {
            OnTransactionComplete();
        }
        private void Unicom3PayAgent_OnUnicomSuccess()
        {
            OnTransactionComplete();
            DepositDiamond(GameData.currentCode);
        }
        private void Unicom3PayAgent_OnUnicomFaild()
        {
            OnTransactionComplete();
        }
        private void Unicom3PayAgent_OnUnicomCancel()
        {
            OnTransactionComplete();
        }
        private void EgamePayAgent_OnEgameSuccess()
        {
            Debug.Log("电信一键升级支付成功~");
            OnTransactionComplete();
            DepositDiamond(GameData.currentCode);
        }
        private void EgamePayAgent_OnEgameFaild()
        {
            OnTransactionComplete();
        }
        private void EgamePayAgent_OnEgameCancel()
        {
            OnTransactionComplete();
        }

        private void Egame3PayAgent_OnEgameSuccess()
        {
            Debug.Log("Egame3PayAgent_OnEgameSuccess~");
            OnTransactionComplete();
            DepositDiamond(GameData.currentCode);
        }
        private void Egame3PayAgent_OnEgameFaild()
        {
            OnTransactionComplete();
        }
        private void Egame3PayAgent_OnEgameCancel()
        {
            OnTransactionComplete();
        }

        private void MobileMMPayAgent_OnMobileMMSuccess()
        {
            OnTransactionComplete();
            DepositDiamond(GameData.currentCode);
        }
        private void MobileMMPayAgent_OnMobileMMFaild()
        {
            OnTransactionComplete();
        }
        private void MobileMMPayAgent_OnMobileMMCancel()
        {
            OnTransactionComplete();
        }

        private void MobileJDPayAgent_OnMobileJDSuccess()
        {
            OnTransactionComplete();
            DepositDiamond(GameData.currentCode);
        }
        private void MobileJDPayAgent_OnMobileJDFaild()
        {
            OnTransactionComplete();
        }
        private void MobileJDPayAgent_OnMobileJDCancel()
        {
            OnTransactionComplete();
        }

        private void ThreeSixZeroAgent_OnTSZPayCancel()
        {
            OnTransactionComplete();
        }
        private void ThreeSixZeroAgent_OnTSZPayFaild()
        {
            OnTransactionComplete();
        }
        private void ThreeSixZeroAgent_OnTSZPaySuccess()
        {
            OnTransactionComplete();
            DepositDiamond(GameData.currentCode);
        }

        private void XiaoMiPayAgent_OnXMPayCancel()
        {
            OnTransactionComplete();
        }
        private void XiaoMiPayAgent_OnXMPayFaild()
        {
            OnTransactionComplete();
        }
        private void XiaoMiPayAgent_OnXMPaySuccess()
        {
            OnTransactionComplete();
            DepositDiamond(GameData.currentCode);
        }
                
        private void NbSdkPayAgent_OnNbPaySuccess()
        {
            OnTransactionComplete();
            DepositDiamond(GameData.currentCode);
            
        }
        private void NbSdkPayAgent_OnNbPayFaild()
        {
            OnTransactionComplete();
        }
        private void NbSdkPayAgent_OnNbPayCancel()
        {
            OnTransactionComplete();
        }

        private void MmSdkAgent_onMmFailure()
        {
            OnTransactionComplete();

        }
        /// <summary>
        /// Credits diamonds for the stored commodityIndex through GainDiamondByPay instead of
        /// DepositDiamond. The payFlag check and the daily total update in payHuobi are therefore
        /// not part of this path.
        /// </summary>
        private void MmSdkAgent_onMmSuccess()
        {
            OnTransactionComplete();
            GainDiamondByPay(commodityIndex);

        }
        private void MmSdkAgent_onMmPayCancel()
        {
            OnTransactionComplete();
        }

 
        //发放商品给玩家
        private void DepositDiamond(string itemCode)
        {
            // One credit per armed attempt. A second success callback for the same purchase finds
            // the flag cleared and returns.
            if (!GameData.payFlag)
            {
                Debug.Log("已经支付过商品给玩家了~");
                return;
            }

            GameData.payFlag = false;
            Debug.Log("itemCode:" +itemCode); 
            payHuobi(itemCode);

        }

        //金币
        private void payHuobi(string code)
        {
           // The level code is read as two one-digit fields: the first is the type, where 1 means
           // diamonds and anything else gold, and the second is the pack index. For example, "12"
           // credits CommodityDiamondNum[2]. A code shorter than two characters makes Substring
           // throw, and a non-digit makes int.Parse throw.
           string localCode = StaticGameData.GetChargeLevelData(GlobalPlayerInfo.instance.payChannel.ToString(), code);
           int tempInt = int.Parse(localCode.Substring(0, 1));
            int packID=int.Parse(localCode.Substring(1,1));
            Debug.Log("payChannel:" + GlobalPlayerInfo.instance.payChannel.ToString() + "        packID: " + packID);
            //钻石
            if (tempInt == 1)
            {
                GainDiamondAfterPaid(CsConst.CommodityDiamondNum[packID], tempInt);
            }
            else
            {
                GainDiamondAfterPaid(CsConst.CommodityGoldNum[packID], tempInt);
            }

            // Adds the Chinese price of the pack to the daily total and stamps the time from the
            // internet clock. checkChargeFlag reads both on the next purchase.
            PlayerStoreData.Instance.dailyChargeMoney += CsConst.CommodityMoneyCh[packID];
            PlayerStoreData.Instance.dailyChargeLastTime = NetTime.NTPTimeClient.GetInternetTime().ToString();
        }
  
        //增加玩家金币和钻石
        private void GainDiamondAfterPaid(int money,int buyDiamondFlag)
        {
            // Flag 1 adds to Diamond and sets CumulaRecharge to this amount; any other flag adds
            // to Gold. After that it handles the first-charge gift, saves, and refreshes the shop
            // and level headers when they exist.
            int diamon = money;
            if (buyDiamondFlag == 1)
            {
                //玩家获得钻石、可以购买物品
                PlayerStoreData.Instance.Diamond += diamon;
                PlayerStoreData.Instance.CumulaRecharge = diamon;
            }
            else
            {
                PlayerStoreData.Instance.Gold += diamon;
            }
            Debug.Log("commodityIndex="+commodityIndex);
            // The first-charge gift is granted only when ShouChongGiftType is still 0 and the
            // purchase came from the normal shop. Setting the type to 1 stops it from being
            // granted again.
            if (PlayerStoreData.Instance.ShouChongGiftType == 0)
            {
                Debug.Log("领取48充值礼包");
                if (GameData.buyTypeGlobal == BuyType.NORMAL_SHOP)
                {
                    PlayerStoreData.Instance.ShouChongGiftType = 1;
                    CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("GetShouChong"), true, false, true);
                }
                
            }
            //记录现在的金币和钻石数量到文件中去
            PlayerStoreData.Instance.SaveData();
            Debug.Log("当前金币和钻石数量:" + PlayerStoreData.Instance.Gold + "@" + PlayerStoreData.Instance.Diamond);
            //本地存储购买状态。
            if (GameData.buyTypeGlobal != BuyType.NORMAL_SHOP)
            {
                // Only purchases from outside the normal shop call afterBuyMoney.
                CommonFunction.afterBuyMoney();
            }

            if (GameData.shopNgui != null)
            {
                GameData.shopNgui.refleshShopTop();
            }

            if (GameData.levelPanelManager != null)
            {
                GameData.levelPanelManager.refleshLevelTop();
            }
        }

        //mm sdk钻石发放
        private void GainDiamondByPay(int commodityInde)
        {
            // Always credits from the diamond table at the given index.
            GainDiamondAfterPaidInToken(CsConst.CommodityDiamondNum[commodityInde], commodityInde);
        }

        /// <summary>
        /// Adds diamonds and sets CumulaRecharge. Gift 1 is granted for pack index 1 when the
        /// amount is larger than pack 0's and AddUpGetPrizeStates[1] is false. Gift 0 is granted
        /// when both PrizeHaveOrNo[0] and AddUpGetPrizeStates[0] are false.
        /// </summary>
        private void GainDiamondAfterPaidInToken(int dfi, int commodity)
        {
            //玩家获得钻石、可以购买物品         
            PlayerStoreData.Instance.Diamond += dfi;
            PlayerStoreData.Instance.CumulaRecharge = dfi;

            if (dfi > CsConst.CommodityDiamondNum[0] && !PlayerStoreData.Instance.AddUpGetPrizeStates[commodity] && commodity == 1)
            {
                
              CommonFunction.getChongZhiGift(1);
            }
            if (!PlayerStoreData.Instance.PrizeHaveOrNo[0] && !PlayerStoreData.Instance.AddUpGetPrizeStates[0])
            {
                CommonFunction.getChongZhiGift(0);
            }

        }
        #region Wait For Processing
        /// <summary>
        /// Runs for every callback, whatever the outcome. It clears isZhiFu through the static
        /// instance and unpauses the battle only when a scene manager exists and the weapon
        /// module's view is not showing.
        /// </summary>
        void OnTransactionComplete()
        {
            instance.isZhiFu = false;
            if (this.SceneManager != null && !WeaponTSModule.instance.isShowView)
            {
                this.SceneManager.PauseGame(false, 0f);
            }
        }

        /// <summary>
        /// Switches the slide panel on or off. On StoreKit it also shows a waiting mask while
        /// inactive and disables the mask when active again.
        /// </summary>
        void SetActiveOnTransaction(bool active)
        {
            SetActive(active);

            if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.StoreKit)
            {
                Debug.Log(active);
                if (!active)
                {
                    GetComponent<UISceneLoadingMask>().Show(StaticGameScripts.GetSceneScript("MainMenu").GetScript("WaitOne"));
                }
                else
                {
                    GetComponent<UISceneLoadingMask>().enabled = false;
                }
            }
        }
        #endregion
        /// <summary>
        /// 激活商店界面，规定购买成功后不能继续滑动界面
        /// </summary>
        /// <param name="active"></param>
        public void SetActive(bool active)
        {
            purchasePanel.Active = active;
        }
        /// <summary>
        /// SetActive writes to this panel, so it must be set before SetActive is called.
        /// </summary>
        private HorizontalTouchSlidePanel purchasePanel;

        #region Battle Pause Method


        private BattleSceneManager sceneManager;
        /// <summary>
        /// Looks up the battle scene manager from SceneTalkManager and caches it; it looks it up
        /// again whenever the cached reference tests false.
        /// </summary>
        private BattleSceneManager SceneManager
        {
            get
            {
                if (!sceneManager)
                {
                    sceneManager = SceneTalkManager.instance.battleSceneManager;
                }
                return sceneManager;
            }
        }

        /// <summary>
        /// A time scale of 0 stops every update that is scaled by Time.
        /// </summary>
        void viewShowComplete(Events evt)
        {
            Time.timeScale = 0;
        }

        public override void hide()
        {
            base.hide();
        }

        #endregion


    }
}
