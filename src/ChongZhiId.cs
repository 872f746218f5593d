/// <summary>
/// Index of a top-up gift: its row in DailyGain1's DailyGainS1 list and its slot in
/// PlayerStoreData.PrizeHaveOrNo and AddUpGetPrizeStates.
/// </summary>
public enum ChongZhiId
{
	//激活无尽模式奖励
	JiHuoWuJinQingJi = 2
}
