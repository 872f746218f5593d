/*
 * Builds and refreshes the shop's tile grid for one of four categories (weapons, skills, bag items
 * and innates) and carries out the purchases and upgrades those tiles request. Start registers the
 * component in GameData and calls drawChoose with the global category. Each draw method destroys
 * the previous tiles, spawns one tile per entry from the ShopTaskItemPre prefab, lays the tiles
 * out two rows deep and fills each one through the matching DataToItem method. The spawned tiles
 * are kept in shopTaskItemListClon in the same order as the category's data list, and
 * RefreshDescribe and UnloadItem rely on that order to find a tile by index. The buy and upgrade
 * methods check and deduct Gold or Diamond on PlayerStoreData.Instance, update its records and
 * report success as a bool; some of them then redraw tiles themselves.
 */
using System.Collections.Generic;
using VelteLix;
using UnityEngine;

/// <summary>
/// Selection IDs here outlive a single draw. A category's selected ID is seeded from the first
/// entry only while it is still 0, so switching categories keeps each earlier choice. The exception
/// is drawing weapons, which always resets selectedGunID to the equipped gun.
/// </summary>
public class ShopItemPanelCenter : MonoBehaviour
{
    /// <summary>
    /// Prefab spawned through GamePool for every tile. It must carry a ShopTaskItemCenter, because
    /// every draw method reads that component straight off the spawned object.
    /// </summary>
    public GameObject ShopTaskItemPre;
    /// <summary>
    /// Parent of every tile; the positions computed in the draw methods are local to this
    /// transform.
    /// </summary>
    public GameObject ShopUiGrid;

    /// <summary>
    /// Holds the component of the tile filled most recently by a draw loop. Methods that take a
    /// shoptask parameter shadow this field.
    /// </summary>
    public ShopTaskItemCenter shoptask;

    /// <summary>
    /// Set to the category being drawn by the bag, innate and skill draws; the weapon draw leaves
    /// it unchanged.
    /// </summary>
    public ShopCategory category;
    public ShopCategory gamPointCategory;

    /// <summary>
    /// Panel whose UIScrollView is reset after the bag, innate and weapon draws.
    /// </summary>
    public UIPanel scrollViewShop;

    /// <summary>
    /// Tiles of the current category, index-aligned with that category's data list (charcaterItems,
    /// characterSkills, characterWeapon or innateIdList). It stays null until the first draw.
    /// </summary>
    List<GameObject> shopTaskItemListClon;
    /// <summary>
    /// The bag draw assigns it the StaticGameData.ItemList reference, so it is the shared list
    /// itself rather than a copy.
    /// </summary>
    public List<ItemData> charcaterItems = new List<ItemData>();
    List<SkillData> characterSkills;
    List<WeaponData> characterWeapon;
    /// <summary>
    /// Innate IDs, not data objects; each tile's data is looked up from its ID and the player's
    /// current level for that innate.
    /// </summary>
    List<int> innateIdList;
    /// <summary>
    /// Player store captured by drawInnateClon. RefreshDescribe's innate branch reads levels
    /// through it, so an innate refresh needs an earlier innate draw.
    /// </summary>
    PlayerStoreData storedInnate;

    /// <summary>
    /// Zero means no selection. The weapon draw overwrites this with the equipped gun, while the
    /// other three IDs are seeded from the first entry of their list only while still zero.
    /// </summary>
    public int selectedGunID = 0;
    public int selectedSkillID = 0;
    public int selectedInnateID = 0;
    public int selectedItemID = 0;

    /// <summary>
    /// Registers this instance as GameData.shopItemPanelCenter, resets the working lists, then
    /// draws whichever category GameData.categoryGlobal names.
    /// </summary>
    void Start()
    {
        Debug.Log("~~~~~~~~@@@@@@@@@@@@@@@@@@@@" + VelteLix.GameData.categoryGlobal);
        VelteLix.GameData.shopItemPanelCenter = this;
        charcaterItems = new List<ItemData>();
        characterSkills = new List<SkillData>();
        characterWeapon = new List<WeaponData>();
        drawChoose(VelteLix.GameData.categoryGlobal);
    }

    /// <summary>
    /// Dispatches to the draw routine for the given category. A value outside the four cases draws
    /// nothing and leaves any existing tiles in place. The parameter shadows the category field,
    /// which the draw methods set themselves.
    /// </summary>
    public void drawChoose(ShopCategory category)
    {
        switch (category)
        {
            case ShopCategory.Weapon:
                drawWeaponClon();
                Debug.Log("~~~~~~~@@@~~~~~drawWeaponClon");
                break;
            case ShopCategory.Skill:
                drawSkillClon();
                Debug.Log("~~~~~@@@~~~~~~~drawSkillClon");
                break;
            case ShopCategory.Package:
                drawBagClon();
                Debug.Log("~~~~~@@@~~~~~~~drawBagClon");
                break;
            case ShopCategory.Innate:
                drawInnateClon();
                Debug.Log("~~~~~@@@~~~~~~~drawInnateClon");
                break;
        }
    }

    /// <summary>
    /// Rebuilds the grid from the static item list. Existing tiles are destroyed first and the list
    /// is replaced, so repeated calls never stack grids.
    /// </summary>
    void drawBagClon()
    {
        category = ShopCategory.Package;
        GlobalPlayerInfo instance = GlobalPlayerInfo.instance;

        charcaterItems = StaticGameData.ItemList;

        // A pending default item for the Package category is consumed here by resetting it to 0;
        // its value is not used to choose the selection.
        if (instance.shopSceneInfo.defaultCategory == ShopCategory.Package &&
        instance.shopSceneInfo.defaultItemID != 0)
        {
            instance.shopSceneInfo.defaultItemID = 0;
        }

        // Previous tiles of any category are destroyed, so switching categories replaces the whole
        // grid.
        if (shopTaskItemListClon != null)
        {
            for (int i = 0; i < shopTaskItemListClon.Count; i++)
            {
                Destroy(shopTaskItemListClon[i]);
            }
        }
        shopTaskItemListClon = new List<GameObject>();
        for (int i = 0; i < charcaterItems.Count; i++)
        {
            // Only the first iteration can seed the selection, since selectedItemID is non-zero
            // after that unless the first item's ID is 0.
            if (selectedItemID == 0)
            {
                selectedItemID = charcaterItems[i].ItemID;
            }
            GameObject tem = GamePool.spawn(ShopTaskItemPre);
            tem.transform.parent = ShopUiGrid.transform;

            // Tiles fill columns of two: even indices go on the upper row (y 100) and odd indices
            // on the lower row (y -158), with column i/2 at x = 274*(i/2) - 141. For i = 0 and 1
            // both formulas give x = -141, for i = 2 and 3 they give 133, and for i = 4 and 5 they
            // give 407.
            if (i % 2 != 0)
            {
                tem.transform.localPosition = new Vector3((i + 2) / 2 * 274 - 415, -158, -10);
            }
            else
            {
                tem.transform.localPosition = new Vector3(((i + 1) / 2 + 1) * 274 - 415, 100, -10);
            }
            tem.transform.localRotation = new Quaternion(0, 0, 0, 0);
            tem.transform.localScale = new Vector3(1, 1, 1);

            if (shopTaskItemListClon != null)
            {
                shopTaskItemListClon.Add(tem);
            }

            // The tile is filled after it is added to the list, which keeps list index i matched
            // to charcaterItems[i].
            shoptask = tem.GetComponent<ShopTaskItemCenter>();
            PackageDataToItem(charcaterItems[i], shoptask);
        }

        // The scroll view goes back to the origin after each bag redraw.
        UIScrollView tt = scrollViewShop.GetComponent<UIScrollView>();
        Vector3 newPosition = Vector3.zero;
        CommonFunction.ResetScrollView(tt, newPosition);
    }

