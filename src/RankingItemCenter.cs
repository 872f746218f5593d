/*
 * Holds the label, texture and sprite references of one ranking row. RankListModule writes text
 * into them through SettingShowWord.
 */
using System;
using UnityEngine;
using VelteLix;


public class RankingItemCenter:MonoBehaviour
{
	public UILabel PlayerName;
	public UILabel RankingId;
	public UILabel KillPoint;
	public UILabel diamondCount;
	public UITexture MgreenLine;
	public UISprite RankingPic;
	public void ShowStar(int starNum){
		
	}
	
	
	public void AchieveNotDone(Boolean isDone)
	{
		// Only the green line reacts to isDone.
		MgreenLine.enabled = isDone;
	}
	
	public void SettingShowWord(UILabel label,string str){


		label.text = str;
	}
}
