/*
 * Single-player battle handler that freezes the scene while the purchase, shop, pause or
 * weapon-switch panels open, and resumes it when the shop or purchase panel closes; Pause exposes
 * the protected OnPause.
 */
using UnityEngine;
using VelteLix;

public class SingleBattleEventHandler : BattleEventHandler
{

    protected override void OnBuyGold()
    {
        //单机模式下暂停
        SceneManager.PauseGame(true, 0f);
    }

    protected override void OnBuyDiamond()
    {
        //单机模式下暂停
        SceneManager.PauseGame(true, 0f);
    }

    public void Pause()
    {
        OnPause();
    }

    protected override void OnPause()
    {
        // Once the battle is marked finished, the pause call returns before freezing the scene or
        // showing the pause panel.
        if (SceneTalkManager.instance.isBattleFinished)
        {
            Debug.Log("BattleFinished OnPause return");
            return;
        }
        SceneManager.PauseGame(true, 0f);//单机模式下暂停
        BattlePauseMonoModule.instance.show();
        // On the NbPay channel, portrait autorotation turns on only when both StartBattleGame and
        // firstPlayGame are false; the agent's pause page opens either way.
        if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.NbPay)
        {
            if (!GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().StartBattleGame &&
                !PlayerStoreData.Instance.firstPlayGame)
            {
                Screen.autorotateToPortrait = true;
            }
            GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().UIPause91UIPage();
        }

    }

    protected override void OnOpenGunList()
    {
        // Switching is offered only with more than one gun; with one or none a message is pushed
        // and the game keeps running.
        if (PlayerStoreData.Instance.gunPack.Count > 1)
        {
            BattleGunShopMonoModule.instance.show();
            SceneManager.PauseGame(true, 0f);//单机模式下打开换武器界面时暂停
        }
        else
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("BattleScene").GetScript("ChangeGunList"), true, false, true);
        }
    }

    protected override void OnOpenShop()
    {
        //单机模式下暂停
        SceneManager.PauseGame(true, 0f);
        //打开商店界面

        BattleShopMonoModule.instance.show();

        GuideManager.Instance.OnEnterBattleShop();
    }
    public override void OnCloseShop()
    {
        base.OnCloseShop();
        SceneManager.PauseGame(false, 0f); //单机模式下关闭购买界面时恢复游戏
    }
    protected override void OnPurchasePanelClose()
    {
        SceneManager.PauseGame(false, 0f); //金币不足跳转到商店中购买返回，同时恢复战场
    }
}
