/*
 * Temporarily replaces the main player with a hero holding a box weapon, then restores a hero
 * built from the selected character's current gun. GetBoxWeaponInfo is the entry point. It stores
 * the buff, hides the pause button, buys the experience weapon if it is not owned, and calls
 * GetGunToChangeHero, which shows a cover panel and rebuilds the player. Both rebuilds follow the
 * same path: despawn the main player, create a model with a controller and player components,
 * register it with the battle manager and camera, and resurrect it. TimeCounting then counts down
 * and calls RebackHero. The fields set in GetBoxWeaponInfo must be in place before any other
 * method runs.
 */
using UnityEngine;
using System.Collections;
using VelteLix;
using System.Collections.Generic;

public class HeroChangeGun : MonoBehaviour
{
    private string PlayerName = string.Empty;
    private string CurrWeaponName;
    private Transform CurrPlayerTransform;
    private int timeOfSceond;
    /// <summary>
    /// Supplies PlayerName, WeaponType and WeaponId to the swap, and is read again by BuildScript.
    /// </summary>
    private BoxWeaponBuff boxWeaponInfo;
    private GameObject MyPlayer;
    private GameObject btnPause;
    private static Dictionary<string, int> pg;

    public void GetBoxWeaponInfo(BoxWeaponBuff boxWeaponBuff)
    {
        MyPlayer = CommonFunction.getMainPlayer();
        // This name is kept so that RebackHero can rebuild the restored hero under the same base
        // name.
        PlayerName = boxWeaponBuff.PlayerName;
        boxWeaponInfo = boxWeaponBuff;
        btnPause = GameObject.Find("btnPause");
        // The pause button stays hidden for the whole swap and is shown again at the end of
        // RebackHero.
        btnPause.SetActive(false);

        // This check runs before the swap so that the removal flag is already set when
        // CreateModelAndInit reads it.
        CheckBoxWeaponWhetherHas();
        GetGunToChangeHero();
    }


    public void GetGunToChangeHero()
    {
        CreateTempCover();
        Debug.Log("创建 tempcover");
        // The current player's transform is captured before CreateModelAndInit despawns it, so the
        // new model can take its localPosition.
        CurrPlayerTransform = CommonFunction.getMainPlayer().transform;
        CreateModelAndInit();
    }
    private void CreateModelAndInit()
    {
        GameObject TempPlayer;
        // The near-zero time scale freezes scaled time during the rebuild. StartCoroutine runs
        // TimeCounting up to its first yield at once, so the scale is back to 1 before this method
        // returns.
        Time.timeScale = 0.00001f;
        DestoryHeroAnyThing();
        // For example, PlayerName "hero" and WeaponType "firegun" give "hero-firegun".
        string playerName = PlayerName + "-" + boxWeaponInfo.WeaponType;
        WeaponData data = StaticGameData.GetWeaponData(boxWeaponInfo.WeaponId); ;
        TempPlayer = CharacterModelManager.CreateNewCharacter(playerName, data);
        TempPlayer.transform.localPosition = CurrPlayerTransform.localPosition;
        CharacterModelManager.ChangeSameTypeGun(TempPlayer, data);
        SinglePlayerController singlCtrl = TempPlayer.AddComponent<SinglePlayerController>();
        LocalPlayerImp localPlayerImp = TempPlayer.AddComponent<LocalPlayerImp>();
        // Character data is looked up by the box weapon's id, while RebackHero uses the overload
        // without an argument.
        localPlayerImp.InitPlayer(PlayerStoreData.Instance.GetGamingCharData(boxWeaponInfo.WeaponId), true, false);
        singlCtrl.SetUse(localPlayerImp);
        HandOverToBattle(TempPlayer, singlCtrl);

        if (GameData.zombieCameraFollow != null)
        {
            GameData.zombieCameraFollow.player = TempPlayer.transform;
        }
        TempPlayer.GetComponent<LocalPlayerImp>().OnResurrectionWhenChangeGun();

        // The flag is set only when the experience weapon was bought just for this swap. The gun
        // is removed from the store and saved once, and the flag is cleared.
        if (GlobalPlayerInfo.instance.RemoveExperienceWeapon)
        {
            Debug.Log("删除武器保存数据");
            GlobalPlayerInfo.instance.RemoveExperienceWeapon = false;
            PlayerStoreData.Instance.RemoveGun(CsConst.ExperienceWeaponId);
            PlayerStoreData.Instance.SaveData();
        }

        StartCoroutine(TimeCounting());
    }

    IEnumerator TimeCounting()
    {
        Time.timeScale = 1.0f;
        // WaitForSeconds counts scaled time, so the time scale has to be restored first or this
        // wait would barely advance.
        yield return new WaitForSeconds(2);
        GameData.battleSceneNGUI.WeaponActive();
        // With a DurationTime of 3, the UI shows 3, 2, 1 and 0 one second apart. After the wait
        // that follows 0, leftSecond becomes -1 and RebackHero runs, which also ends the loop. A
        // negative DurationTime skips the loop, and RebackHero is not called.
        int leftSecond = CsConst.DurationTime;
        while (leftSecond >= 0)
        {
            GameData.battleSceneNGUI.WeaponSetTime(leftSecond);
            yield return new WaitForSeconds(1);
            leftSecond--;
            Debug.Log("leftSecond = " + leftSecond);
            
         
        
            if(leftSecond < 0)
            {
                RebackHero();
            }
           
        }
    }

