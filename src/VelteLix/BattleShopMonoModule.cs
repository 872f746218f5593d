/*
 * Runs the in-battle item shop popup. show() builds one pooled BattleShopItem row for each entry
 * of StaticGameData.ItemList except the heal item, and PackageDataToItem fills each row and wires
 * its buy, equip and unload buttons. Once the open animation completes, time is frozen; clicking
 * the background resumes the game and hides the panel. Buying spends gold or diamonds according to
 * the item's BuyType. Equipping writes the item id into one of the first three entries of
 * PlayerStoreData.itemPackage, and unloading zeroes it. Both equipping and unloading redraw every
 * row and notify the player's SpecialSkillGUI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.brimeFen.Events;

namespace VelteLix
{
    public class BattleShopMonoModule : MonoModuleInterface
    {
        private Events _event;
        private BattleShopMonoView _root;
        private MapTaskData maptaskData;
        private List<TaskData> playertaskData;
        private List<MissionData> missionData;
        private BattleShopItem shoptask;
        /// <summary>
        /// Rows created by the latest show(). Index i always corresponds to charcaterItems[i], and
        /// EquipItem and UnloadItem rely on that alignment when they redraw.
        /// </summary>
        private List<GameObject> shopTaskItemListClon;
        private PlayerController characterController;
        private BattleSceneManager sceneManager;
        /// <summary>
        /// Filled only on the first show, while it is still empty, and reused on every later show.
        /// </summary>
        private List<ItemData> charcaterItems = new List<ItemData>();

        public BattleShopMonoModule()
        {
        }

        private static BattleShopMonoModule _instance = null;
        public static BattleShopMonoModule instance
        {
            get
            {
                // Casting to UnityEngine.Object uses Unity's equality, so a destroyed instance
                // also counts as null. The module is then fetched from ModuleManager again and
                // initialised.
                if ((UnityEngine.Object)_instance == (UnityEngine.Object)null)
                {
                    _instance = (BattleShopMonoModule)ModuleManager.getModule("BattleShopMonoView");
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
            // Clearing the static reference makes the next access to instance fetch a fresh
            // module.
            _instance = null;
        }

        protected override bool init()
        {
            if (!base.init())
            {
                return false;
            }

            initWindow("BattleShopMonoView");
            _root = (BattleShopMonoView)view;
            // Placed one layer above the bottom layer.
            _root.layer = MonoUIViewInterface<EventHandlerInterface>.BottomLayer + 1;
            _root.addEvent(_root.BG, Events.MOUSE_CLICK, closeClick);
            return true;
        }

        private void closeClick(Events evt)
        {
            // Undoes the freeze set in viewShowComplete before the panel hides.
            SceneManager.PauseGame(false, 0);
            hide();
        }

        public override void show()
        {
            Debug.Log("Show BattleShopMonoView");
            // The listener is added before base.show() so the completion event is caught, and it
            // removes itself when it fires.
            addEventListener(Events.VIEW_SHOW_COMPLETE, viewShowComplete);
            base.show();
            
            GameObject character = CommonFunction.getMainPlayer(false);
            characterController = character.GetComponent<SinglePlayerController>();

            GlobalPlayerInfo gpInfo = GlobalPlayerInfo.instance;
            List<ItemData> items = StaticGameData.ItemList;
            
            if (charcaterItems.Count == 0) {
                for (int i = 0; i < items.Count; i++) {
                    if (items[i].ItemID != SpecialSkillsController.HealItemID)
                        charcaterItems.Add(items[i]);
                }
            }
            
            // Rows from the previous opening are destroyed first so that reopening does not stack
            // duplicate rows.
            if (shopTaskItemListClon != null) {
                foreach(var clon in shopTaskItemListClon) {
                    GameObject.Destroy(clon);
                }
            }
            shopTaskItemListClon = new List<GameObject>();
            for (int i = 0; i < charcaterItems.Count; i++) {
                GameObject item = GamePool.instance.createGameObject("BattleShopItem", true, null);
                GameObjectUtil.show(item);
                item.transform.parent = _root.UIGridShop.transform;
                // Rows are spaced 200 units apart starting at -500: row 0 at -500, row 1 at -300,
                // row 3 at 100.
                item.transform.localPosition = new Vector3(i * 200 - 500, 0, -10);
                item.transform.localRotation = new Quaternion(0, 0, 0, 0);
                item.transform.localScale = new Vector3(1, 1, 1);
                if (shopTaskItemListClon != null)
                    shopTaskItemListClon.Add(item);
                BattleShopItem shoptask = (BattleShopItem)item.GetComponent<BattleShopItem>();
                PackageDataToItem(charcaterItems[i] , shoptask );
            }
        }

        /// <summary>
        /// Fills a row's icon, name, price and owned count, and sets which of the equip (bt2) and
        /// unload (bt3) buttons show. An item that is not owned hides both buttons. An owned item
        /// that is not in itemPackage shows equip with its collider enabled. An owned item that is
        /// in itemPackage shows unload. It is called again after every buy, equip and unload to
        /// redraw.
        /// </summary>
        private void PackageDataToItem(ItemData charcaterItems, BattleShopItem shopItem) {
            shopItem.data = charcaterItems;
            _root.addGoEvent(shopItem.bt1.gameObject, Events.MOUSE_CLICK, buyClick);
            _root.addGoEvent(shopItem.bt2.gameObject, Events.MOUSE_CLICK, EquipClick);
            _root.addGoEvent(shopItem.bt3.gameObject, Events.MOUSE_CLICK, UnloadClick);

            shopItem.Tu_Item.spriteName = "bg_" + charcaterItems.ItemID;
            shopItem.Lab_Taskbook.text = charcaterItems.ItemName.ToString();
            // BuyType 0 hides Tu_pic_2; any other BuyType hides Tu_pic.
            if (charcaterItems.BuyType == 0)
            {
                shopItem.Tu_pic_2.gameObject.SetActive(false);
            }
            else
            {
                shopItem.Tu_pic.gameObject.SetActive(false);
            }
            shopItem.Lab_leftdown.text = charcaterItems.Price.ToString();
            

            CharacterItemData citem = PlayerStoreData.Instance.GetItem(charcaterItems.ItemID);
            if (PlayerStoreData.Instance.GetItem(charcaterItems.ItemID) != null)
            {
                if (citem != null)
                {
                    shopItem.Lab_rightdown.gameObject.SetActive(true);
                    // The owned count shows as, for example, "X3".
                    shopItem.Lab_rightdown.text = "X" + citem.number;
                    bool isEquiped = false;
                    foreach (int itemId in PlayerStoreData.Instance.itemPackage)
                    {
                        if (itemId == charcaterItems.ItemID)
                        {
                            isEquiped = true;
                            break;
                        }
                    }

                    if (!isEquiped)
                    {
                        GameObjectUtil.show(shopItem.bt2.gameObject);
                        GameUtil.enabledCollider(shopItem.bt2.gameObject);
                        GameObjectUtil.hide(shopItem.bt3.gameObject);

                    }
                    else
                    {
                        GameObjectUtil.hide(shopItem.bt2.gameObject);
                        GameObjectUtil.show(shopItem.bt3.gameObject);
                    }
                }
                else
                {
                    shopItem.Lab_rightdown.gameObject.SetActive(false);

                    GameObjectUtil.show(shopItem.bt2.gameObject);
                    GameUtil.disabledCollider(shopItem.bt2.gameObject);
                    GameObjectUtil.hide(shopItem.bt3.gameObject);
                }
            }
            else
            {
                GameObjectUtil.hide(shopItem.bt2.gameObject);
                GameObjectUtil.hide(shopItem.bt3.gameObject);
            }
        }

        private void viewShowComplete(Events evt)
        {
            removeEventListener(Events.VIEW_SHOW_COMPLETE, viewShowComplete);
            // Game time stops only after the open animation has finished.
            Time.timeScale = 0;
            Debug.Log("viewShowComplete");
        }

        private void buyClick(Events evt)
        {
            // Each button handler gets the clicked button from event data key "go". The row
            // component sits on that button's parent.
            GameObject go = (GameObject)evt.data.get("go");
            if (go == null)
            {
                Debug.Log("buy click go is null");
                return;
            }

            BattleShopItem shopItem = go.transform.parent.GetComponent<BattleShopItem>();
            if (shopItem == null)
            {
                Debug.Log("buy click shopItem is null, " + go.transform.parent.name);
                return;
            }
            Debug.Log("buyClick:" + shopItem.data.ItemID);

            // After a successful purchase, EquipItem is called once for every itemPackage entry
            // that already holds this item id.
            if (BuyItem(shopItem.data, shopItem))
                for (int i = 0; i < PlayerStoreData.Instance.itemPackage.Length; i++) {
                    if (PlayerStoreData.Instance.itemPackage[i] == shopItem.data.ItemID)
                        EquipItem(shopItem.data, shopItem);    
                }
        }

        /// <summary>
        /// Returns true only when a purchase happens. BuyType 0 needs Gold &gt;= Price and BuyType
        /// 1 needs Diamond &gt;= Price. The charge is Max(1, Price), so a price of 0 still takes 1.
        /// On a shortfall, the purchase type is recorded and the gold or diamond top-up opens. Any
        /// other BuyType does nothing.
        /// </summary>
        public bool BuyItem(ItemData item, BattleShopItem shoptask)
        {
            bool buyFlag = false;
            if (item.BuyType == 0 && PlayerStoreData.Instance.Gold >= item.Price)         //购买金币
            {
                PlayerStoreData.Instance.Gold -= Mathf.Max(1, item.Price);
                buyFlag = true;
            }
            if (item.BuyType == 1 && PlayerStoreData.Instance.Diamond >= item.Price)      //购买钻石
            {
                PlayerStoreData.Instance.Diamond -= Mathf.Max(1, item.Price);
                buyFlag = true;
            }
            if (buyFlag)
            {
                // Adds one unit of the item, then redraws only this row.
                PlayerStoreData.Instance.BuyItem(item.ItemID, 1);
                PackageDataToItem(item, shoptask);
                return true;
            }
            else
            {
                if (item.BuyType == 0)
                {
                    GameData.buyTypeGlobal = BuyType.FightBuyItem;
                    CommonFunction.buyMoney(false);
                }
                else if (item.BuyType == 1)
                {
                    GameData.buyTypeGlobal = BuyType.FightBuyItem;
                    CommonFunction.buyMoney(true);
                }
            }
            return false;
        }

        private void EquipClick(Events evt)
        {
            GameObject go = (GameObject)evt.data.get("go");
            if (go == null)
            {
                Debug.Log("EquipClick click go is null");
                return;
            }

            BattleShopItem shopItem = go.transform.parent.GetComponent<BattleShopItem>();
            if (shopItem == null)
            {
                Debug.Log("EquipClick click shopItem is null, " + go.transform.parent.name);
                return;
            }
            Debug.Log("EquipClick:" + shopItem.data.ItemID);
            EquipItem(shopItem.data, shopItem);
        }
        
        /// <summary>
        /// An entry below 1000 counts as free. For example, slots [1001, 0, 1003] give index 1. If
        /// all three are 1000 or above, the index ends at 3 and slot 0 is overwritten instead.
        /// </summary>
        public void EquipItem(ItemData itemdata, BattleShopItem shoptask) {
            int oldItemID = 0;
            int newEquipIndex = 0;
            for(; newEquipIndex < 3; newEquipIndex++)
            {
                if (PlayerStoreData.Instance.itemPackage[newEquipIndex] < 1000)
                    break;
            }
            if (newEquipIndex < 3)
            {
                PlayerStoreData.Instance.itemPackage[newEquipIndex] = itemdata.ItemID;
                if (characterController == null) Debug.Log("characterController is  null ");
                Debug.Log("EquipItem:RoleName:" + characterController.gameObject.name);
                characterController.GetComponent<SpecialSkillGUI>().ReloadItemSkill(newEquipIndex, itemdata.ItemID);
            }
            else 
            {
                Debug.Log("~~~装备栏已满");
                oldItemID = PlayerStoreData.Instance.itemPackage[0];
                PlayerStoreData.Instance.itemPackage[0] = itemdata.ItemID;
            }
     
            // Every row is redrawn because equipping can change which row shows equip or unload.
            for (int i = 0; i < charcaterItems.Count; i++)
                PackageDataToItem(charcaterItems[i], shopTaskItemListClon[i].GetComponent<BattleShopItem>());
            GuideManager.Instance.OnEquipItemInBattle();
            // An index of 3 means no slot was free, so slot 0, the one just overwritten, is
            // reported.
            characterController.GetComponent<SpecialSkillGUI>().ReloadItemSkill(newEquipIndex == 3 ? 0 : newEquipIndex, itemdata.ItemID);
        }

        private void UnloadClick(Events evt)
        {
            GameObject go = (GameObject)evt.data.get("go");
            if (go == null)
            {
                Debug.Log("UnloadClick click go is null");
                return;
            }

            BattleShopItem shopItem = go.transform.parent.GetComponent<BattleShopItem>();
            if (shopItem == null)
            {
                Debug.Log("UnloadClick click shopItem is null, " + go.transform.parent.name);
                return;
            }
            UnloadItem(shopItem.data, shopItem);
        }
        
        /// <summary>
        /// Zeroes the first of the three slots that holds the item, then redraws every row. If no
        /// slot matches, the index reaches 3 and that value is passed to UnloadItemSkill.
        /// </summary>
        public void UnloadItem(ItemData itemdata, BattleShopItem shoptask)
        {
            int unequipIndex = 0;
            for (; unequipIndex < 3; unequipIndex++)
            {
                if (PlayerStoreData.Instance.itemPackage[unequipIndex] == itemdata.ItemID)
                {
                    PlayerStoreData.Instance.itemPackage[unequipIndex] = 0;
                    break;
                }
            }

            for (int i = 0; i < charcaterItems.Count; i++)
                PackageDataToItem(charcaterItems[i], shopTaskItemListClon[i].GetComponent<BattleShopItem>());
            characterController.GetComponent<SpecialSkillGUI>().UnloadItemSkill(unequipIndex, itemdata.ItemID);
        }


        public override void hide()
        {
            base.hide();
        }

        /// <summary>
        /// Found by object name on first use. The Unity null check makes it search again after the
        /// manager has been destroyed.
        /// </summary>
        private BattleSceneManager SceneManager {
            get {
                if(!sceneManager){
                    sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
                }
                return sceneManager;
            }
        } 
    }
}
