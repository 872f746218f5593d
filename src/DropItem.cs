/*
 * Decides and spawns the loot an object leaves when OnDropItem is broadcast to it. One random roll
 * is compared with the gold chance and with the cumulative probabilities of the item table entry
 * for itemName. The actual spawning goes through a replaceable drop method that calls back into
 * CreateGoldDrop or CreateItemDrop.
 */
using UnityEngine;

public class DropItemMethodBase
{
	protected DropItem dropScript;
	
	public DropItemMethodBase (DropItem dropScript)
	{
		this.dropScript = dropScript;
	}
	
	public virtual void TryDropGold (int goldAmount) {}
	
	public virtual void TryDropItem (int itemID) {}
}

public class SingleDropItemImp : DropItemMethodBase
{
	
	public SingleDropItemImp (DropItem dropScript) : base (dropScript) {}
	
	public override void TryDropGold (int goldAmount)
	{
		dropScript.CreateGoldDrop(goldAmount);
	}
	
	public override void TryDropItem (int itemID)
	{
		dropScript.CreateItemDrop(itemID);
	}
	
}

public class DropItem : MonoBehaviour {
	
	/// <summary>
	/// 如果计算前强制掉落的物品的话，就不需要填写概率．
	/// 如果依赖表的话，就需要用种子ID．
	/// </summary>
	public string itemName;
	public Transform dropTransform;
	public float goldProb;
	public int goldAmount;
	public DropItemMethodBase dropMethod;
	private int actualDropGold;
	/// <summary>
	/// 物品和金币是互斥的，还是可以独立掉落．true：互斥．false：可以独立掉落．
	/// </summary>
	public bool goldItemMutual = true;
	
	public int ActualDropGold {
		get {
			if(actualDropGold == 0){
				GlobalPlayerInfo tmpPlayerInfo = GlobalPlayerInfo.instance;
				int level = StaticGameData.GetMapLevel(tmpPlayerInfo.currentMapID, tmpPlayerInfo.currentGameMode);
				// Gold scales by 0.001L² + 0.002L + 0.996 of map level L and is truncated: 100
				// gold at level 10 gives 111; a zero result is recomputed on each read.
				actualDropGold = (int)(goldAmount * (0.001f * level * level + 0.002f * level + 0.996));
			}
			return actualDropGold;
		} set {
			actualDropGold = value;
		}
	}
    
	public void OnDropItem()
	{
		if (dropMethod == null) {
			dropMethod = new SingleDropItemImp(this);
		}
		//先算金币，在算物品
		float prob = VelteLix.MathUtil.random(0, 1);
		if(!goldItemMutual && prob < goldProb){
			dropMethod.TryDropGold(ActualDropGold);
		}
		if(!StaticGameData.DropItemObjMap.ContainsKey(itemName)){
			if(goldItemMutual && prob < goldProb){
				dropMethod.TryDropGold(ActualDropGold);
			}
			return;
		}
		float testProb = 0;
		DropItemObject dropItemData = StaticGameData.DropItemObjMap[itemName];
		foreach(ItemDropInfo dropInfo in dropItemData.DropItems){
			if(dropInfo == null){
				continue;
			}
			testProb += dropInfo.Probability;
			// Probabilities accumulate, so with 0.1 and 0.2 a roll of 0.25 misses the first (0.1)
			// and takes the second (running total 0.3).
			if(prob < testProb){
				dropMethod.TryDropItem(dropInfo.ItemID);
				return;
			}
		}
		if(goldItemMutual && prob < goldProb){
			dropMethod.TryDropGold(ActualDropGold);
		}
	}
	
	public GameObject CreateItemDrop (int itemID)
	{
		return CreateDrop("Item/DropItem_" + itemID);
	}
	
	public void CreateGoldDrop (int goldAmount)
	{
		Vector3 position = Vector3.zero;
		if (dropTransform) {
			position = dropTransform.position;
		} else {
			position = transform.position;
		}
		StartCoroutine(CommonFunction.DropGold("Item/gold_1", position, goldAmount, 8));
	}

	private GameObject CreateDrop (string itemName)
	{
		GameObject drop = VelteLix.GamePool.spawn(itemName,true);
		if (dropTransform) {
			drop.transform.position = dropTransform.position;
		} else {
			drop.transform.position = this.transform.position;
		}
		return drop;
	}
}
