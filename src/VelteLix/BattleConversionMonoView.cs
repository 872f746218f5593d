using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Money exchange window; its rows go under UIGridMoney inside the scrolled panel.
	/// </summary>
	public class BattleConversionMonoView : MonoUIInterface
	{
		public BattleConversionMonoView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "Btn_CloseSelf&PayPanelScrollView&UIGridMoney";
			_windowName = "BattleConversionMonoView";
			init();
		}

		public UIButton Btn_CloseSelf;
		public UIPanel PayPanelScrollView;
		public UIGrid UIGridMoney;
	}
}
