/*
 * Plays the child particle effect from the battle clock: once on the first Update, then on each
 * frame where PlayedTimeInSec minus 10 is a multiple of 10.
 */
using UnityEngine;
using VelteLix;

public class TimeControlToInstructor : MonoBehaviour {
	
	private BattleSceneManager sceneManager;
	private bool GameStartFirstTen;
	private TimeIntervalForInstructor interval;
	
	// Use this for initialization
	void Start () 
	{
		GameStartFirstTen = true;
		interval = GetComponentInChildren<TimeIntervalForInstructor>();
		sceneManager = SceneTalkManager.instance.battleSceneManager;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(sceneManager == null) {
            sceneManager = SceneTalkManager.instance.battleSceneManager;
        }
		//游戏开场10秒进行显示
		if(GameStartFirstTen)
		{
			interval.PlaySpecial();
			if(sceneManager.PlayedTimeInSec == 10)
			{
				interval.PlaySpecial();
				GameStartFirstTen = false;
			}
			GameStartFirstTen = false;
		}
		
		//10秒后进行显示
		if((sceneManager.PlayedTimeInSec - 10) % 10 == 0)
		{
			interval.PlaySpecial();
		}
	}
}
