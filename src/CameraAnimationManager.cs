/*
 * Plays a per-map intro camera clip at the start of a battle, shows mission text alongside it and
 * draws a button that cuts the clip short. startPlayAnimation must run first: it clears _isDone,
 * reads the current map id and resets the warning text. PlayCameraAnimation then looks up the clip
 * named after that map id. While the clip runs, the follow camera is switched off and the field of
 * view is narrowed. Either the button in OnGUI or the OnPlayDone coroutine puts both back and
 * tells the battle UI to show its warning, and _isDone makes sure that only the first of the two
 * sends those notifications.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
using VelteLix;
public class CameraAnimationManager : MonoBehaviour  
{
    public List<AnimationClip> cameraAn;    
    private GlobalPlayerInfo globalPlayer;
    private int mapid;
    public  float length;
    public string warnWords;
    public GamePlayMode mapType;
    /// <summary>
    /// Starts true, so OnGUI draws nothing until startPlayAnimation clears it. It is set back to
    /// true by whichever ends the intro first, the skip button or OnPlayDone.
    /// </summary>
    private bool _isDone = true;
    private AnimationClip animationClip;
    private Rect Range;

    #region 士兵来袭画面
    /// <summary>
    /// Set by CreateButton once a clip starts playing, and cleared by DestroyButton when the player
    /// skips.
    /// </summary>
    bool drawButton;
    /// <summary>
    /// Collect mode shows its first message for this value minus one second and its second message
    /// at this value. startPlayAnimation sets it to 12, so the first message lasts 11 s and the
    /// second appears at 12 s.
    /// </summary>
    public float timeInterval;
    /// <summary>
    /// Field of view from before the intro, saved in PlayCameraAnimation and restored by both the
    /// skip button and OnPlayDone.
    /// </summary>
    float _fieldOfView = 54f;
    #endregion



    public void startPlayAnimation()
    {
        _isDone = false;

        globalPlayer = GlobalPlayerInfo.instance;


        // Caching the map id here lets PlayCameraAnimation find the clip "Camera Animation" +
        // mapid, so this method has to run before that one.
        mapid = globalPlayer.currentMapID;

        // Cleared so that a mode GetIsplayBySceneType does not cover leaves no text from an
        // earlier run, and no mission message is shown.
        warnWords = String.Empty;
        drawButton = false;
 
        timeInterval = 12f;
    }



    void OnGUI()
    {
        // True before startPlayAnimation and after the intro has ended, so the skip button exists
        // only while an intro is in progress.
        if (_isDone)
        {
            return;   //Hide Button
        }

        if (drawButton)
        {
            GUI.skin.button.fontSize = (int)CsGUI.CY(30);

            if (GUI.Button(CsGUI.CRect(845, 670, 120, 55, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("CollectWordClick")))
            {
                // Skip path: stops the clip and undoes what PlayCameraAnimation changed, namely
                // the follow camera and the field of view. It then notifies the UI. Setting
                // _isDone makes OnPlayDone, which is still waiting, skip its own notification.
                animation.Stop();
                DestroyButton();
                if (GameData.zombieCameraFollow != null)
				GameData.zombieCameraFollow.enabled = true;
                Camera.mainCamera.fieldOfView = _fieldOfView;
				GameData.battleSceneNGUI.GetComponent<GameStartOnLoad>().DisplayShowWarn();
                GameData.battleSceneNGUI.SendMessage("IsShowWarn", SendMessageOptions.DontRequireReceiver);
				_isDone = true;
            }
        }
    }

    /// <summary>
    /// Picks the mission text for the mode. Defend and any unlisted mode leave warnWords unchanged,
    /// which after startPlayAnimation means empty. Collect gets only its first message here, and
    /// ShowTowWarn shows the second.
    /// </summary>
    void GetIsplayBySceneType(GamePlayMode maptype)
    {
        mapType = maptype;
        switch (maptype)
        {
            
            case GamePlayMode.DestroyObj:
                warnWords = StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("WarnKillZombie");
                break;

            case GamePlayMode.KillZombie:
                warnWords = StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("KillAllZombie");
                break;

            case GamePlayMode.Escape:
                warnWords = StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("WarnEscape");
                break;

            case GamePlayMode.Escort:
                warnWords = StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("WarnEscort");
                break;

            case GamePlayMode.Collect:
                warnWords = StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("ColletWord01");
                break;
            default:
                break;
        }

    }

    public void PlayCameraAnimation(GamePlayMode maptype)
    {
        Debug.Log("PlayCameraAnimation MapType:" + maptype + " MapID:" + mapid);

        GetIsplayBySceneType(maptype);

        
        
        // With mapid 101 the clip looked up is "Camera Animation101". If there is no such clip, or
        // the map is already finished, the intro is skipped and only the warning is triggered.
        animationClip = animation.GetClip("Camera Animation" + mapid);
        if (animationClip != null && CommonFunction.IsMapFinished() == false)
        {

            if (warnWords != String.Empty)
            {
                if (maptype == GamePlayMode.Collect)
                {
                    ShowFirstWarn();
                }
                else
                {
                    // Map 101 still plays its clip but shows no mission text outside Collect mode.
                    // For other maps the text stays up for exactly the clip's length.
                    if (mapid != 101)
                    {
                        GameData.battleSceneNGUI.ShowMissionInfo(warnWords, animationClip.length);
                    }
                }

            }

            // Defend mode switches on the turret check on the battle UI and queues its own two
            // messages, whatever warnWords holds.
            if (maptype == GamePlayMode.Defend)
            {
                GameData.battleSceneNGUI.GetComponent<DefendMapTypeCheck>().enabled = true;
                DefendTypeShowWordsFirst();
            }
                       
            if (GameData.zombieCameraFollow != null)
			GameData.zombieCameraFollow.enabled = false;

            // Saved before narrowing to 45 so that both end paths can restore it.
            _fieldOfView = Camera.mainCamera.fieldOfView;
            Camera.mainCamera.fieldOfView = 45f;

            animation.Play(animationClip.name);

            CreateButton();
            // Ends the intro after the clip's length if the skip button has not ended it first.
            StartCoroutine("OnPlayDone");
            Debug.Log("Play start CameraAnimation");
        }
        else
        {
            GameData.battleSceneNGUI.SendMessage("IsShowWarn", SendMessageOptions.DontRequireReceiver);
            Debug.Log("CameraAnimation IsShowWarn");
        }

    }


    IEnumerator OnPlayDone()
    {
        yield return new WaitForSeconds(animationClip.length);

        // These restores run even after a skip, which has already set the same values.
        if (GameData.zombieCameraFollow != null)
            GameData.zombieCameraFollow.enabled = true;
        Camera.mainCamera.fieldOfView = _fieldOfView;

        // A skip has already sent the end-of-intro notifications.
        if (_isDone == true)
            yield break;

        _isDone = true;
        GameData.battleSceneNGUI.GetComponent<GameStartOnLoad>().DisplayShowWarn();
        GameData.battleSceneNGUI.SendMessage("IsShowWarn", SendMessageOptions.DontRequireReceiver);

        Debug.Log("Player Camera Animation Is Done, ClipLen:" + animationClip.length);
    }

    void CreateButton()
    {
		drawButton = true;
    }

    void DestroyButton()
    {
		drawButton = false;
    }

    private void ShowFirstWarn()
    {
        // With timeInterval at 12, the first message stays for 11 s and ShowTowWarn fires at 12 s,
        // which leaves a one-second gap.
        GameData.battleSceneNGUI.ShowMissionInfo(warnWords, timeInterval - 1.0f);
        Invoke("ShowTowWarn", timeInterval);
    }

    //Show Collect Map Most Two Words
    private void ShowTowWarn()
    {
        string collectWords = StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("ColletWord02");

        GameData.battleSceneNGUI.ShowMissionInfo(collectWords, 2.0f);
    }

    private void DefendTypeShowWordsFirst()
    {
        string defendWord_First = StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("defendWord01");
        GameData.battleSceneNGUI.ShowMissionInfo(defendWord_First, 4.0f);
        // The first defend message stays for 4 s. The second appears at 4.7 s and stays for 8 s.
        Invoke("DefendTypeShowWordsTwo", 4.7f);
    }


    private void DefendTypeShowWordsTwo()
    {
        string defendWord_two = StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("defendWord02");
        GameData.battleSceneNGUI.ShowMissionInfo(defendWord_two, 8.0f);
    }
}
