/*
 * Runs a three-reel slot machine: it draws the prize first, spins the reels so they land on it,
 * then grants it. DoSpin gates on auto mode, guide progress and cost, and Spin draws the prize
 * through SlotMachineDataManager. DoRoll resets the reels and schedules stepped RollCells calls,
 * and FindMatch shows and grants the prize 3.5 seconds later. IsFree is 0 for a free spin, -1 for
 * a guided one and 1 for a paid one, while isInput blocks new spins during a roll.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SlotMachineController : MonoBehaviour
{
	public Vector3 cellSize = new Vector3 (1.6f, 1.4f, 1f);
	public GameObject cellItemPrefab;
	public Transform[] lines;
	public Tile[] items;
	public bool isAuto;
	
	public UISprite pullRod;
	public  UISpriteAnimation pullRodAni;
	
	public AudioClip spinSound;
	public AudioClip stopSound;
	public AudioClip cashSound;
	
	AudioSource audioSource;
	
	Line[] lineList;
	int totalLine = 3, totalSymbols;
	/// <summary>
	/// Reward sprites indexed by prize Type minus one in FindMatch, so types 1 to 7 map to entries
	/// 0 to 6.
	/// </summary>
	public static string[] itemName = {"bg_gold7",
		"bg_gold8",
		"bg_gold6", 
		"bg_stone2",
		"bg_2007",
		"buff",
		"retry"};
	
	public int rewardNum;
	public Transform GetRewardPanel;
	public Transform RewardListPanel;
	public Transform MachinePanel;
	public UISprite getReward;
	public UILabel getRewardDes;
	
	
	SlotMachineData slotMachineData;
	SlotMachineDataManager slotMachineDataManager;
	SlotMachineItem getItem;
	bool isInput = true;
	
	public GameObject closeBtn;
	public GameObject rewardListBtn;
	
	/// <summary>
	/// Set to 1 after each free or guided spin. A retry prize sets it back to 0.
	/// </summary>
	private int _isFree;
	public int IsFree {
		get {
			return this._isFree;
		}
		set {
			this._isFree = value;
		}
	}	
	public GameObject costObj;
	public Transform rotationStar;
	public Transform rewardList;
	private GuideProcessBase guide;
	
	void Awake ()
	{
		audioSource = this.GetComponent<AudioSource> ();
		MachinePanel.gameObject.SetActive (true);
		GetRewardPanel.gameObject.SetActive (false);
		RewardListPanel.gameObject.SetActive (false);
		costObj.SetActive (false);
		slotMachineData = MachinePanel.parent.GetComponent<SlotMachineData> ();
		slotMachineDataManager = MachinePanel.parent.GetComponent<SlotMachineDataManager> ();
	}


	void Start ()
	{
		totalSymbols = PayData.totalSymbols;
		IsFree = 0;
		isInput = true;
		
		// With a lucky-draw guide present, the first spin is guided. The close and reward-list
		// buttons stay disabled until a spin at guide phase 0 re-enables them.
		this.guide = GuideManager.Instance.GetGuide (GuideIdentifier.LuckDraw);
		if (this.guide != null) {
			this.IsFree = -1;
			
			closeBtn.GetComponent<BoxCollider> ().enabled = false;
			rewardListBtn.GetComponent<BoxCollider> ().enabled = false;
		}
	}

	void InitArena ()
	{
		lines = new Transform[totalLine];
		lineList = new Line[totalLine];
		
		for (int i = 0; i < totalLine; i++) {
			GameObject baseMatrix = new GameObject ();
			baseMatrix.name = "Base" + (i + 1).ToString ("000");
			baseMatrix.transform.parent = this.transform;
			baseMatrix.transform.localScale = Vector3.one;
			baseMatrix.transform.localPosition = Vector3.zero;

			GameObject lineObj = new GameObject ();
			lineObj.transform.parent = baseMatrix.transform;
			Line ln = lineObj.AddComponent<Line> ();
			ln.idx = i;
			
			Transform lineTrans = lineObj.transform;
			lines [i] = lineTrans;
			lineTrans.parent = baseMatrix.transform;
			// Reels sit at x -100, 0 and 100.
			lineTrans.localPosition = new Vector3 (-100 + i * 100, 0, 0);
			lineTrans.localScale = Vector3.one;
			lineObj.name = "Line" + (i + 1).ToString ("000");
			
			ln.items = new Tile[PayData.totalCell];
			
			for (int j = 0; j < PayData.totalCell; j++) {
				GameObject item = Instantiate (cellItemPrefab)as GameObject;
				item.name = "Tile" + (j + 1).ToString ("000");
				Transform itemTrans = item.transform;
				Tile it = item.GetComponent<Tile> ();
				it.slotMachine = this;
				it.SetTileType (j);
				it.lineScript = ln;
				ln.items [j] = it;
					
				it.idx = j;
				itemTrans.parent = lineTrans;
				// Tiles stack downward 90 units apart from y 270, so seven tiles span 270 to -270.
				itemTrans.localPosition = new Vector3 (0, 270 - j * 90, 0);
				itemTrans.localScale = Vector3.one;
				itemTrans.localRotation = Quaternion.identity;
			}

			ln.idx = i;
			lineList [i] = ln;
		}
		
		items = this.GetComponentsInChildren<Tile> ();
	}

	void Update ()
	{
		// Stops the rod animation on its fourth frame, so the lever stays pulled until FindMatch
		// resets it.
		if (this.pullRodAni.GetComponent<UISprite> ().spriteName.Equals ("joystick4")) {
			pullRodAni.enabled = false;
		}
	}
	
	public void DoSpin ()
	{
		if (isAuto)
			return;

		if (guide != null && guide.Phase == 0) {
			guide.OnOperationComplete (false);
			
			closeBtn.GetComponent<BoxCollider> ().enabled = true;
			rewardListBtn.GetComponent<BoxCollider> ().enabled = true;
		}
		
		// A paid spin checks isInput before charging, so no diamonds are taken while reels still
		// roll. It then deducts 5 diamonds or opens the purchase panel.
		if (IsFree.Equals (1)) {

			int propD = 5;
			if (!isInput)
				return;
			if (CheckCurrorDFI (propD)) {
				Spin ();
			} else {
				CommonFunction.showMoneyPurchasePanel (true);
			}
		} else {
			Spin ();
		}
		
	}

	void Spin ()
	{
		
		if (!isInput)
			return;
		pullRodAni.enabled = true;
		audioSource.clip = spinSound;
		audioSource.Play ();
		
		// The prize is drawn with the IsFree value from before the switch to 1, so free and guided
		// spins use their own table.
		getItem = slotMachineDataManager.ComputeBoutiqueByOdds (IsFree);
		
		if (IsFree.Equals (0) || IsFree.Equals (-1)) {
			IsFree = 1;
		}
		
		rewardNum = getItem.Type;
		StartCoroutine (DelayAction (0.3f, delegate() { 
			DoRoll ();
		}));
	}

	public bool CheckCurrorDFI (int dfi)
	{
		// Deducts only when the balance covers the cost; otherwise the balance is left unchanged
		// and the method returns false.
		if (PlayerStoreData.Instance.Diamond - dfi >= 0) {
			PlayerStoreData.Instance.Diamond -= dfi;
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Gives how many one-tile steps reel i turns. The base is 14, 21 or 28, so reels stop left to
	/// right, shifted by +3 to -3 per prize type; type 1 on reel 0 gives 17. Type 8 and unknown
	/// types use Random.Range(-3, 3), an offset of -3 to 2.
	/// </summary>
	private int GetReward (int i)
	{
		int r;
		switch (rewardNum) {
		case 1:
			r = (i + 2) * 7 + 3;
			break;
		case 2:
			r = (i + 2) * 7 + 2;
			break;
		case 3:
			r = (i + 2) * 7 + 1;
			break;
		case 4:
			r = (i + 2) * 7;
			break;
		case 5:
			r = (i + 2) * 7 - 1;
			break;
		case 6:
			r = (i + 2) * 7 - 2;
			break;
		case 7:
			r = (i + 2) * 7 - 3;
			break;
		case 8:
			r = (i + 2) * 7 + UnityEngine.Random.Range(-3, 3);
			break;
		default:
			r = (i + 2) * 7 + UnityEngine.Random.Range(-3, 3);
			break;
		}

		return r;
	}

	void DoRoll ()
	{
		audioSource.clip = cashSound;
		audioSource.Play ();

		List<int> keyList = new List<int> ();

		for (int j = 0; j < lines.Length; j++) {
			Line line = lines [j].GetComponent<Line> ();
			for (int k = 0; k < line.items.Length; k++) {
				Tile t = line.items [k].GetComponent<Tile> ();
				// Placing each tile at y = type × -150 and then sorting by type gives every reel
				// the same starting order. The step count alone then decides where it stops.
				line.items [k].transform.localPosition = new Vector3 (t.transform.localPosition.x, t.GetTileType () * -150, 0);
			}

			line.SendMessage ("RefreshCells", SendMessageOptions.DontRequireReceiver);
		}

		for (int i = 0; i < totalLine; i++) {
			Transform line = lines [i];
			Line ln = lines [i].GetComponent<Line> ();
					
					// A count of 14 makes 13 linear RollCells calls and a final non-linear one,
					// 0.1 s apart. The longest count, 31, ends after 3 s, before FindMatch runs at
					// 3.5 s.
					StartCoroutine (RepeatAction (0.1f, GetReward (i), 
				delegate() {
					line.SendMessage ("RollCells", true, SendMessageOptions.DontRequireReceiver);
				}, 
				delegate() {
				},
				delegate() {
					line.SendMessage ("RollCells", false, SendMessageOptions.DontRequireReceiver);
					
				}));

		}

		isInput = false;
		StartCoroutine (DelayAction (3.5f, delegate() {
			isInput = true;
			FindMatch ();
		}));
	}

	IEnumerator DelayAction (float dTime, Action callback)
	{
		yield return new WaitForSeconds (dTime);	// seconds delay
		callback ();
	}
	
	IEnumerator RepeatAction (float dTime, int count, Action callback1, Action callback2, Action callback3)
	{
		// Each call makes one roll step and, if steps remain, waits and restarts itself with count
		// reduced. callback1 runs on every step but the last, callback3 on the last, and callback2
		// when one step remains.
		if (count > 1) {
			callback1 ();	
		} else {
			callback3 ();
		}
		if ((--count) > 0) {
			if (count == 1) {
				callback2 ();
			}
			yield return new WaitForSeconds (dTime);	// repeat delay
			StartCoroutine (RepeatAction (dTime, count, callback1, callback2, callback3));

		}
	}

	void FindMatch ()
	{
		pullRodAni.transform.GetComponent<UISprite> ().spriteName = "joystick1";
		
		// Types 1 to 7 open the reward panel. Type 8 and above show nothing here but are still
		// passed to ReturnPackage.
		if (getItem.Type < 8) {
			audioSource.clip = stopSound;
			audioSource.Play ();
			GetRewardPanel.gameObject.SetActive (true);
			
			if (getItem.Type.Equals (6)) {
				// Buff prizes take their sprite and name from the item data for PropID, which must
				// parse as an integer. If no item is found, the generic text is used instead.
				ItemData item = StaticGameData.GetItem (int.Parse (getItem.PropID));
				getReward.spriteName = "bg_" + getItem.PropID;
				
				if (item != null) {
					getRewardDes.text = getItem.ValueNumber + "个" + item.ItemName;
				} else {
					getRewardDes.text = GetRewardDes ();
				}
			} else {
				getReward.spriteName = itemName [getItem.Type - 1];
				getRewardDes.text = GetRewardDes ();
			}
		}
		
		costObj.SetActive (true);
		slotMachineDataManager.ReturnPackage (getItem);
	}
	
	private string GetRewardDes ()
	{
		string str;
		// Types 1 to 3 read as a gold amount, 4 as diamonds and 5 as a kit count. Types 6 and 7
		// get fixed texts, and any other type a try-again message.
		switch (getItem.Type) {
		case 1:
			str = getItem.ValueNumber + "金币";
			break;
		case 2:
			str = getItem.ValueNumber + "金币";
			break;
		case 3:
			str = getItem.ValueNumber + "金币";
			break;
		case 4:
			str = getItem.ValueNumber + "钻石";
			break;
		case 5:
			str = getItem.ValueNumber + "个急救包";
			break;
		case 6:
			str = "增益物品";
			break;
		case 7:
			str = "重试";
			break;
		default:
			str = "再接再厉";
			break;
		}
		
		return str;
	}
	
	public void ShowRewardListPanel ()
	{
		RewardListPanel.gameObject.SetActive (true);
		// Rows match the data lists by index, so each list needs at least as many entries as
		// rewardList has children. Type 6 and above, and every row when IsFree is -1, keep their
		// old label.
		for (int i = 0; i < this.rewardList.childCount; i++) {
			UILabel number = this.rewardList.GetChild (i).GetComponentInChildren<UILabel> ();
			
			if (IsFree.Equals (0) && this.slotMachineDataManager.isFreeData [i].Type < 6)
				number.text = this.slotMachineDataManager.isFreeData [i].ValueNumber + "x";
			
			if (IsFree.Equals (1) && this.slotMachineDataManager.chargeData [i].Type < 6)
				number.text = this.slotMachineDataManager.chargeData [i].ValueNumber + "x";
		}
	}
}
