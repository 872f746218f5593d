/*
 * Drives the pay-to-unlock dialog. Start localizes the two button labels and wires cancel to close
 * the panel. One of the ConvertTo methods, called by EndlessUnlock right after spawning, fills in
 * the prompt and binds the confirm button to IPayForUnlockAgent.PayMoneyForUnlockScene. Confirming
 * sends the purchase and then returns the panel to the pool.
 */
using UnityEngine;
using VelteLix;

public class PayForUnlockBasis : MonoBehaviour
{
    public GameObject ImgSure;
    public GameObject ImgCannel;
    public UILabel ShowInfo;

    void Start()
    {
        ImgSure.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("Sure");
        ImgCannel.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("Cancel");
        UIEventListener.Get(ImgCannel).onClick = ClosePanel;
    }

    public void ConvertToEndlessPanel(int PayCount)
    {
        // The localized string's {0} receives PayCount, e.g. 5.
        string showInfoText = string.Format(StaticGameScripts.GetSceneScript("MainMenu").GetScript("UnlockEndlessPayStr"), PayCount);
        ShowInfo.text = showInfoText;
        if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.XiaoMiPay)
            showInfoText = System.Guid.NewGuid().ToString();
        // Assigning onClick replaces any handler left on the button by an earlier use of this
        // pooled panel.
        UIEventListener.Get(ImgSure).onClick = (g) =>
        {
            string payStr = StaticGameScripts.GetSceneScript("MainMenu").GetScript("UnlockEndlessStr");
            // Item "0" marks the endless unlock, and the UnlockEndlessStr text is sent as the
            // description. An active object named IPayForUnlockAgent must exist.
            GameObject.Find("IPayForUnlockAgent").GetComponent<IPayForUnlockAgent>().PayMoneyForUnlockScene(PayCount.ToString(), payStr, "0");

            ClosePanel(ImgCannel);
        };
    }

    public void ConvertToAssignPanel(int PayCount)
    {
        string showInfoText = string.Format(StaticGameScripts.GetSceneScript("MainMenu").GetScript("UnlockAssignPayStr"), PayCount);
        ShowInfo.text = showInfoText;
        // On XiaoMi the description sent to the agent becomes a fresh GUID; the label still shows
        // the prompt.
        if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.XiaoMiPay)
            showInfoText = System.Guid.NewGuid().ToString();
        UIEventListener.Get(ImgSure).onClick = (g) =>
        {
            GameObject.Find("IPayForUnlockAgent").GetComponent<IPayForUnlockAgent>().PayMoneyForUnlockScene(PayCount.ToString(), showInfoText, "1");

            ClosePanel(ImgCannel);
        };
    }

    /// <summary>
    /// The button argument is ignored; the whole panel goes back to GamePool.
    /// </summary>
    private void ClosePanel(GameObject button)
    {
        GamePool.despawn(gameObject);
    }
}
