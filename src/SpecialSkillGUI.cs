/*
 * Builds and runs the battle skill and item buttons. LoadSkills gives the selected character its
 * skill through SpecialSkillsController and fills four item entries: three from the player's item
 * package and one fixed heal button. A package slot that holds the heal item is paired with that
 * button, so presses and counts show on both. Presses arrive through UIButtonMessage targets set
 * to this object; a press passes only while canUseSkill is set and lockSkill is clear, then sets
 * lockSkill and asks PlayerController to use the skill or item. The UpdateSkillButton and
 * UpdateItemButton coroutines enable buttons again once their skill is available.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

public class SpecialSkillGUI : MonoBehaviour
{
    /// <summary>
    /// This is set on each accepted press, and while it is true every skill and item press is
    /// refused.
    /// </summary>
    public bool lockSkill;

    public GameObject skillButtonPrefab;
    public GameObject itemButtonPrefab;
    /// <summary>
    /// Holds four entries: 0 to 2 for the item package slots and 3 for the fixed heal button. Awake
    /// creates the array, and AddItemSkillButton fills it lazily.
    /// </summary>
    private ItemButtonInteractive[] buttonInteractives;

    public bool canUseSkill = true;

    private List<GameObject> skillButtonList = new List<GameObject>();
    /// <summary>
    /// Only LoadSkills creates this, so ShowUI and everything else that reads it need LoadSkills to
    /// have run first.
    /// </summary>
    private Dictionary<int, SkillButton> skillButtonMap;

    private Vector2[] skillButtonPos = new Vector2[]{
        new Vector2(745,-696),
        new Vector2(730,-570),
        new Vector2(800,-450)
    };

    public bool ShowUI
    {
        get{
            // The getter is true when any skill or item button is active.
            bool isShow = false;
            foreach(SkillButton button in skillButtonMap.Values){
                if(button.gameObject.activeSelf)
                    isShow = true;
            }
            foreach(ItemButtonInteractive iter in buttonInteractives){
                if(iter != null && iter.button && iter.button.gameObject.activeSelf)
                    isShow = true;
            }
            return isShow;
        }

        set{
            foreach(SkillButton button in skillButtonMap.Values){
                button.gameObject.SetActive(value);
            }
            foreach(ItemButtonInteractive iter in buttonInteractives){
                if(iter != null && iter.button){
                    iter.button.gameObject.SetActive(value);
                }
            }
        }
    }

    private PlayerController playerController;
    private PlayerController PlayerController{
        get{
            if (playerController == null)
            {
                // Looked up on first use from the same GameObject.
                playerController = GetComponent<PlayerController>();
            }
            return playerController;
        }
    }

    private SpecialSkillsController skillController;

    void Awake()
    {
        buttonInteractives = new ItemButtonInteractive[4];
        // SpecialSkillsController must sit on the same GameObject, because loading and every press
        // go through it.
        skillController = GetComponent<SpecialSkillsController>();
    }

    void OnDestroy()
    {
        ClearSkillUIButtons();
    }
    public void ClearSkillUIButtons()
    {
        if(skillButtonMap != null && skillButtonMap.Values.Count > 0)
        {
            foreach(SkillButton button in skillButtonMap.Values)
            {
                if (button == null || button.gameObject == null)
                    continue;
                Debug.Log("SkillButton:" + button.gameObject);
                // Skill buttons are pooled and go back to the pool here, and the map is then
                // emptied.
                GamePool.despawn(button.gameObject);
            }
            skillButtonMap.Clear();
        }

        // Item buttons are only logged here, not despawned.
        if(buttonInteractives != null && buttonInteractives.Length > 0)
        {
            foreach(ItemButtonInteractive button in buttonInteractives)
            {
                if(button == null || button.button == null)
                    continue;
                Debug.Log("ItemButton:" + button.button.gameObject);
            }
        }
    }


    public ItemButton GetItemButtonUI(int index)
    {
        // Only package slots 0 to 2 are served; the heal button in entry 3 is never returned.
        if(index > 2 || index < 0)
            return null;
        if(buttonInteractives[index] == null)
            return null;
        return buttonInteractives[index].button;
    }






    public void LoadSkills()
    {
        Debug.Log("LoadSkills");
        skillButtonMap = new Dictionary<int, SkillButton>();
        LoadSkillButtons();
        LoadItemButtons();
    }

    public void ReloadItemSkill(int index, int itemID)
    {
        ItemData item = StaticGameData.GetItem(itemID);
        if(item == null) return;
        // If the slot held the heal item, its pairing is cleared first, and entry 2's button is
        // given the new item's ID and loses its link.
        if(buttonInteractives[index] != null && buttonInteractives[index].ItemID == SpecialSkillsController.HealItemID){
            buttonInteractives[index].altButton = null;
            buttonInteractives[2].button.itemSkillID = itemID;
            buttonInteractives[2].altButton = null;
        }
        AddItemSkillButton(item, index);

        // Loading the heal item pairs this slot with entry 2 in both directions, so both buttons
        // show presses and counts.
        if(itemID == SpecialSkillsController.HealItemID){
            buttonInteractives[2].altButton = buttonInteractives[index].button;
            buttonInteractives[index].altButton = buttonInteractives[2].button;
            buttonInteractives[2].button.itemSkillID = SpecialSkillsController.HealItemID;
        }
    }

    public void ResetItemNum(int itemID)
    {
        // The count comes from the player's stored item, and SetItemNumber passes it on to the
        // paired button as well.
        ItemButtonInteractive iter = GetItemButton(itemID);
        if(iter != null)
            iter.SetItemNumber(PlayerStoreData.Instance.GetItem(itemID).number);
    }

    public void UnloadItemSkill(int index, int itemID)
    {
        ItemData item = StaticGameData.GetItem(itemID);//普通道具
        if(item == null)
            return;
        
        // Unpair entry 2 when the heal item is removed.
        if(itemID == SpecialSkillsController.HealItemID){
            buttonInteractives[2].altButton = null;//父道具
        }

        // -1 marks the package slot empty; UnloadItem hides its button and drops its link.
        PlayerStoreData.Instance.itemPackage[index] = -1;//子道具
        buttonInteractives[index].UnloadItem();
    }

    #region 载入技能按钮及道具栏
    private void LoadSkillButtons()
    {
        int[] characterSkill = new int[]
        {
			5007,//bikini(ID:2) : bikini_attack_1
			5003,//workgirl(ID:3) : pege_attack_1
			5014 //police(ID:4) : junkfood_attack_1
        };
        // Character ID 1 gets no skill, and any other ID picks characterSkill[ID - 2], so only IDs
        // 2 to 4 fit the table.
        if(PlayerStoreData.Instance.selectedCharID != 1){
            SkillData skill = StaticGameData.GetSkillData(characterSkill[PlayerStoreData.Instance.selectedCharID - 2]);
            if(skill != null)
                skillController.AddSkill(skill, 1);
        }
    }

    private void CreateSkillButton(int id, int posIndex)
    {
        BattleSceneNGUI bsTalkScript = GameData.battleSceneNGUI;
        GameObject skillObject = NGUITools.AddChild(bsTalkScript.mainPanel.gameObject, skillButtonPrefab);
        skillObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
        skillObject.transform.localPosition = new Vector3(skillButtonPos[posIndex].x, skillButtonPos[posIndex].y, 0);
        skillObject.GetComponent<UIButtonMessage>().target = gameObject;

        SkillButton skillBtn  = skillObject.GetComponent<SkillButton>();
        skillBtn.skillID = id;
        skillBtn.skillIcon.spriteName = "bg_" + id + "_100";
        skillButtonMap.Add(id, skillBtn);
    }


    private void LoadItemButtons()
    {
        //父按钮
        AddItemSkillButton(StaticGameData.GetItem(SpecialSkillsController.HealItemID), 3);
        // The heal button in entry 3 is created first so that package slots holding the heal item
        // can link to it.
        for(int i = 0 ; i < 3 ; ++i)
        {
            ItemData item = StaticGameData.GetItem(PlayerStoreData.Instance.itemPackage[i]);
            // Slots whose stored ID gives no item are skipped.
            if(item == null)
                continue;
            AddItemSkillButton(item,  i);
            if(item.ItemID == SpecialSkillsController.HealItemID){
                // The two buttons are paired both ways so that OnButtonPress, SetItemNumber and
                // SetButtonAvaliable reach both.
                buttonInteractives[3].altButton = buttonInteractives[i].button;
                buttonInteractives[i].altButton = buttonInteractives[3].button;
                buttonInteractives[i].altButton.itemSkillID = SpecialSkillsController.HealItemID;//子按钮
            }
        }
    }

    private void AddItemSkillButton(ItemData item, int pos)
    {
        // Entries are created once and reused, and CreateItemButton also reuses its button on
        // reloads.
        if(buttonInteractives[pos] == null)
            buttonInteractives[pos] = new ItemButtonInteractive();
        buttonInteractives[pos].CreateItemButton(gameObject, itemButtonPrefab, item ,pos);
        // The item is registered with the skills controller on every call, reloads included.
        skillController.AddItemSkill(item);
    }
    #endregion


    private void OnSkillButtonPressed(GameObject button)
    {
        Debug.Log("OnSkillButtonPressed1:" + button.name);
        // The press is counted before any check, so refused presses are still recorded.
        CommonFunction.gamePointHandle(VelteLix.GamePointState.APPLY_SKILL_COUNT);
        SkillButton skillButton = button.GetComponent<SkillButton>();
        // lockSkill is set before TryUseSkill so that a second press in the meantime is refused.
        if(canUseSkill && !lockSkill && skillController.CanUseSkill(skillButton.skillID))
        {
            Debug.Log("OnSkillButtonPressed2:" + button.name);
            lockSkill = true;

            PlayerController.TryUseSkill(skillButton.skillID);
        }
    }


    //使用道具
    private void OnItemButtonPressed(GameObject button)
    {
        ItemButton itemButton = button.GetComponent<ItemButton>();
        Debug.Log("OnItemButtonPressed : enabled:" + enabled + " SkillID:" + itemButton.itemSkillID);

        // Heal presses and other item presses go to separate counters, and both are recorded
        // before the checks.
        if(itemButton.itemSkillID == SpecialSkillsController.HealItemID)
            CommonFunction.gamePointHandle(VelteLix.GamePointState.APPLY_HP_COUNT);
        else
            CommonFunction.gamePointHandle(VelteLix.GamePointState.APPLY_PROP_COUNT, itemButton.itemSkillID.ToString());

        if(!canUseSkill || lockSkill || !skillController.CanUseItem(itemButton.itemSkillID)) return;

        // This returns the owned count, after buying one if none are owned and funds allow; 0
        // means there is nothing to use.
        int rem = CheckItemSkillAvaliable(itemButton.itemSkillID);
        if(rem > 0)
        {
            // Disable the pressed button and its paired one until UpdateItemButton enables them
            // again.
            foreach(ItemButtonInteractive iter in buttonInteractives){
                if(iter != null && iter.button == itemButton){
                    iter.OnButtonPress();
                }
            }

            lockSkill = true;
            Debug.Log("itemButton.itemSkillID:" + itemButton.itemSkillID);
            PlayerController.TryUseItem(itemButton.itemSkillID);
        }
    }


    #region 旧系统，购买道具
    protected BattleSceneManager sceneManager;
    protected BattleSceneManager SceneManager
    {
        get{
            // Unity's null check; the manager is found by object name on first use.
            if (!sceneManager)
            {
                sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
            }
            return sceneManager;
        }
    }
    private int CheckItemSkillAvaliable(int itemID)
    {
        int rem = PlayerStoreData.Instance.GetItemNum(itemID);
        ItemData item = StaticGameData.GetItem(itemID);
        // Only an empty stock leads to a purchase, and any other count is returned unchanged.
        // BuyType 0 pays in gold and 1 in diamonds; any other type returns 0.
        if(rem == 0){
            if(item.BuyType == 0){
                // For example, 100 gold and a price of 30 leave 70 gold and one item bought, and
                // the method returns 1.
                if(PlayerStoreData.Instance.Gold >= item.Price){
                    PlayerStoreData.Instance.Gold -= item.Price;
                    PlayerStoreData.Instance.BuyItem(item.ItemID, 1);
                    rem++;
                }
                else{
                    // When funds are short, set the global buy type, pause the game and open the
                    // money purchase flow; rem stays 0, so the press does nothing more.
                    GameData.buyTypeGlobal = BuyType.BattleSenceBuyeMoney;
                    SceneManager.PauseGame(true, 0);
                    CommonFunction.buyMoney(false);
                }
            }
            else if(item.BuyType == 1){
                if(PlayerStoreData.Instance.Diamond >= item.Price)
                {
                    PlayerStoreData.Instance.Diamond -= item.Price;
                    PlayerStoreData.Instance.BuyItem(item.ItemID, 1);
                    rem++;
                }
                else
                {
                    GameData.buyTypeGlobal = BuyType.BattleSenceBuyeMoney;
                    SceneManager.PauseGame(true, 0);
                    CommonFunction.buyMoney(true);
                }
            }
        }
        return rem;
    }
    public  void NotEnoughDFIBorads(bool NoGold = false, bool NoDiamond = false)
    {
        // A pooled panel placed under the object named MainPanel at a fixed local position.
        GameObject GetTokenButton = GamePool.spawn("SelectHero/NotEnoughTokenPanel", true);
        GetTokenButton.transform.parent = GameObject.Find("MainPanel").transform;
        GetTokenButton.transform.localPosition = new Vector3(500, -360, -400);
        GetTokenButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        GetTokenButton.transform.localRotation = new Quaternion(0, 0, 0, 0);
        NotEnoughTokenPanel NotEnoughTokenPanelScript = GetTokenButton.GetComponent<NotEnoughTokenPanel>();
        NotEnoughTokenPanelScript.NotTokenStr.lineWidth = 330;
        NotEnoughTokenPanelScript.NotTokenStr.multiLine = true;
        // If both flags are set, the diamond text wins because it is assigned last; if neither is
        // set, the text stays as it was.
        if(NoGold)
        {
            NotEnoughTokenPanelScript.NotTokenStr.text = StaticGameScripts.GetSceneScript("Shop").GetScript("NoGold");
        }
        if(NoDiamond)
        {
            NotEnoughTokenPanelScript.NotTokenStr.text = StaticGameScripts.GetSceneScript("Shop").GetScript("NoDiamond");
            
        }
    }
    #endregion


    public IEnumerator UpdateSkillButton(SkillBase skill)
    {
        // Skills without a button in the map are ignored.
        if(skillButtonMap == null || !skillButtonMap.ContainsKey(skill.SkillID)) yield break;
        SkillButton button = skillButtonMap[skill.SkillID];
        button.IsEnable = false;
        // Each frame, the cooldown and duration fractions go to the button until the skill is
        // available, and then the button is enabled again.
        while(!skill.Avaliable)
        {
            button.CD = skill.CDPercentage;
            button.Duration = skill.DurationPercentage;
            yield return new WaitForEndOfFrame();
        }
        button.IsEnable = true;
    }
    public IEnumerator UpdateItemButton(ItemSkillBase itemSkill)
    {
        // Polls twice a second; the button is then found by matching the skill's SkillID against
        // each entry's item ID.
        while(itemSkill != null && !itemSkill.Avaliable)
            yield return new WaitForSeconds(0.5f);
        if(itemSkill != null){
            ItemButtonInteractive button = GetItemButton(itemSkill.SkillID);
            if(button != null){
                button.SetButtonAvaliable();
            }
        }
    }





    private ItemButtonInteractive GetItemButton(int itemID){
        // Returns the first match in entry order, so a package slot holding the heal item is found
        // before entry 3, and its altButton carries updates to the other button.
        foreach(ItemButtonInteractive button in buttonInteractives){
            if(button != null && button.ItemID == itemID)
                return button;
        }
        return null;
    }

    /// <summary>
    /// Pairs an item button with an optional alt button so that press, count and availability
    /// changes reach both.
    /// </summary>
    private class ItemButtonInteractive
    {
        public ItemButton button;
        public ItemButton altButton;
        public int ItemID{
            get{
                // This reads the button's itemSkillID, so an entry needs a button before ItemID is
                // used.
                return button.itemSkillID;
            }
        }

        private static Vector2[] itemButtonPos = new Vector2[]{
        new Vector2(745,-696),
        new Vector2(730,-570),
        new Vector2(800,-450),
        new Vector2(56,-394)/*红蛋*/
    };

        public void CreateItemButton(GameObject skillController, GameObject buttonPrefab, ItemData itemData ,int index)
        {
            BattleSceneNGUI bsTalkScript = SceneTalkManager.instance.battleSceneNGUI;
            if(button == null){
                    // The first load takes the pre-placed button at index from BattleSceneNGUI,
                    // shows it and sends its messages to the given object.
                    ItemButton prefabItemButton = bsTalkScript.itemButtonList[index];//按钮的设置在BattleSceneNGUI中
                    prefabItemButton.gameObject.SetActive(true);
                    prefabItemButton.GetComponent<UIButtonMessage>().target = skillController;
                    button = prefabItemButton;
                button.duration = itemData.Duration;

                CharacterItemData charItemData = PlayerStoreData.Instance.GetItem(itemData.ItemID);
                // The count is 0 when the player owns none, and the last argument is true for
                // gold-priced items.
                button.SetItemButton(
                    itemData.ItemID, 
                    "bg_" + itemData.ItemID + "_100", 
                    charItemData == null ? 0 : charItemData.number,
                    itemData.Price,
                    itemData.BuyType == 0);
            }
            else{
                // Later loads reuse the same button, refreshing its icon, count and price and
                // showing it again.
                CharacterItemData charItemData = PlayerStoreData.Instance.GetItem(itemData.ItemID);
                button.SetItemButton(
                    itemData.ItemID, 
                    "bg_" + itemData.ItemID + "_100", 
                    charItemData == null ? 0 : charItemData.number,
                    itemData.Price,
                    itemData.BuyType == 0);
                button.gameObject.SetActive(true);
            }
        }

        public void OnButtonPress(){
            button.IsEnable = false;
            if(altButton){
                altButton.IsEnable = false;
            }
        }
        public void SetItemNumber(int num)
        {
            button.Number = num;
            if(altButton){
                altButton.Number = num;
            }
        }
        public void SetButtonAvaliable()
        {
            if(button){
                button.IsEnable = true;
            }
            if(altButton){
                altButton.IsEnable = true;
            }
        }

        public void UnloadItem()
        {
            // Drop the pairing and hide the button; the entry and its button stay for a later
            // reload.
            altButton = null;
            button.gameObject.SetActive(false);
        }
    }
}