    /// <summary>
    /// Configures one tile for a bag item. All four bag buttons start hidden and are then shown
    /// selectively. An item that is not owned shows Bag1. An owned item hides Bag1 and shows Bag3
    /// and the owned count, then shows Bag2 when the ID is absent from itemPackage or Bag4 when it
    /// is present. Item 2007 is handled apart: when owned it shows Bag1 instead of Bag3, and shows
    /// neither Bag2 nor Bag4.
    /// </summary>
    void PackageDataToItem(ItemData itemData, ShopTaskItemCenter shoptask)
    {
        //背包道具
        if (itemData != null)
        {
            GameObjectUtil.hide(shoptask.ButtonBag1.gameObject);
            GameObjectUtil.hide(shoptask.ButtonBag2.gameObject);
            GameObjectUtil.hide(shoptask.ButtonBag3.gameObject);
            GameObjectUtil.hide(shoptask.ButtonBag4.gameObject);
            shoptask.data = itemData;

            shoptask.LockIcon.gameObject.SetActive(false);
            shoptask.LeftUp.text = itemData.ItemName.ToString();
            shoptask.ItemPic.spriteName = "bg_" + itemData.ItemID;

            shoptask.LeftUpPic.gameObject.SetActive(false);

            // BuyType 0 keeps LeftDownPic1 and hides LeftDownPic2, and any other value does the
            // reverse. BuyItem charges Gold for 0 and Diamond for 1, so the visible icon follows
            // the currency charged.
            if (itemData.BuyType == 0)
            {
                shoptask.LeftDownPic2.gameObject.SetActive(false);
            }
            else
            {
                shoptask.LeftDownPic1.gameObject.SetActive(false);
            }

            shoptask.LeftDown.text = itemData.Price.ToString();
            // The selected tile gets the square_light frame and every other tile gets
            // bg_circle_01. RefreshDescribe moves this highlight by redrawing the old and new
            // selections.
            if (selectedItemID == itemData.ItemID)
            {
                CommonFunction.ChangeButtonStatus(shoptask.selected, "square_light");
            }
            else
            {
                CommonFunction.ChangeButtonStatus(shoptask.selected, "bg_circle_01");
            }

            // Ownership is read from the player store at draw time; the tile changes only when it
            // is redrawn.
            CharacterItemData HasItemData = PlayerStoreData.Instance.GetItem(itemData.ItemID);

            if (HasItemData != null)
            {
                shoptask.RightDown.gameObject.SetActive(true);
                shoptask.RightDown.text = "X " + HasItemData.number;
                GameObjectUtil.hide(shoptask.ButtonBag1.gameObject);
                GameObjectUtil.show(shoptask.ButtonBag3.gameObject);

                bool isEquiped = false;
                // Linear scan of itemPackage; any slot holding this ID counts as equipped.
                foreach (int itemEquiped in PlayerStoreData.Instance.itemPackage)
                {
                    if (itemEquiped == itemData.ItemID)
                    {
                        isEquiped = true;
                        break;
                    }
                }

                if (!isEquiped && itemData.ItemID != 2007)
                {
                    GameObjectUtil.show(shoptask.ButtonBag2.gameObject);
                    GameObjectUtil.hide(shoptask.ButtonBag4.gameObject);
                }
                else if (itemData.ItemID != 2007)
                {
                    GameObjectUtil.hide(shoptask.ButtonBag2.gameObject);
                    GameObjectUtil.show(shoptask.ButtonBag4.gameObject);
                }
                else
                {
                    GameObjectUtil.show(shoptask.ButtonBag1.gameObject);
                    GameObjectUtil.hide(shoptask.ButtonBag3.gameObject);
                }

            }
            else
            {
                shoptask.RightDown.gameObject.SetActive(false);
                GameObjectUtil.show(shoptask.ButtonBag1.gameObject);
                GameObjectUtil.hide(shoptask.ButtonBag2.gameObject);
                GameObjectUtil.hide(shoptask.ButtonBag3.gameObject);
                GameObjectUtil.hide(shoptask.ButtonBag4.gameObject);

                // Only IDs above 2100 go through the level-lock check, which reads levelLock from
                // the item as ItemPackData. A locked item shows LockIcon and loses its Bag1
                // button, which leaves no bag button visible.
                if (itemData.ItemID > 2100)
                {
                    ItemPackData tempItemData = itemData as ItemPackData;

                    if (tempItemData.levelLock > PlayerStoreData.Instance.Level)
                    {
                        shoptask.LockIcon.gameObject.SetActive(true);
                        GameObjectUtil.hide(shoptask.ButtonBag1.gameObject);
                    }
                }
            }
        }

        // Skill buttons are hidden on every call, even when itemData is null, because bag tiles
        // come from the same prefab as skill tiles.
        GameObjectUtil.hide(shoptask.ButtonSkill1.gameObject);
        GameObjectUtil.hide(shoptask.ButtonSkill2.gameObject);
        GameObjectUtil.hide(shoptask.ButtonSkill3.gameObject);
    }

