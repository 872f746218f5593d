/*
 * Click handlers for the recharge panel: one hides it by name, the other maps a clicked gift
 * button to a tier index.
 */
using UnityEngine;

public class AddUpGiftAllEvent : MonoBehaviour {
	
	/// <summary>
	/// 面板关闭
	/// </summary>
	private void AddUpPanelClose(){
		GameObject.Find("FirstChongZhiPanel_new").SetActive(false);
	}
	
	/// <summary>
	/// 点击奖品触发事件
	/// </summary>
	/// <param name="Btn">Clicked button.</param>
	private void ScaleGiftClick(GameObject Btn){
		string sId = Btn.gameObject.name;
		// The last character of the name gives the 1-based tier, so "Gift3" becomes 2; names need
		// a single trailing digit.
		int iId = int.Parse(sId.Substring(sId.Length-1))-1;
		GameObject.Find("FirstChongZhiPanel").GetComponent<AddUpChongZhi>().ShowClickIdGiftBag(iId);
	}

}
