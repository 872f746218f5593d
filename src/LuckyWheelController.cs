using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

/// <summary>
/// Sits on the lucky wheel ("Wheel"). It fills the wheel's slots with prizes from the TurnTable
/// table and keeps that list in LuckWheelData.xml, spins to a prize drawn by odds, and hands the
/// prize over through the scene's BoutiqueSettlement. A luck boost shields the level 1 prizes, so
/// they cannot be won while it is on.
/// </summary>
public class LuckyWheelController : MonoBehaviour
{
    //每个格子的奖品图片和数量，按格子顺序
    public UITexture[] cellTextures;
    public UILabel[] cellLabels;
    //每个格子被屏蔽时显示的图标
    public GameObject[] cellShields;
    //每个格子从TurnTable的哪个等级抽奖品
    public int[] cellLevels = { 1, 1, 1, 2, 2, 3, 3, 4 };
    //转盘上的气泡
    public GameObject luckBubbles;
    //抽奖消耗显示
    public GameObject CoujiangPayNum;
    //提升幸运提示
    public GameObject LabGiveMeLucky;
    //刷新按钮
    public GameObject btnUpdate;
    //转动时不能点的其它按钮
    public GameObject[] otherButtons;
    //转动时间和圈数
    public float rotateTime = 3f;
    public int rotateRounds = 5;

    private List<TempItem> _items = new List<TempItem>();
    private bool _improveLuck = false;
    private bool _rotating = false;
    private BoutiqueSettlement _settlement;
    private BoutiqueChecker _checker;
    private ProductionBoutiques _production;
    private BoutiqueStoreHouseManager _houseManager;

    void Start()
    {
        GameObject luckGo = GameObject.Find("LuckWheel");
        _settlement = luckGo.GetComponent<BoutiqueSettlement>();
        _checker = luckGo.GetComponent<BoutiqueChecker>();
        _production = luckGo.GetComponent<ProductionBoutiques>();
        _houseManager = luckGo.GetComponent<BoutiqueStoreHouseManager>();

        // The saved list is kept until the player pays for a new one; the first visit draws one.
        _items = _houseManager.LoadSavedList();
        if (_items.Count != cellCount)
        {
            _items = DrawList();
            _production.SaveTempItemToXml(_items);
        }
        _improveLuck = _houseManager.IsShiedState;
        StartNewDay();
        if (luckBubbles != null)
        {
            luckBubbles.SetActive(!_improveLuck);
        }
        ShowList();
    }

    private int cellCount
    {
        get { return cellLevels.Length; }
    }

    #region list

    /// <summary>
    /// Pays 2 diamonds and draws a new list; the luck boost stays as it was.
    /// </summary>
    public void UpdateBoutiqueList(bool getLuck)
    {
        if (_rotating)
        {
            return;
        }
        _settlement.AreYouUpDateWheel();
        _items = DrawList();
        _improveLuck = getLuck;
        ApplyShield();
        _production.SaveTempItemToXml(_items);
        ShowList();
        PlayerStoreData.Instance.SaveData();
    }

    /// <summary>
    /// Turns the luck boost on or off: shields the level 1 prizes and stops the bubbles on the
    /// wheel while it is on.
    /// </summary>
    public void ImproveLuckState(bool changeState)
    {
        _improveLuck = changeState;
        ApplyShield();
        _production.SaveTempItemToXml(_items);
        ShowList();
    }

    private void ApplyShield()
    {
        foreach (TempItem item in _items)
        {
            item.IsShield = _improveLuck && item.Level == 1;
        }
        if (luckBubbles != null)
        {
            luckBubbles.SetActive(!_improveLuck);
        }
    }

    /// <summary>
    /// One prize per slot, drawn by odds from the slot's level. Prizes the settlement cannot give
    /// (CanGive) are never put on; prizes the player has finished (IsFinished) and prizes already on
    /// the wheel are left out while others remain.
    /// </summary>
    private List<TempItem> DrawList()
    {
        List<TempItem> list = new List<TempItem>();
        Dictionary<int, List<TempItem>> levelItems = new Dictionary<int, List<TempItem>>();
        for (int i = 0; i < cellCount; i++)
        {
            int level = cellLevels[i];
            if (!levelItems.ContainsKey(level))
            {
                levelItems.Add(level, _production.GetAssignLevelTempItem(level.ToString()).FindAll(CanGive));
            }
            List<TempItem> candidates = new List<TempItem>();
            foreach (TempItem item in levelItems[level])
            {
                if (!IsFinished(item) && !ContainsId(list, item.Id))
                {
                    candidates.Add(item);
                }
            }
            if (candidates.Count == 0)
            {
                candidates = levelItems[level];
            }
            TempItem drawn = DrawByOdds(candidates);
            if (drawn == null)
            {
                continue;
            }
            TempItem cell = Copy(drawn);
            cell.PositionNumber = i;
            list.Add(cell);
        }
        return list;
    }

