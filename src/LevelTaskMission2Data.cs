/*
 * Holds the texts, pictures and shop target for the second level-task promotion window, which
 * TaskStringAll.ShowLevelTaskMission2 copies into labels; the button captions fall back to the
 * "Global" table.
 */
using VelteLix;
using UnityEngine;

public class LevelTaskMission2Data
{
    private string _bigTitle2;
    private string btnSureStr2;
    private string btnImmBuyStr2;

    public string BigTitle2
    {
        get { return _bigTitle2; }
        set { _bigTitle2 = value; }
    }

    public string BtnSureStr2
    {
        get
        {
            // Loads the "Global" Start text only when nothing was assigned, so a value set through
            // the setter wins.
            if (string.IsNullOrEmpty(btnSureStr2))
            {
                btnSureStr2 = StaticGameScripts.GetSceneScript("Global").GetScript("Start");
            }
            return btnSureStr2;
        }
        set { btnSureStr2 = value; }
    }

    public string BtnImmBuyStr2
    {
        get
        {
            // Unlike BtnSureStr2, this getter reloads the "Global" Buy text on every read, so a
            // value passed to the setter is replaced on the next get.
            btnImmBuyStr2 = StaticGameScripts.GetSceneScript("Global").GetScript("Buy");
            return btnImmBuyStr2;
        }
        set { btnImmBuyStr2 = value; }
    }

    public string FailItemName { get; set; }
    public string TokenCount2 { get; set; }
    public string ItemDes { get; set; }
    public Texture TuiGuangItemPic2 { get; set; }
    public Texture TokenPic2 { get; set; }
    public GameObject PanelSelf { get; set; }
    public int TuijianID { get; set; }
    public ShopCategory ShopCategory { get; set; }

    /// <summary>
    /// Only enables the position tween; the panel is not activated or deactivated here, and
    /// CloseWindow just moves it to y = 1800.
    /// </summary>
    public void OpenWindow()
    {
        PanelSelf.GetComponent<TweenPosition>().enabled = true;
    }

    public void CloseWindow()
    {
        PanelSelf.transform.localPosition = new Vector3(0f, 1800f, -220f);
    }
}