    private void RebackHero()
    {
        Time.timeScale = 0.0001f;
        // The gun icon sprite is "bg_" followed by the model name of the selected character's
        // current gun.
        GameData.battleSceneNGUI.uiGunIcon.spriteName = "bg_" + StaticGameData.GetWeaponData(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID).modelName;
        CurrPlayerTransform = CommonFunction.getMainPlayer().transform;
        DestoryHeroAnyThing();
        string playerName = PlayerName;
        Debug.Log("modelName=" + PlayerName);
        int gunId = PlayerStoreData.Instance.SelectedChar.outfit.currentGunID;
        WeaponData data = StaticGameData.GetWeaponData(gunId);
        GameObject tempPlayer = CharacterModelManager.CreateNewCharacter(playerName + "-" + data.weaponType, data);
        // Here the position and components go on the model returned by ChangeSameTypeGun, not on
        // tempPlayer.
        GameObject model = CharacterModelManager.ChangeSameTypeGun(tempPlayer, data);
        model.transform.localPosition = CurrPlayerTransform.transform.localPosition;
        SinglePlayerController singlCtrl = model.AddComponent<SinglePlayerController>();
        LocalPlayerImp localPlayerImp = model.AddComponent<LocalPlayerImp>();
        localPlayerImp.InitPlayer(PlayerStoreData.Instance.GetGamingCharData(), true, false);
        singlCtrl.SetUse(localPlayerImp);
        HandOverToBattle(model, singlCtrl);


        if (GameData.zombieCameraFollow != null)
        {
            GameData.zombieCameraFollow.player = model.transform; ;
        }
        model.GetComponent<LocalPlayerImp>().OnResurrectionWhenChangeGun();
        Debug.Log("开始删除 武器");
        Time.timeScale = 1f;
        btnPause.SetActive(true);
        // Keeps the restored hero alive across scene loads.
        DontDestroyOnLoad(model);

    }

    /// <summary>
    /// The new hero takes the old one's place in the battle, as BattleSceneManager.changeWeapon
    /// hands it on: the fire button, the auto aim and the battle's end read it from there.
    /// </summary>
    private void HandOverToBattle(GameObject hero, SinglePlayerController singlCtrl)
    {
        BattleSceneManager manager = GameData.battleSceneManager;
        singlCtrl.enableAutoMoveFaceDir = manager.playerController.enableAutoMoveFaceDir;
        singlCtrl.fire = manager.playerController.fire;
        manager.player = hero;
        manager.playerController = singlCtrl;
    }

    /// <summary>
    /// Adds a single-hand gun component for flyingdisc and lance, and a fire-gun component for
    /// firegun. Every other type, listed or not, adds nothing.
    /// </summary>
    private void BuildScript(GameObject TempPlayer)
    {
        switch (boxWeaponInfo.WeaponType)
        {
            case "flyingdisc":
                TempPlayer.AddComponent<SingleHandGun>();
                break;
            case "firegun":
                TempPlayer.AddComponent<SingleHandFireGun>();
                break;
            case "lance":
                TempPlayer.AddComponent<SingleHandGun>();
                break;
            case "gatlin":
                break;
            case "rocket":
                break;
            case "sniperGun":
                break;
            case "submachineGun":
                break;
        }
    }

    private void DestoryHeroAnyThing()
    {
        // Returns the current main player to the pool instead of destroying it.
        VelteLix.GamePool.despawn(CommonFunction.getMainPlayer());
    }

    private void CreateTempCover()
    {
        // The cover is placed under the battle UI's main panel at a fixed spot and scale. Its
        // label shows the experience weapon's name.
        GameObject cover = GamePool.spawn("FunctionPanel/GetWeapoonAni", true);
        Debug.Log("cover=" + cover);
        cover.name = "TempCover";
        cover.transform.parent = GameData.battleSceneNGUI.mainPanel.transform;
        cover.transform.localPosition = new Vector3(505, -320, -5);
        cover.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        cover.transform.localRotation = new Quaternion(0, 0, 0, 0);
        cover.GetComponent<ShowChangeGun>().weaponInfo.GetComponentInChildren<UILabel>().text = StaticGameData.GetWeaponData(CsConst.ExperienceWeaponId).WeaponName;
    }

    private void DestroyTempCover()
    {
        // Finds the cover by the name "TempCover" that CreateTempCover gave it.
        GamePool.despawn(GameObject.Find("TempCover"));
    }

    private void CheckBoxWeaponWhetherHas()
    {
        
        // If the experience weapon is not owned, it is bought and flagged so that
        // CreateModelAndInit removes it again.
        if (!PlayerStoreData.Instance.HasGun(CsConst.ExperienceWeaponId))
        {
            GlobalPlayerInfo.instance.RemoveExperienceWeapon = true;
            PlayerStoreData.Instance.BuyGun(CsConst.ExperienceWeaponId);
        }
    }
}
