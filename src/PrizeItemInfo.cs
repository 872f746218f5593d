using UnityEngine;

/// <summary>
/// Prize item info.
/// </summary>
public class PrizeItemInfo : MonoBehaviour {
	
	public UILabel RevealStr;
	
	public UITexture Icon;
	
	public UITexture Perfection;
	
	public UITexture SelectState;
	
	
	PrizeTemp prize;
	
	/// <summary>
	/// Settings the item.
	/// </summary>
	/// <param name="prizeTemp">Prize temp.</param>
	public void SettingItem(PrizeTemp prizeTemp){
		prize = prizeTemp;
		RevealStr.text = prizeTemp.ReveakStrInfo;
		Icon.mainTexture = prizeTemp.ReveakIcon;
		Perfection.enabled = prizeTemp.GetState;
		if(prizeTemp.GetState){
			UIEventListener.Get(this.gameObject).onClick = delegate {
				return ;
			};
		}else{
			UIEventListener.Get(this.gameObject).onClick = OnClickMeWhenNormal;
		}
		SelectState.enabled = prizeTemp.Selection;
	}
	
	/// <summary>
	/// Raises the click me when normal event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnClickMeWhenNormal (GameObject button) {
		// Expects the AddUpChongZhi component two levels up the hierarchy.
		this.gameObject.transform.parent.parent.GetComponent<AddUpChongZhi>().ShowClickIdGiftBag(prize.ArrayId);
		ChangeButtonState(prize.ArrayId);
	}
	
	// 改变按钮的样式
	public void ChangeButtonState(int arrayId){
		
		GameObject[] AllTool = FindTag.instance.finds("MarkRecharge", false);
		for (int i = 0; i < AllTool.Length; i++) {
		
				AllTool[i].GetComponent<PrizeItemInfo>().ClearSelectionState();
		
		}
		SelectState.enabled = true;
	}
	
	/// <summary>
	/// Clears the state of the selection.
	/// </summary>
	public void ClearSelectionState(){
		SelectState.enabled = false;
	}
	
	/// <summary>
	/// Sets the state of the select.
	/// </summary>
	public void SetSelectState(){
		SelectState.enabled = true;
	}
	
}