    /// <summary>
    /// Charges the item's price in Gold (BuyType 0) or Diamond (BuyType 1) and adds one unit to the
    /// player's stock. The balance check uses the raw price, but the deduction is at least 1, so a
    /// price of 0 still costs 1. Any other BuyType, or too little currency, returns false with
    /// nothing changed. No tile is redrawn here.
    /// </summary>
    public bool BuyItem(ItemData item, GameObject btn, ShopTaskItemCenter shoptask)
    {
        //计费
        bool ispayok = false;
        if (item.BuyType == 0 && PlayerStoreData.Instance.Gold >= item.Price)
        {
            PlayerStoreData.Instance.Gold -= Mathf.Max(1, item.Price);
            ispayok = true;
        }

        if (item.BuyType == 1 && PlayerStoreData.Instance.Diamond >= item.Price)
        {
            PlayerStoreData.Instance.Diamond -= Mathf.Max(1, item.Price);
            ispayok = true;
        }

        if (ispayok)
        {
            // Stock is updated only after a successful payment.
            PlayerStoreData.Instance.BuyItem(item.ItemID, 1);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Puts the item into the first of the three itemPackage slots whose value is below 1000. If
    /// every slot holds 1000 or more, nothing changes and a log line is written. No tile is redrawn
    /// here.
    /// </summary>
    public void EquipItem(ItemData itemdata, GameObject btn, ShopTaskItemCenter shoptask)
    {
        int i = 0;
        // When no slot qualifies, the loop ends with i at 3, and the check below uses that value
        // to tell a full package from a free slot.
        for (i = 0; i < 3; i++)
        {
            if (PlayerStoreData.Instance.itemPackage[i] < 1000)
            {
                break;
            }
        }

        if (i < 3)
        {
            PlayerStoreData.Instance.itemPackage[i] = itemdata.ItemID;
        }
        else
        {
            Debug.Log("装备栏已满~~~");
        }
    }

    /// <summary>
    /// Clears the first itemPackage slot holding this ID to 0, then redraws every bag tile that
    /// shows the item so its equip buttons switch. The bag grid must be the one currently drawn,
    /// because tiles are looked up by their charcaterItems index.
    /// </summary>
    public void UnloadItem(ItemData itemdata, GameObject btn, ShopTaskItemCenter shoptask)
    {
        for (int i = 0; i < 3; i++)
        {
            if (PlayerStoreData.Instance.itemPackage[i] == itemdata.ItemID)
            {
                PlayerStoreData.Instance.itemPackage[i] = 0;
                break;
            }
        }

        for (int i = 0; i < charcaterItems.Count; i++)
        {
            if (charcaterItems[i].ItemID == itemdata.ItemID)
            {
                GameObject tem = shopTaskItemListClon[i];
                ShopTaskItemCenter shoptask2 = tem.GetComponent<ShopTaskItemCenter>();

                PackageDataToItem(charcaterItems[i], shoptask2);
            }
        }
    }

    /// <summary>
    /// Rebuilds the grid from StaticGameData.InnateList, looking up each innate's data at the
    /// player's current level for it.
    /// </summary>
    void drawInnateClon()
    {
        category = ShopCategory.Innate;
        storedInnate = PlayerStoreData.Instance;
        innateIdList = StaticGameData.InnateList;

        if (shopTaskItemListClon != null)
        {
            for (int i = 0; i < shopTaskItemListClon.Count; i++)
            {
                Destroy(shopTaskItemListClon[i]);
            }
        }
        shopTaskItemListClon = new List<GameObject>();
        for (int i = 0; i < innateIdList.Count; i++)
        {
            // Seeds the selection with the first innate ID only while none is selected.
            if (selectedInnateID == 0)
            {
                selectedInnateID = innateIdList[i];
            }
            GameObject tem = GamePool.spawn(ShopTaskItemPre);
            tem.transform.parent = ShopUiGrid.transform;

            if (i % 2 != 0)
            {
                tem.transform.localPosition = new Vector3((i + 2) / 2 * 274 - 415, -158, -10);
            }
            else
            {
                tem.transform.localPosition = new Vector3(((i + 1) / 2 + 1) * 274 - 415, 100, -10);
            }
            tem.transform.localRotation = new Quaternion(0, 0, 0, 0);
            tem.transform.localScale = new Vector3(1, 1, 1);

            if (shopTaskItemListClon != null)
            {
                shopTaskItemListClon.Add(tem);
            }

            shoptask = tem.GetComponent<ShopTaskItemCenter>();
            // Each tile shows the data for the player's current level of that innate;
            // InnateDataToItem fetches the next level's data itself.
            InnateDataToItem(StaticGameData.GetInnate(innateIdList[i], storedInnate.GetInnateLvl(innateIdList[i])), shoptask);
        }

        UIScrollView tt = scrollViewShop.GetComponent<UIScrollView>();
        Vector3 newPosition = Vector3.zero;
        CommonFunction.ResetScrollView(tt, newPosition);
    }

    /// <summary>
    /// Shows one of three states based on the next level's data. If a next level exists but needs a
    /// higher character level, ButtonInnate2 shows the requirement and ButtonInnate3 shows the
    /// BuyIgnoreLv price. If there is no next level, a disabled ButtonInnate1 appears with a fixed
    /// label and no price. Otherwise ButtonInnate1 appears with the next level's price. The price
    /// shown is always the next level's Gold field.
    /// </summary>
    void InnateDataToItem(InnateData innateDate, ShopTaskItemCenter shoptask)
    {
        if (innateDate != null)
        {
            GameObjectUtil.hide(shoptask.ButtonInnate1.gameObject);
            GameObjectUtil.hide(shoptask.ButtonInnate2.gameObject);
            GameObjectUtil.hide(shoptask.ButtonInnate3.gameObject);

            shoptask.idata = innateDate;
            shoptask.LockIcon.gameObject.SetActive(false);
            shoptask.LeftUp.text = innateDate.InnateName.ToString();
            shoptask.ItemPic.spriteName = "bg_" + innateDate.InnateID;
            shoptask.LeftUpPic.gameObject.SetActive(false);

            if (selectedInnateID == innateDate.InnateID)
            {
                CommonFunction.ChangeButtonStatus(shoptask.selected, "square_light");
            }
            else
            {
                CommonFunction.ChangeButtonStatus(shoptask.selected, "bg_circle_01");
            }

            // The current level is always shown, including at the top level.
            shoptask.RightDown.text = "Level:" + innateDate.InnateLV;

            InnateData nextInnateData = StaticGameData.GetInnate(innateDate.InnateID, innateDate.InnateLV + 1);

            // For example, if the next level needs character level 10 and the player is at 7, then
            // 7 < 10 selects this branch.
            if (nextInnateData != null && PlayerStoreData.Instance.Level < nextInnateData.NeedCharLV)
            {
                // The currency icon follows the current level's PayType, while the price comes
                // from the next level.
                if (innateDate.PayType == 0)
                {
                    shoptask.LeftDownPic2.gameObject.SetActive(false);
                }
                else
                {
                    shoptask.LeftDownPic1.gameObject.SetActive(false);
                }
                shoptask.LeftDown.text = nextInnateData.Gold.ToString();

                GameObjectUtil.show(shoptask.ButtonInnate2.gameObject);
                GameObject tempLabel2 = GameObjectUtil.findChild(shoptask.ButtonInnate2.gameObject, "innate_item_but_2_lab");
                UILabel btnLab1 = tempLabel2.GetComponent<UILabel>();
                btnLab1.text = StaticGameScripts.GetSceneScript("Innate").GetScript("ReqLvl") + nextInnateData.NeedCharLV;


                GameObjectUtil.show(shoptask.ButtonInnate3.gameObject);
                GameObject tempLabel = GameObjectUtil.findChild(shoptask.ButtonInnate3.gameObject, "innate_item_but_3_lab");
                UILabel btnLab = tempLabel.GetComponent<UILabel>();
                btnLab.text = nextInnateData.BuyIgnoreLv.ToString();

            }
            else if (nextInnateData == null)
            {
                shoptask.LeftDownPic2.gameObject.SetActive(false);
                shoptask.LeftDownPic1.gameObject.SetActive(false);
                shoptask.LeftDown.gameObject.SetActive(false);
                GameObjectUtil.show(shoptask.ButtonInnate1.gameObject);
                GameObject tempLabel1 = GameObjectUtil.findChild(shoptask.ButtonInnate1.gameObject, "innate_item_but_1_lab");
                UILabel btnLab = tempLabel1.GetComponent<UILabel>();
                btnLab.text = "最大等级";
                // The collider is disabled so the top-level button cannot be pressed.
                GameUtil.disabledCollider(shoptask.ButtonInnate1.gameObject);
            }
            else
            {
                if (innateDate.PayType == 0)
                {
                    shoptask.LeftDownPic2.gameObject.SetActive(false);
                }
                else
                {
                    shoptask.LeftDownPic1.gameObject.SetActive(false);
                }
                shoptask.LeftDown.text = nextInnateData.Gold.ToString();
                GameObjectUtil.show(shoptask.ButtonInnate1.gameObject);

            }
        }
    }

    /// <summary>
    /// Buys the next innate level. Both price and currency come from the next level's data: PayType
    /// 0 charges Gold and any other value charges Diamond, and in both cases the amount is the next
    /// level's Gold field. The spend is recorded through gamePointHandle before the deduction. The
    /// store then upgrades the innate, the guide is notified, and reaching the top level fires the
    /// achievement counter. The character-level requirement is enforced only by which button
    /// InnateDataToItem shows.
    /// </summary>
    public bool Upgrade(InnateData innateData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        InnateData nextInnateData = StaticGameData.GetInnate(innateData.InnateID, innateData.InnateLV + 1);

        if (nextInnateData.PayType == 0)
        {
            if (PlayerStoreData.Instance.Gold < nextInnateData.Gold)
            {
                return false;
            }
            // The record string has three '#'-separated fields: the amount, a label with the
            // innate name, and the currency.
            CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,
            nextInnateData.Gold + "#升级天赋" + nextInnateData.InnateName + "#金币");

            PlayerStoreData.Instance.Gold -= nextInnateData.Gold;
        }
        else
        {
            if (PlayerStoreData.Instance.Diamond < nextInnateData.Gold)
            {
                return false;
            }
            CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,
            nextInnateData.Gold + "#升级天赋" + nextInnateData.InnateName + "#钻石");

            PlayerStoreData.Instance.Diamond -= nextInnateData.Gold;
        }

        // The upgrade is applied only after payment succeeds, so a false return leaves the store
        // unchanged.
        PlayerStoreData.Instance.UpgradeInnate(innateData.InnateID);

        GuideManager.Instance.OnLearnInnate();
        //成就记录
        if (PlayerStoreData.Instance.GetInnate(innateData.InnateID).IsMaxLevel())
        {
            Counter.OnInnateMaxlvl();
        }
        return true;
    }

