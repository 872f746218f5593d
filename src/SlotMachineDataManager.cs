/*
 * Holds the free and paid prize tables, draws a prize by cumulative odds and applies a drawn prize
 * to the player's store. Start loads both tables through SlotMachineData on the
 * SlotMachineMonoView object, so ComputeBoutiqueByOdds needs Start to have run first.
 * ReturnPackage then adds gold or diamonds, buys items, or makes the next spin free.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotMachineDataManager : MonoBehaviour
{
	public List<SlotMachineItem> isFreeData;
	public List<SlotMachineItem> chargeData;
	private List<SlotMachineItem> itemsDataList;
	
	private SlotMachineData production;
	private PlayerStoreData playerStore;
	private SlotMachineController slotMachineController;
	
	void Awake ()
	{
	
	}

	void Start ()
	{
		production = GameObject.Find ("SlotMachineMonoView").GetComponent<SlotMachineData> ();
		isFreeData = production.GetSlotMachineItemList (0);
		chargeData = production.GetSlotMachineItemList (1);
		slotMachineController = GameObject.Find ("SlotMachineMonoView").GetComponent<SlotMachineController> ();
		playerStore = PlayerStoreData.Instance;
	}
	
	void Update ()
	{
	
	}
	
	public SlotMachineItem ComputeBoutiqueByOdds (int isFree)
	{
		// When the draw is not below the sum of all odds, no item matches and null is returned.
		// This includes a draw of exactly 1 when the odds sum to 1.
		float random = UnityEngine.Random.Range (0f, 1f);
		float totalOdds = 0f;
		
		// A guided spin always gets the second entry of the free table.
		if (isFree.Equals (-1)) {
			return isFreeData [1];
		}
		
		if (isFree.Equals (0)) {
			itemsDataList = isFreeData;
		} else {
			itemsDataList = chargeData;
		}
		
		for (int i = 0; i < itemsDataList.Count; i++) {
			totalOdds += itemsDataList [i].Odds;
			
			if (i.Equals (0))
				if (random >= 0 && random < totalOdds) {
					return itemsDataList [i];
				}
			
			// Walks the cumulative odds. With odds 0.5, 0.3 and 0.2, a draw of 0.65 misses [0,
			// 0.5) and falls in [0.5, 0.8), returning the second item.
			if (random < totalOdds && random >= (totalOdds - itemsDataList [i].Odds)) {
				return itemsDataList [i];
			}
		}
		
		return null;
	}
	public SlotMachinePrizeData ReturnPackage (SlotMachineItem temp)
	{
		SlotMachinePrizeData data = null;
		
		// Types 1 to 4 pay out currency and return prize data, while 5 and 6 buy PropID in the
		// prize's quantity. Type 7 hides costObj and resets IsFree to 0, and every other type
		// returns null.
		switch (temp.Type) {
		case 1:
			data = TokenDetail (temp);
			
			break;
		case 2:
			data = TokenDetail (temp);
			
			break;
		case 3:
			data = TokenDetail (temp);
			
			break;
		case 4:
			data = TokenDetail (temp);
			
			break;
		case 5:
			playerStore.BuyItem (int.Parse (temp.PropID), temp.ValueNumber);
			break;
		case 6:
			playerStore.BuyItem (int.Parse (temp.PropID), temp.ValueNumber);
			break;
		case 7:
			slotMachineController.costObj.SetActive (false);
			slotMachineController.IsFree = 0;
			break;
		case 8:
			Debug.Log ("没有获得奖品");
			break;
		default:
			break;
		}
		
		Debug.Log ("data " + data);
		
		return data;
	}
	
	SlotMachinePrizeData TokenDetail (SlotMachineItem item)
	{
		SlotMachinePrizeData data = new SlotMachinePrizeData ();
		
		switch (item.Type) {
		case 1:
			
			ShowUpdateGoldByBoutique (item.ValueNumber);
			data.Type = SlotMachinePrizetype.Gold;
			data.Num = item.ValueNumber;
			return data;
			
		case 2:
			ShowUpdateGoldByBoutique (item.ValueNumber);
			data.Type = SlotMachinePrizetype.Gold;
			data.Num = item.ValueNumber;
			return data;
			
		case 3:
			ShowUpdateGoldByBoutique (item.ValueNumber);
			data.Type = SlotMachinePrizetype.Gold;
			data.Num = item.ValueNumber;
			return data;
			
		case 4:
			ShowUpdateDFI (item.ValueNumber);
			data.Type = SlotMachinePrizetype.Diamond;
			data.Num = item.ValueNumber;
			return data;

		default:
			return null;
		}
	}
	
	public void ShowUpdateGoldByBoutique (int gold)
	{
		int gq_gold = playerStore.Gold + gold;
		playerStore.Gold = gq_gold;
	}
	
	public void ShowUpdateDFI (int dfi)
	{
		playerStore.Diamond += dfi;
	}
}

public class SlotMachinePrizeData
{
	private int num;
	public int Num {

		get {
			return num;
		}
		set {
			num = value;
		}
	}
	 
	
	private SlotMachinePrizetype type;
	public SlotMachinePrizetype Type {
		get {
			return type;
		}
		set {
			type = value;
		}
	}
}
