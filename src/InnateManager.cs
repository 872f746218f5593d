/*
 * Reads and upgrades the player's innate attributes from PlayerStoreData and the static innate
 * tables. All upgrades share one cooldown, stored as a date string in nextInnateCD. GetLeftCDTime
 * turns that string into seconds left, IsInCD and both upgrade paths refuse while it is positive,
 * and RemoveCD clears it for the diamond price from DiamondToRemoveCD. Upgrade pays in gold or
 * diamonds according to the next level's PayType, UpgradeIgnoreLv pays the BuyIgnoreLv diamond
 * price, and both save the store data on success.
 */
using System;
using UnityEngine;
using VelteLix;

public class InnateManager
{
	public static float Hp
	{
		get {
			return PlayerStoreData.Instance.GetAddAttr(1);
		}
	}
	public static float Attack
	{
		get {
			return PlayerStoreData.Instance.GetAddAttr(2);
		}
	}
	public static float Defense
	{
		get {
			return PlayerStoreData.Instance.GetAddAttr(3);
		}
	}
	public static float Load
	{
		get {
			return PlayerStoreData.Instance.GetAddAttr(4);
		}
	}
	public static float MSpeed
	{
		get {
			return PlayerStoreData.Instance.GetAddAttr(5);
		}
	}
	public static float CritOdds
	{
		get {
			return PlayerStoreData.Instance.GetAddAttr(6);
		}
	}
	
	public static float GetInnateAttribute(CharAttr innate, int level)
	{
		// An innate id is the base id plus the attribute's enum value.
		int id = CsConst.INNATE_BASEID + (int)innate;
		InnateData innateData = StaticGameData.GetInnate(id, level);
		return innateData.AddNumber;
	}
	public static string GetAttrStrById(CharAttr attr)
	{
		int id = CsConst.INNATE_BASEID + (int)attr;
		int level = PlayerStoreData.Instance.GetInnateLvl(id);
		float value = GetInnateAttribute(attr, level);
		float baseValue = 0;
		LevelData data = StaticGameData.GetCharacterLevelData(PlayerStoreData.Instance.selectedCharID,PlayerStoreData.Instance.Level);
		switch (attr)
		{
			case CharAttr.HP:
				baseValue = data.HP;
				break;
			case CharAttr.ATT:
				baseValue = data.ATK;
				break;
			case CharAttr.DEFENSE:
				baseValue = data.DEF;
				break;
			case CharAttr.LOAD:
				// Load has no base in the level data and starts at 1.0, so an innate value of 0.1
				// shows as 110%.
				baseValue = 1.0f;
				break;
			case CharAttr.MSPEED:
				baseValue = data.MSpeed;
				break;
			case CharAttr.CRITODDS:
				baseValue = data.Crit;
				break;
			default:
				break;
		}
		value += baseValue;
		switch (attr)
		{
			case CharAttr.LOAD:
			case CharAttr.CRITODDS:
				// The percent format multiplies by 100, so a crit value of 0.25 shows as 25%.
				return String.Format("{0:0%}", value);
			default:
				return value.ToString();
		}
	}
	
	public static bool IsInCD(int id,int level)
	{
		// The result depends only on the shared cooldown; id and level are not read.
		if (GetLeftCDTime() > 0)
		{
			return true;
		}
		return false;
	}
	public static bool Upgrade(int id,int level)
	{
		if (IsInCD(id, level))
		{
			return false;
		}
		// The next level's row holds the price, and null means there is no further level.
		InnateData data = StaticGameData.GetInnate(id, level + 1);
		if (data == null)
		{
			return false;
		}
		if (data.PayType == 0)
		{
			if (PlayerStoreData.Instance.Gold < data.Gold)
			{
				return false;
			}
			CommonFunction.gamePointHandle(GamePointState.TRAIN_HERO, PlayerStoreData.Instance.heroNickName + "#升级天赋" + data.InnateName + "#等级" + data.InnateLV);
			PlayerStoreData.Instance.Gold -= data.Gold;
		}
		else
		{
			// Diamond payments also use the Gold field as their price.
			if (PlayerStoreData.Instance.Diamond < data.Gold)
			{
				return false;
			}
			CommonFunction.gamePointHandle(GamePointState.TRAIN_HERO, PlayerStoreData.Instance.heroNickName + "#升级天赋" + data.InnateName + "#等级" + data.InnateLV);
			PlayerStoreData.Instance.Diamond -= data.Gold;
		}
		PlayerStoreData.Instance.UpgradeInnate(id);
		if (PlayerStoreData.Instance.GetInnate(id).IsMaxLevel())
		{
			Counter.OnInnateMaxlvl();
		}
		CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"),true,false,true);
		PlayerStoreData.Instance.SaveData();
		return true;
	}
	public static bool UpgradeIgnoreLv(int id,int level)
	{
		if (IsInCD(id, level))
		{
			return false;
		}
		InnateData data = StaticGameData.GetInnate(id, level + 1);
		if (data == null)
		{
			return false;
		}
		if (PlayerStoreData.Instance.Diamond < data.BuyIgnoreLv)
		{
			return false;
		}
		PlayerStoreData.Instance.Diamond -= data.BuyIgnoreLv;
		PlayerStoreData.Instance.UpgradeInnate(id);
		if (PlayerStoreData.Instance.GetInnate(id).IsMaxLevel())
		{
			Counter.OnInnateMaxlvl();
		}
		CommonFunction.gamePointHandle(GamePointState.TRAIN_HERO, PlayerStoreData.Instance.heroNickName + "#升级天赋" + data.InnateName + "#等级" + data.InnateLV);
		CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"),true,false,true);
		PlayerStoreData.Instance.SaveData();
		return true;
	}
	public static int GetLeftCDTime()
	{
		string nextCD = PlayerStoreData.Instance.nextInnateCD;
		if (nextCD == null || nextCD == string.Empty)
		{
			return 0;
		}
		DateTime dateOld = DateTime.Now;
		try
		{
			// A value that cannot be parsed counts as no cooldown.
			dateOld = DateTime.Parse(PlayerStoreData.Instance.nextInnateCD);
		}
		catch (Exception e)
		{
			Debug.Log(e);
			return 0;
		}
		// This gives the remaining seconds, truncated to an int; a time already past gives 0.
		TimeSpan now = dateOld - DateTime.Now;
		if (now.TotalSeconds < 0)
		{
			return 0;
		}
		return (int)now.TotalSeconds;
	}
	public static bool RemoveCD()
	{
		if (PlayerStoreData.Instance.Diamond < DiamondToRemoveCD)
		{
			return false;
		}
		PlayerStoreData.Instance.Diamond -= DiamondToRemoveCD;
		PlayerStoreData.Instance.nextInnateCD = null;
		return true;
	}
	
	public static int DiamondToRemoveCD
	{
		get {
			// The price is one diamond per started 360 seconds, with a minimum of 1: 0 s or 360 s
			// left costs 1 and 361 s costs 2, because integer division truncates -1/360 to 0.
			return (GetLeftCDTime()- 1) / 360 + 1;
		}
	}
}