    /// <summary>
    /// Skips the level requirement by paying the next level's BuyIgnoreLv in Diamond. It returns
    /// false with nothing changed when there is no next-level data or when Diamond is short. The
    /// check compares BuyIgnoreLv as it is, while the deduction uses its int cast.
    /// </summary>
    public bool UpgradeIgnoreLv(InnateData innateData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        InnateData nextLevelData = StaticGameData.GetInnate(innateData.InnateID, innateData.InnateLV + 1);

        if (nextLevelData == null)
        {
            return false;
        }

        if (PlayerStoreData.Instance.Diamond < nextLevelData.BuyIgnoreLv)
        {
            return false;
        }
        CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,
                nextLevelData.BuyIgnoreLv + "#跳出等级升级天赋" + nextLevelData.InnateName + "#钻石");
        PlayerStoreData.Instance.Diamond -= (int)nextLevelData.BuyIgnoreLv;

        PlayerStoreData.Instance.UpgradeInnate(innateData.InnateID);
        //成就记录
        if (PlayerStoreData.Instance.GetInnate(innateData.InnateID).IsMaxLevel())
        {
            Counter.OnInnateMaxlvl();
        }
        return true;

    }

    /// <summary>
    /// Rebuilds the grid from the selected character's skill list in StaticGameData.CharSkillData.
    /// Unlike the bag, innate and weapon draws, it does not reset the scroll view.
    /// </summary>
    void drawSkillClon()
    {
        category = ShopCategory.Skill;

        characterSkills = StaticGameData.CharSkillData[PlayerStoreData.Instance.selectedCharID];

        if (shopTaskItemListClon != null)
        {
            for (int i = 0; i < shopTaskItemListClon.Count; i++)
            {
                Destroy(shopTaskItemListClon[i]);
            }
        }
        shopTaskItemListClon = new List<GameObject>();
        for (int i = 0; i < characterSkills.Count; i++)
        {
            if (selectedSkillID == 0)
            {
                selectedSkillID = characterSkills[i].SkillID;
            }
            GameObject tem = GamePool.spawn(ShopTaskItemPre);
            tem.transform.parent = ShopUiGrid.transform;

            if (i % 2 != 0)
            {
                tem.transform.localPosition = new Vector3((i + 2) / 2 * 274 - 415, -158, -10);
            }
            else
            {
                tem.transform.localPosition = new Vector3(((i + 1) / 2 + 1) * 274 - 415, 100, -10);
            }
            tem.transform.localRotation = new Quaternion(0, 0, 0, 0);
            tem.transform.localScale = new Vector3(1, 1, 1);

            if (shopTaskItemListClon != null)
            {
                shopTaskItemListClon.Add(tem);
            }

            shoptask = tem.GetComponent<ShopTaskItemCenter>();
            SkillDataToItem(characterSkills[i], shoptask);
        }
    }

    /// <summary>
    /// Fills a skill tile. The price and currency icon reflect the level the next upgrade would
    /// buy. If the next level's requirement is above the player's Level, ButtonSkill2 shows the
    /// required level and ButtonSkill3 the skip price. At MaxSkillLv, a disabled ButtonSkill1
    /// appears and the price is hidden. Otherwise ButtonSkill1 appears. Unowned skills and owned
    /// level-0 skills are judged against level 1.
    /// </summary>
    void SkillDataToItem(SkillData skillData, ShopTaskItemCenter shoptask)
    {
        if (skillData != null)
        {
            GameObjectUtil.hide(shoptask.ButtonSkill1.gameObject);
            GameObjectUtil.hide(shoptask.ButtonSkill2.gameObject);
            GameObjectUtil.hide(shoptask.ButtonSkill3.gameObject);
            shoptask.sdata = skillData;
            shoptask.LockIcon.gameObject.SetActive(false);
            shoptask.LeftUp.text = skillData.SkillName.ToString();
            // Skill icons use the bg_<id>_128 sprite and are sized to the sprite, unlike bag and
            // innate icons.
            shoptask.ItemPic.spriteName = "bg_" + skillData.SkillID + "_128";
            shoptask.ItemPic.MakePixelPerfect();
            shoptask.LeftUpPic.gameObject.SetActive(false);

            // The price and currency icon shown are those of the next level the upgrade would buy.
            CharacterSkillData ownedSkill = PlayerStoreData.Instance.SelectedChar.GetSkill(skillData.SkillID);
            // Example: owned level 3 with MaxSkillLv 5 prices level 4; owned level 5 prices level
            // 5 again because of the cap; an unowned skill prices level 1.
            int priceLevel = ownedSkill != null ? Mathf.Min(ownedSkill.skillLevel + 1, skillData.MaxSkillLv) : 1;
            bool payGold = skillData.UseGold(priceLevel);
            // Both icons are set explicitly here, so the tile shows exactly one of them, with
            // payGold selecting LeftDownPic1.
            shoptask.LeftDownPic2.gameObject.SetActive(!payGold);
            shoptask.LeftDownPic1.gameObject.SetActive(payGold);
            shoptask.LeftDown.text = skillData.GetUpgradePrice(priceLevel).ToString();
            shoptask.RightDown.gameObject.SetActive(false);


            if (selectedSkillID == skillData.SkillID)
            {
                CommonFunction.ChangeButtonStatus(shoptask.selected, "square_light");
            }
            else
            {
                CommonFunction.ChangeButtonStatus(shoptask.selected, "bg_circle_01");
            }

            // Same store lookup as ownedSkill above. currentLevel stays 0 when the skill is
            // unowned, so the checks below look at level 1.
            CharacterSkillData playerSkillData = PlayerStoreData.Instance.SelectedChar.GetSkill(skillData.SkillID);
            int currentLevel = 0;
            if (playerSkillData != null)
            {
                currentLevel = playerSkillData.skillLevel;

                // Level 0 is treated like an unowned skill: no level label is shown, and the
                // buttons depend on level 1's requirement.
                if (currentLevel == 0)
                {
                    if (skillData.GetUpgradeLv(currentLevel + 1) > PlayerStoreData.Instance.Level)
                    {
                        GameObjectUtil.show(shoptask.ButtonSkill2.gameObject);
                        GameObject tempLabel2 = GameObjectUtil.findChild(shoptask.ButtonSkill2.gameObject, "skill_item_but_2_lab");
                        UILabel btnLab1 = tempLabel2.GetComponent<UILabel>();
                        btnLab1.text = StaticGameScripts.GetSceneScript("Innate").GetScript("ReqLvl") + skillData.GetUpgradeLv(currentLevel + 1);

                        GameObjectUtil.show(shoptask.ButtonSkill3.gameObject);
                        GameObject tempLabel = GameObjectUtil.findChild(shoptask.ButtonSkill3.gameObject, "skill_item_but_3_lab");
                        UILabel btnLab = tempLabel.GetComponent<UILabel>();
                        btnLab.text = skillData.GetBuyIgnoreLv(currentLevel + 1).ToString();
                    }
                    else
                    {
                        GameObjectUtil.show(shoptask.ButtonSkill1.gameObject);
                    }
                }
                else
                {
                    shoptask.RightDown.gameObject.SetActive(true);

                    shoptask.RightDown.text = "Lv: " + playerSkillData.skillLevel;

                    // Equality with MaxSkillLv marks the top level, and the price set above is
                    // hidden.
                    if (currentLevel == skillData.MaxSkillLv)
                    {
                        shoptask.LeftDownPic2.gameObject.SetActive(false);
                        shoptask.LeftDownPic1.gameObject.SetActive(false);
                        shoptask.LeftDown.gameObject.SetActive(false);
                        GameObjectUtil.show(shoptask.ButtonSkill1.gameObject);
                        GameObject tempLabel1 = GameObjectUtil.findChild(shoptask.ButtonSkill1.gameObject, "skill_item_but_1_lab");
                        UILabel btnLab = tempLabel1.GetComponent<UILabel>();
                        btnLab.text = "最大等级";
                        GameUtil.disabledCollider(shoptask.ButtonSkill1.gameObject);
                    }
                    else
                    {
                        if (skillData.GetUpgradeLv(currentLevel + 1) > PlayerStoreData.Instance.Level)
                        {
                            GameObjectUtil.show(shoptask.ButtonSkill2.gameObject);
                            GameObject tempLabel2 = GameObjectUtil.findChild(shoptask.ButtonSkill2.gameObject, "skill_item_but_2_lab");
                            UILabel btnLab1 = tempLabel2.GetComponent<UILabel>();
                            btnLab1.text = StaticGameScripts.GetSceneScript("Innate").GetScript("ReqLvl") + skillData.GetUpgradeLv(currentLevel + 1);

                            GameObjectUtil.show(shoptask.ButtonSkill3.gameObject);
                            GameObject tempLabel = GameObjectUtil.findChild(shoptask.ButtonSkill3.gameObject, "skill_item_but_3_lab");
                            UILabel btnLab = tempLabel.GetComponent<UILabel>();
                            btnLab.text = skillData.GetBuyIgnoreLv(currentLevel + 1).ToString();
                        }
                        else
                        {
                            GameObjectUtil.show(shoptask.ButtonSkill1.gameObject);
                        }
                    }
                }
            }
            else
            {
                if (skillData.GetUpgradeLv(currentLevel + 1) > PlayerStoreData.Instance.Level)
                {
                    GameObjectUtil.show(shoptask.ButtonSkill2.gameObject);
                    GameObject tempLabel2 = GameObjectUtil.findChild(shoptask.ButtonSkill2.gameObject, "skill_item_but_2_lab");
                    UILabel btnLab1 = tempLabel2.GetComponent<UILabel>();
                    btnLab1.text = StaticGameScripts.GetSceneScript("Innate").GetScript("ReqLvl") + skillData.GetUpgradeLv(currentLevel + 1);

                    GameObjectUtil.show(shoptask.ButtonSkill3.gameObject);
                    GameObject tempLabel = GameObjectUtil.findChild(shoptask.ButtonSkill3.gameObject, "skill_item_but_3_lab");
                    UILabel btnLab = tempLabel.GetComponent<UILabel>();
                    btnLab.text = skillData.GetBuyIgnoreLv(currentLevel + 1).ToString();
                }
                else
                {
                    GameObjectUtil.show(shoptask.ButtonSkill1.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Buys the next skill level for Diamond at GetBuyIgnoreLv of the target level, without the
    /// character-level requirement. The target is the owned level + 1, or 1 when the skill is
    /// unowned. The check compares the raw price, while the deduction is at least 1 after an int
    /// cast. A first purchase (target 1) also puts the skill into the first of the five
    /// outfit.currentSkill slots holding -1; if none holds -1, the skill is not slotted.
    /// </summary>
    public bool UpgradeSkillIgnore(SkillData skillData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        GuideManager.Instance.OnTryUpgradeSkill();
        int currentLevel = 1;
        if (PlayerStoreData.Instance.SelectedChar.GetSkill(skillData.SkillID) != null)
        {
            currentLevel = PlayerStoreData.Instance.SelectedChar.GetSkill(skillData.SkillID).skillLevel + 1;
        }

        if (PlayerStoreData.Instance.Diamond >= skillData.GetBuyIgnoreLv(currentLevel))
        {
            int cash = (int)Mathf.Max(1, (skillData.GetBuyIgnoreLv(currentLevel)));
            CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,
            cash + "#跳过等级升级技能" + skillData.SkillName + "#钻石");
            PlayerStoreData.Instance.Diamond -= cash;
            PlayerStoreData.Instance.SelectedChar.UpgradeSkill(skillData.SkillID, currentLevel);

            // Only target level 1 places the skill in a slot automatically. An owned level-0 skill
            // also has target 1, so it is slotted as well.
            if (currentLevel == 1)
            {
                for (int i = 0; i < 5; i++)
                {
                    if (PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[i] == -1)
                    {
                        PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[i] = skillData.SkillID;
                        break;
                    }
                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Uses the same target-level rule as UpgradeSkillIgnore, but the price is GetUpgradePrice and
    /// UseGold chooses Gold or Diamond for that level. When the chosen currency is short, it
    /// returns false with nothing deducted. Example: owned level 2 makes the target 3, so
    /// UseGold(3) and GetUpgradePrice(3) decide the charge.
    /// </summary>
    public bool UpgradeSkill(SkillData skillData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        // The guide is notified of the attempt before any check, so it fires even when the
        // purchase fails.
        GuideManager.Instance.OnTryUpgradeSkill();
        int currentLevel = 1;
        if (PlayerStoreData.Instance.SelectedChar.GetSkill(skillData.SkillID) != null)
        {
            currentLevel = PlayerStoreData.Instance.SelectedChar.GetSkill(skillData.SkillID).skillLevel + 1;
        }

        if (skillData.UseGold(currentLevel))
        {
            if (PlayerStoreData.Instance.Gold >= skillData.GetUpgradePrice(currentLevel))
            {
                int cash = (int)Mathf.Max(1, (skillData.GetUpgradePrice(currentLevel)));
                CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,
                    cash + "#升级技能" + skillData.SkillName + "#金币");
                PlayerStoreData.Instance.Gold -= cash;
                PlayerStoreData.Instance.SelectedChar.UpgradeSkill(skillData.SkillID, currentLevel);

                if (currentLevel == 1)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[i] == -1)
                        {
                            PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[i] = skillData.SkillID;
                            break;
                        }
                    }
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (PlayerStoreData.Instance.Diamond >= skillData.GetUpgradePrice(currentLevel))
            {
                int cash = (int)Mathf.Max(1, (skillData.GetUpgradePrice(currentLevel)));
                CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,
                    cash + "#升级技能" + skillData.SkillName + "#钻石");
                PlayerStoreData.Instance.Diamond -= cash;
                PlayerStoreData.Instance.SelectedChar.UpgradeSkill(skillData.SkillID, currentLevel);

                if (currentLevel == 1)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[i] == -1)
                        {
                            PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[i] = skillData.SkillID;
                            break;
                        }
                    }
                }
            }
            else
            {
                return false;
            }
        }

        return true;

    }

    /// <summary>
    /// Rebuilds the weapon grid from StaticGameData.WeaponDataList, keeping only weapons for which
    /// CanUseGun(id, 0) is true, and selects the currently equipped gun. Outside guide mode, the
    /// scroll view is offset according to the equipped gun's tile position.
    /// </summary>
    void drawWeaponClon()
    {
        UIScrollView tt = scrollViewShop.GetComponent<UIScrollView>();
        Vector3 newPosition = Vector3.zero;
        selectedGunID = PlayerStoreData.Instance.SelectedChar.outfit.currentGunID;

        if (shopTaskItemListClon != null)
        {
            for (int i = 0; i < shopTaskItemListClon.Count; i++)
            {
                Destroy(shopTaskItemListClon[i]);
            }
        }
        // characterWeapon is rebuilt on every draw, so tile indices match the filtered list rather
        // than WeaponDataList.
        shopTaskItemListClon = new List<GameObject>();
        characterWeapon = new List<WeaponData>();

        bool txtIf;
        for (int i = 0; i < StaticGameData.WeaponDataList.Count; i++)
        {
            txtIf = PlayerStoreData.Instance.CanUseGun(StaticGameData.WeaponDataList[i].id, 0);

            if (txtIf)
            {
                characterWeapon.Add(StaticGameData.WeaponDataList[i]);
            }
        }

        for (int i = 0; i < characterWeapon.Count; i++)
        {
            GameObject tem = GamePool.spawn(ShopTaskItemPre);
            tem.transform.parent = ShopUiGrid.transform;

            if (i % 2 != 0)
            {
                tem.transform.localPosition = new Vector3((i + 2) / 2 * 274 - 415, -158, -10);
            }
            else
            {
                tem.transform.localPosition = new Vector3(((i + 1) / 2 + 1) * 274 - 415, 100, -10);
            }
            tem.transform.localRotation = new Quaternion(0, 0, 0, 0);
            tem.transform.localScale = new Vector3(1, 1, 1);

            if (shopTaskItemListClon != null)
            {
                shopTaskItemListClon.Add(tem);
            }

            shoptask = tem.GetComponent<ShopTaskItemCenter>();

            //超出拖动
            if (!(GameData.isGuid) && selectedGunID == characterWeapon[i].id)
            {
                newPosition.x = (-1) * (tem.transform.localPosition.x + 140);
            }

            WeaponDataToItem(characterWeapon[i], shoptask);
        }


        CommonFunction.ResetScrollView(tt, newPosition);

    }

    /// <summary>
    /// Fills a weapon tile: lights starGrade of the seven star icons, then shows one of three
    /// states. A locked weapon (LevelLock above the player's MaxLevel and not owned) gets the lock
    /// icon, no price, Buttonweapon2 with the requirement and Buttonweapon3 with ignoreLvPrice. An
    /// owned weapon shows level grade + 1, Buttonweapon4 labelled as equipped or not, and
    /// Buttonweapon5 with the Gold upgrade cost; that button is disabled once grade reaches
    /// power.Length - 1. A weapon that is unlocked but not owned shows the buy price and
    /// Buttonweapon1.
    /// </summary>
    void WeaponDataToItem(WeaponData weaponData, ShopTaskItemCenter shoptask)
    {
        //武器状态
        if (weaponData != null)
        {
            shoptask.wdata = weaponData;
            GameObjectUtil.hide(shoptask.Buttonweapon1.gameObject);
            GameObjectUtil.hide(shoptask.Buttonweapon2.gameObject);
            GameObjectUtil.hide(shoptask.Buttonweapon3.gameObject);
            GameObjectUtil.hide(shoptask.Buttonweapon4.gameObject);
            GameObjectUtil.hide(shoptask.Buttonweapon5.gameObject);

            shoptask.LockIcon.gameObject.SetActive(false);
            shoptask.LeftUp.gameObject.SetActive(false);

            shoptask.ItemPic.spriteName = "bg_" + weaponData.modelName;
            shoptask.ItemPic.MakePixelPerfect();
            // The icon is enlarged 1.6 times after being set to the sprite's size.
            shoptask.ItemPic.transform.localScale = shoptask.ItemPic.transform.localScale * 1.6f;

            shoptask.LeftUpPic.gameObject.SetActive(true);
            for (int i = 0; i < 7; i++)
            {
                shoptask.LeftUpStar[i].gameObject.SetActive(false);
            }
            // Stars are reset before the first starGrade are lit, so a refreshed tile keeps no
            // stars from an earlier draw.
            for (int i = 0; i < weaponData.starGrade; i++)
            {
                shoptask.LeftUpStar[i].gameObject.SetActive(true);
            }
            if (selectedGunID == weaponData.id)
            {
                CommonFunction.ChangeButtonStatus(shoptask.selected, "square_light");
            }
            else
            {
                CommonFunction.ChangeButtonStatus(shoptask.selected, "bg_circle_01");
            }

            // The lock compares against MaxLevel rather than Level, and an owned gun is never
            // shown locked.
            if (weaponData.LevelLock > PlayerStoreData.Instance.MaxLevel && PlayerStoreData.Instance.GetGun(weaponData.id) == null)//等级不够
            {
                shoptask.LockIcon.gameObject.SetActive(true);
                shoptask.LeftDownPic2.gameObject.SetActive(false);
                shoptask.LeftDownPic1.gameObject.SetActive(false);
                shoptask.LeftDown.gameObject.SetActive(false);
                shoptask.RightDown.gameObject.SetActive(false);

                GameObjectUtil.show(shoptask.Buttonweapon2.gameObject);
                GameObject tempLabel2 = GameObjectUtil.findChild(shoptask.Buttonweapon2.gameObject, "weapon_item_but_2_lab");
                UILabel btnLab1 = tempLabel2.GetComponent<UILabel>();
                btnLab1.text = StaticGameScripts.GetSceneScript("Innate").GetScript("ReqLvl") + weaponData.LevelLock;

                GameObjectUtil.show(shoptask.Buttonweapon3.gameObject);
                GameObject tempLabel = GameObjectUtil.findChild(shoptask.Buttonweapon3.gameObject, "weapon_item_but_3_lab");
                UILabel btnLab = tempLabel.GetComponent<UILabel>();
                btnLab.text = weaponData.ignoreLvPrice.ToString();
            }
            else //武器OK
            {
                CharacterArmData playerGun = PlayerStoreData.Instance.GetGun(weaponData.id);

                if (playerGun != null)
                {
                    if (weaponData.id == PlayerStoreData.Instance.SelectedChar.outfit.currentGunID)
                    {
                        shoptask.Buttonweapon4Lab.text = StaticGameScripts.GetSceneScript("Shop").GetScript("YiZhuangBei");
                    }
                    else
                    {
                        shoptask.Buttonweapon4Lab.text = StaticGameScripts.GetSceneScript("Shop").GetScript("ZhuangBei");
                    }

                    // Grade is zero-based against power: with power.Length 5, grade 4 is the top
                    // grade and shows Level: 5.
                    if (playerGun.grade == weaponData.power.Length - 1)//已满级
                    {
                        shoptask.LeftDownPic2.gameObject.SetActive(false);
                        shoptask.LeftDownPic1.gameObject.SetActive(false);
                        shoptask.LeftDown.gameObject.SetActive(false);

                        shoptask.RightDown.gameObject.SetActive(true);

                        shoptask.RightDown.text = "Level: " + (playerGun.grade + 1);

                        GameObjectUtil.show(shoptask.Buttonweapon4.gameObject);
                        shoptask.Buttonweapon5Pic.spriteName = "shop_blue_down";
                        shoptask.Buttonweapon5Lab.text = "已满级";
                        CommonFunction.ChangeButtonStatus(shoptask.Buttonweapon5, "shop_blue_down");
                        GameObjectUtil.show(shoptask.Buttonweapon5.gameObject);
                        GameUtil.disabledCollider(shoptask.Buttonweapon5.gameObject);
                    }
                    else
                    {
                        shoptask.LeftDownPic2.gameObject.SetActive(false);
                        shoptask.LeftDownPic1.gameObject.SetActive(true);
                        shoptask.LeftDown.gameObject.SetActive(true);
                        // The upgrade cost is indexed by the current grade, which is the same
                        // amount UpdateGun charges.
                        shoptask.LeftDown.text = weaponData.GetUpgradeGold(playerGun.grade).ToString();

                        shoptask.RightDown.gameObject.SetActive(true);

                        shoptask.RightDown.text = "Level: " + (playerGun.grade + 1);

                        GameObjectUtil.show(shoptask.Buttonweapon4.gameObject);
                        GameObjectUtil.show(shoptask.Buttonweapon5.gameObject);
                    }
                }
                else
                {
                    // payType 0 keeps the Gold icon (LeftDownPic1) and any other value keeps
                    // LeftDownPic2, matching the currency BuyGun charges.
                    if (weaponData.payType == 0)
                    {
                        shoptask.LeftDownPic2.gameObject.SetActive(false);
                    }
                    else
                    {
                        shoptask.LeftDownPic1.gameObject.SetActive(false);
                    }

                    shoptask.LeftDown.text = weaponData.Price.ToString();
                    Debug.Log(weaponData.Price.ToString() + "    " + weaponData.WeaponName);
                    shoptask.RightDown.gameObject.SetActive(false);
                    GameObjectUtil.show(shoptask.Buttonweapon1.gameObject);
                }
            }
        }
    }


    /// <summary>
    /// Relabels Buttonweapon4 on every live weapon tile as equipped or not by comparing each tile's
    /// weapon with the outfit's currentGunID. Tiles without weapon data or a Buttonweapon4 label
    /// are skipped.
    /// </summary>
    public void refreshChangeGunButtonStatus()
    {
        if (shopTaskItemListClon == null)
        {
            return;
        }
        int equipedGunId = PlayerStoreData.Instance.SelectedChar.outfit.currentGunID;
        for (int i = 0; i < shopTaskItemListClon.Count; i++)
        {
            // Destroyed Unity objects compare equal to null, so tiles destroyed by a redraw are
            // skipped here too.
            if (shopTaskItemListClon[i] == null)
            {
                continue;
            }
            ShopTaskItemCenter shopTaskItemCenter = shopTaskItemListClon[i].GetComponent<ShopTaskItemCenter>();
            if (shopTaskItemCenter == null || shopTaskItemCenter.wdata == null || shopTaskItemCenter.Buttonweapon4Lab == null)
            {
                continue;
            }
            WeaponData wdata = shopTaskItemCenter.wdata;
            if (wdata.id == equipedGunId)
            {
                shopTaskItemCenter.Buttonweapon4Lab.text = StaticGameScripts.GetSceneScript("Shop").GetScript("YiZhuangBei");
            }
            else
            {
                shopTaskItemCenter.Buttonweapon4Lab.text = StaticGameScripts.GetSceneScript("Shop").GetScript("ZhuangBei");
            }
        }
    }

    /// <summary>
    /// Buys a gun regardless of its level lock for ignoreLvPrice in Diamond, deducting at least 1.
    /// It then equips the gun on the selected character and bumps the weapon counter. Unlike
    /// BuyGun, it does not redraw any tile.
    /// </summary>
    public bool buyGunIgnoreLevel(WeaponData weaponData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        GuideManager.Instance.OnBuyGun();
        if (PlayerStoreData.Instance.Diamond >= weaponData.ignoreLvPrice)
        {
            CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,
                weaponData.ignoreLvPrice + "#越过等级购买武器" + weaponData.modelName + "#钻石");
            PlayerStoreData.Instance.Diamond -= Mathf.Max(1, weaponData.ignoreLvPrice);
            PlayerStoreData.Instance.BuyGun(weaponData.id);
            PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = weaponData.id;

            Counter.OnGetWeapon();

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Buys a gun at Price, in Gold for payType 0 and in Diamond otherwise, deducting at least 1,
    /// then equips it and bumps the weapon counter. On success, RefreshDescribe makes it the
    /// selected tile and redraws both it and the previously selected tile. On failure nothing
    /// changes and false is returned.
    /// </summary>
    public bool BuyGun(WeaponData weaponData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        GuideManager.Instance.OnBuyGun();
        if (weaponData.payType == 0)
        {
            if (PlayerStoreData.Instance.Gold >= weaponData.Price)
            {
                CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,
                weaponData.Price + "#购买武器" + weaponData.modelName + "#金币");
                PlayerStoreData.Instance.Gold -= Mathf.Max(1, weaponData.Price);
                PlayerStoreData.Instance.BuyGun(weaponData.id);
                PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = weaponData.id;

                Counter.OnGetWeapon();
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (PlayerStoreData.Instance.Diamond >= weaponData.Price)
            {
                CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,
                weaponData.Price + "#购买武器" + weaponData.modelName + "#钻石");
                PlayerStoreData.Instance.Diamond -= Mathf.Max(1, weaponData.Price);
                PlayerStoreData.Instance.BuyGun(weaponData.id);
                PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = weaponData.id;

                Counter.OnGetWeapon();

            }
            else
            {
                return false;
            }
        }

        // Passing only weaponData sends RefreshDescribe to its weapon branch.
        RefreshDescribe(null, null, null, weaponData, shoptask);
        return true;
    }

    /// <summary>
    /// Spends the Gold upgrade cost for the gun's current grade and raises the grade by one. GetGun
    /// is called again for each step, so the gun must already be owned. Example: at grade 2, the
    /// check, the recorded amount and the deduction all use GetUpgradeGold(2), and the grade
    /// becomes 3.
    /// </summary>
    public bool UpdateGun(WeaponData weaponData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        if (PlayerStoreData.Instance.Gold >= weaponData.GetUpgradeGold(PlayerStoreData.Instance.GetGun(weaponData.id).grade))
        {
            CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST,
                weaponData.GetUpgradeGold(PlayerStoreData.Instance.GetGun(weaponData.id).grade) + "#升级武器"
                    + weaponData.modelName + "#金币");
            PlayerStoreData.Instance.Gold -= Mathf.Max(1, weaponData.GetUpgradeGold(PlayerStoreData.Instance.GetGun(weaponData.id).grade));

            PlayerStoreData.Instance.GetGun(weaponData.id).grade++;

            Counter.OnWeaponLvlup();

            GuideManager.Instance.OnUpgradeGun();

            RefreshDescribe(null, null, null, weaponData, shoptask);
            return true;
        }
        else
        {
            Debug.Log("not enough money");
            return false;
        }
    }

    /// <summary>
    /// Equips a gun without charging, then relabels all weapon tiles; the selection highlight stays
    /// where it is.
    /// </summary>
    public void ChangeGun(WeaponData weaponData, GameObject btn, ShopTaskItemCenter shoptask)
    {
        PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = weaponData.id;
        refreshChangeGunButtonStatus();
    }

    /// <summary>
    /// Moves the selection highlight within one category. The first non-null argument among
    /// weaponData, sdata, idata and data, in that order, picks the category. That category's
    /// selected ID is set, the given tile is redrawn, and the tile of the previously selected ID is
    /// found by index in the category's list and redrawn too. The index lookup requires the grid
    /// for that category to be the one currently in shopTaskItemListClon.
    /// </summary>
    public void RefreshDescribe(ItemData data, SkillData sdata, InnateData idata, WeaponData weaponData, ShopTaskItemCenter shoptask)
    {
        if (weaponData != null)
        {
            // The old ID is saved first so the previous tile can still be found after the field
            // changes. When the old and new IDs match, the same tile is redrawn twice.
            int tempGunId = selectedGunID;
            selectedGunID = weaponData.id;
            WeaponDataToItem(weaponData, shoptask);
            for (int i = 0; i < characterWeapon.Count; i++)
            {
                if (characterWeapon[i].id == tempGunId)
                {
                    GameObject tem = shopTaskItemListClon[i];
                    ShopTaskItemCenter shoptask1 = tem.GetComponent<ShopTaskItemCenter>();
                    WeaponDataToItem(characterWeapon[i], shoptask1);
                }
            }
        }
        else if (sdata != null)
        {
            int tempSkillId = selectedSkillID;
            selectedSkillID = sdata.SkillID;
            SkillDataToItem(sdata, shoptask);
            for (int i = 0; i < characterSkills.Count; i++)
            {
                if (characterSkills[i].SkillID == tempSkillId)
                {
                    GameObject tem = shopTaskItemListClon[i];
                    ShopTaskItemCenter shoptask1 = tem.GetComponent<ShopTaskItemCenter>();
                    SkillDataToItem(characterSkills[i], shoptask1);
                }
            }
        }
        else if (idata != null)
        {
            int tempInnateId = selectedInnateID;
            selectedInnateID = idata.InnateID;
            // Innate data is fetched again at the stored level instead of using idata, so a tile
            // refreshed after an upgrade shows the new level.
            InnateDataToItem((StaticGameData.GetInnate(idata.InnateID, storedInnate.GetInnateLvl(idata.InnateID))), shoptask);

            for (int i = 0; i < innateIdList.Count; i++)
            {
                if (innateIdList[i] == tempInnateId)
                {
                    GameObject tem = shopTaskItemListClon[i];
                    ShopTaskItemCenter shoptask1 = tem.GetComponent<ShopTaskItemCenter>();
                    InnateDataToItem(StaticGameData.GetInnate(innateIdList[i], storedInnate.GetInnateLvl(innateIdList[i])), shoptask1);
                }
            }
        }
        else if (data != null)
        {
            int tempItemId = selectedItemID;
            selectedItemID = data.ItemID;
            PackageDataToItem(data, shoptask);
            for (int i = 0; i < charcaterItems.Count; i++)
            {
                if (charcaterItems[i].ItemID == tempItemId)
                {
                    GameObject tem = shopTaskItemListClon[i];
                    ShopTaskItemCenter shoptask1 = tem.GetComponent<ShopTaskItemCenter>();
                    PackageDataToItem(charcaterItems[i], shoptask1);
                }
            }
        }
    }
}
