/*
 * Popup that shows either a purchase confirmation with a token icon and amount or a
 * not-enough-currency warning, chosen by NotEnoughtInfo.WarnType. ShowSelf activates the object,
 * switches between the two mode objects and reassigns btnSure's click handler on every call, so
 * the latest call decides what confirming does. Cancel just hides the popup.
 */
using UnityEngine;

/// <summary>
/// Not enough warn.
/// </summary>
public class NotEnoughWarn: MonoBehaviour {
	
	/// <summary>
	/// 购买模式
	/// </summary>
	public GameObject BuyMode;
	
	/// <summary>
	/// 提示模式
	/// </summary>
	public GameObject WarnMode;
	
	#region <Button>
	
	/// <summary>
	///  按钮 确定
	/// </summary>
	public GameObject btnSure;
	
	/// <summary>
	/// 按钮 取消
	/// </summary>
	public GameObject btnCancel;
	
	#endregion
	
	
	void Start () {
		
		#region<button>
		
		// Cancel is wired once here, and both button labels are localized.
		UIEventListener.Get(this.btnCancel).onClick = delegate{
			
			gameObject.SetActive(false);
		};
		
		this.btnSure.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("Yes");
		this.btnCancel.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("Cancel");
		#endregion
		
	}
	
	
	
	
	/// <summary>
	/// Shows the self.
	/// </summary>
	public void ShowSelf(NotEnoughtInfo enoughtInfo){
		gameObject.SetActive(true);
		// Any other WarnType leaves the object active with both modes unchanged.
		switch(enoughtInfo.WarnType)
		{
			case WarnType.BuyConfirmation:
				this.WarnMode.SetActive(false);
				this.BuyMode.SetActive(true);
				this.BuyMode.GetComponentInChildren<UITexture>().mainTexture = enoughtInfo.TokenIcon;
				this.BuyMode.GetComponentInChildren<UILabel>().text = "X"+
					enoughtInfo.CurrValue;
				RegisterEvent(enoughtInfo);
			break;
			
			case WarnType.NotEnought:
				this.BuyMode.SetActive(false);
				this.WarnMode.SetActive(true);
				this.WarnMode.GetComponentInChildren<UILabel>().text = StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("WranBuyToken");
				UIEventListener.Get(this.btnSure).onClick = delegate {
					Debug.Log("not enought diamond  up scroll");
					gameObject.SetActive(false);
				};
			break;
		}
	}
	
	private void RegisterEvent(NotEnoughtInfo enoughtInfo){
		// Both conversion types hide the popup on confirm; any other type keeps btnSure's previous
		// handler.
		switch(enoughtInfo.ConversionType){
			case ConversionItemType.BUY_DIAMOND:
				UIEventListener.Get(this.btnSure).onClick = delegate {
					this.gameObject.SetActive(false);
				};
			break;
			
			case ConversionItemType.BUY_GOLD:
				UIEventListener.Get(this.btnSure).onClick = delegate {
					this.gameObject.SetActive(false);
				};
			break;
		}
	}
	
}