    /// <summary>
    /// Whether the player has nothing more to get from a prize. Items (main type 2) can always be
    /// had again, and a talent not learned yet is still to be had; the rest is asked of
    /// BoutiqueChecker.CheckEndBoutique.
    /// </summary>
    private bool IsFinished(TempItem item)
    {
        if (item.MainType == 2)
        {
            return false;
        }
        if (item.MainType == (int)BuyMainType.Innate && PlayerStoreData.Instance.GetInnate(item.Type) == null)
        {
            return false;
        }
        return _checker.CheckEndBoutique(item);
    }

    /// <summary>
    /// Whether BoutiqueSettlement.ReturnPackage can hand the prize over: it raises a skill only for
    /// one of the first four heroes that has learned it, so a skill none of them has gives nothing.
    /// </summary>
    private static bool CanGive(TempItem item)
    {
        if (item.MainType != (int)BuyMainType.Skill)
        {
            return true;
        }
        CharacterStoreData[] heroes = PlayerStoreData.Instance.charData;
        for (int i = 0; i < 4 && i < heroes.Length; i++)
        {
            if (heroes[i].HasSkill(item.Type))
            {
                return true;
            }
        }
        return false;
    }

    private static bool ContainsId(List<TempItem> list, int id)
    {
        foreach (TempItem item in list)
        {
            if (item.Id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Draws one of the items, each weighted by its Odds; null when there are none.
    /// </summary>
    public static TempItem DrawByOdds(List<TempItem> items)
    {
        if (items == null || items.Count == 0)
        {
            return null;
        }
        float total = 0;
        foreach (TempItem item in items)
        {
            total += item.Odds;
        }
        float roll = Random.Range(0f, total);
        foreach (TempItem item in items)
        {
            roll -= item.Odds;
            if (roll < 0)
            {
                return item;
            }
        }
        return items[items.Count - 1];
    }

    private static TempItem Copy(TempItem source)
    {
        TempItem item = new TempItem();
        item.Id = source.Id;
        item.Level = source.Level;
        item.MainType = source.MainType;
        item.Type = source.Type;
        item.Odds = source.Odds;
        item.ValueNumber = source.ValueNumber;
        item.Image = source.Image;
        item.ItemBack = source.ItemBack;
        item.IsShield = source.IsShield;
        item.PositionNumber = source.PositionNumber;
        return item;
    }

    private void ShowList()
    {
        for (int i = 0; i < _items.Count && i < cellCount; i++)
        {
            TempItem item = _items[i];
            if (cellTextures != null && i < cellTextures.Length && cellTextures[i] != null)
            {
                cellTextures[i].mainTexture = _houseManager.LoadBoutiquePic(item);
            }
            if (cellLabels != null && i < cellLabels.Length && cellLabels[i] != null)
            {
                cellLabels[i].text = "X" + item.ValueNumber;
            }
            if (cellShields != null && i < cellShields.Length && cellShields[i] != null)
            {
                cellShields[i].SetActive(item.IsShield);
            }
        }
    }

    #endregion

    #region buttons

    /// <summary>
    /// Turns the update button's collider on or off, and shows it greyed while off.
    /// </summary>
    public void UpdateBtnDisable(bool enable)
    {
        if (btnUpdate == null)
        {
            return;
        }
        BoxCollider box = btnUpdate.GetComponent<BoxCollider>();
        if (box != null)
        {
            box.enabled = enable;
        }
        UISprite sprite = btnUpdate.GetComponentInChildren<UISprite>();
        if (sprite != null)
        {
            sprite.color = enable ? Color.white : Color.gray;
        }
    }

    /// <summary>
    /// While locked, the other buttons of the wheel take no clicks.
    /// </summary>
    public void EnableOtherButton(bool isLock)
    {
        if (otherButtons == null)
        {
            return;
        }
        foreach (GameObject btn in otherButtons)
        {
            if (btn == null)
            {
                continue;
            }
            BoxCollider box = btn.GetComponent<BoxCollider>();
            if (box != null)
            {
                box.enabled = !isLock;
            }
        }
    }

    private void EnablePlayButton()
    {
        GameObject btnPlay = GameObject.Find("btnPlay");
        if (btnPlay != null && btnPlay.GetComponent<BoxCollider>() != null)
        {
            btnPlay.GetComponent<BoxCollider>().enabled = true;
        }
    }

    #endregion

    #region draw

    /// <summary>
    /// One draw. The free draw of the day is used first; otherwise it costs 5 diamonds, and 5 more
    /// with the luck boost on. The caller has checked the diamonds.
    /// </summary>
    public void WheelRotateStart()
    {
        if (_rotating || _items.Count == 0)
        {
            return;
        }
        if (_settlement.settlement.FreeLotteryNumber == 1)
        {
            _settlement.ClearFreeLotteyNum();
        }
        else
        {
            _settlement.AreYouPayChouJiang();
            if (_improveLuck)
            {
                _settlement.AreYouPayImproveLuck();
            }
        }
        PlayerStoreData.Instance.SaveData();
        StartDraw();
    }

    /// <summary>
    /// A draw paid with an extra chance won on an earlier draw.
    /// </summary>
    public void UseAdditionalNum()
    {
        if (_rotating || _items.Count == 0)
        {
            return;
        }
        SettlementNeedData needData = _settlement.settlement;
        int num;
        if (!_checker.CheckExtraLotteryNum(needData, out num) || num < 0)
        {
            return;
        }
        needData.ExtraLotteryNumber--;
        _production.SaveSettlementNeedData(needData);
        StartDraw();
    }

    private void StartDraw()
    {
        List<TempItem> canWin = new List<TempItem>();
        foreach (TempItem item in _items)
        {
            if (!item.IsShield)
            {
                canWin.Add(item);
            }
        }
        if (canWin.Count == 0)
        {
            canWin = _items;
        }
        TempItem prize = DrawByOdds(canWin);
        int cell = _items.IndexOf(prize);
        EnableOtherButton(true);
        UpdateBtnDisable(false);
        StartCoroutine(Rotate(cell, prize));
    }

    /// <summary>
    /// Turns the wheel about z several rounds and stops with the prize's slot at the top; slot i
    /// sits i * 360 / slots degrees round from slot 0.
    /// </summary>
    private IEnumerator Rotate(int cell, TempItem prize)
    {
        _rotating = true;
        float startAngle = transform.localEulerAngles.z % 360f;
        float endAngle = 360f * rotateRounds + cell * 360f / cellCount;
        float time = 0;
        while (time < rotateTime)
        {
            time += Time.deltaTime;
            float t = Mathf.Clamp01(time / rotateTime);
            // Eases out: fast at the start, slowing to a stop on the slot.
            float eased = 1 - (1 - t) * (1 - t) * (1 - t);
            transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(startAngle, endAngle, eased));
            yield return null;
        }
        transform.localEulerAngles = new Vector3(0, 0, endAngle % 360f);
        _rotating = false;
        OnDrawEnd(prize);
    }

    private void OnDrawEnd(TempItem prize)
    {
        BoutiqueByBuyCar(prize, false);
        _settlement.RecordLotteryNumber();
        int integral = _settlement.settlement.Integral;
        _settlement.RecordIntegralAndSave(_improveLuck);
        // The points wrap after a full round, which completes the points task.
        if (_settlement.settlement.Integral < integral)
        {
            _settlement.ShowTaskPrize();
        }
        _settlement.GetExtraLottery();
        CountDraw();
        PlayerStoreData.Instance.SaveData();
        UpdateBtnDisable(true);
        EnablePlayButton();
        if (CoujiangPayNum != null)
        {
            CoujiangPayNum.SetActive(true);
        }
        if (LabGiveMeLucky != null)
        {
            LabGiveMeLucky.SetActive(true);
        }
    }

    /// <summary>
    /// Counts the draw against the day's cap.
    /// </summary>
    private void CountDraw()
    {
        StartNewDay();
        PlayerStoreData.Instance.LastDayLuckyWheelCount++;
    }

    /// <summary>
    /// The day's count starts again on a new day.
    /// </summary>
    private void StartNewDay()
    {
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerStoreData.Instance.LastLuckyWheelDay != today)
        {
            PlayerStoreData.Instance.LastLuckyWheelDay = today;
            PlayerStoreData.Instance.LastDayLuckyWheelCount = 0;
        }
    }

    /// <summary>
    /// The prize still to be given: null when the player has already finished it.
    /// </summary>
    public TempItem CheckEndBoutiqueDone(TempItem prize)
    {
        if (prize == null || IsFinished(prize))
        {
            return null;
        }
        return prize;
    }

    /// <summary>
    /// Gives the prize and shows it in the first won-prize box; a prize the player already owns
    /// comes back as money. The points prize keeps the other buttons locked until its notice
    /// closes.
    /// </summary>
    public void BoutiqueByBuyCar(TempItem prize, bool isTaskPrize)
    {
        if (prize == null)
        {
            return;
        }
        PrizeData refund = _settlement.ReturnPackage(prize);
        PlayerStoreData.Instance.SaveData();
        if (!isTaskPrize)
        {
            EnableOtherButton(false);
        }
        LuckGetItem[] boxes = _settlement.luckGetItemList;
        if (boxes == null || boxes.Length == 0 || boxes[0] == null || boxes[0].rootGo == null)
        {
            return;
        }
        LuckGetItem box = boxes[0];
        box.rootGo.SetActive(true);
        if (refund != null)
        {
            box.NumLabel.text = "X" + refund.Num;
            box.boutiqueTexture.mainTexture = SceneTools.LoadResources("Texture/LuckWheel/" + (refund.Type == Prizetype.Gold ? "bg_gold" : "bg_diamond")) as Texture;
        }
        else
        {
            box.NumLabel.text = "X" + prize.ValueNumber;
            box.boutiqueTexture.mainTexture = _houseManager.LoadBoutiquePic(prize);
        }
    }

    #endregion
}
