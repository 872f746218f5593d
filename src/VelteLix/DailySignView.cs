/*
 * Holds the daily sign-in window's widget references. The constructor names all twenty of them,
 * '&'-separated and in field order, then calls the inherited init().
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Daily sign-in window: seven day buttons and the boutique gift row.
	/// </summary>
	public class DailySignView : MonoUIInterface
	{
		public DailySignView()
		{
			// Btn_ThourDay is spelled the same in the list and as the field; each of the five
			// boutique entries pairs a sprite with its count label.
			_nodeNames = "Btn_OneDay&Btn_TwoDay&Btn_ThreeDay&Btn_ThourDay&Btn_FiveDay&Btn_SixDay&Btn_SevenDay&btnGotBoutique&btnGoBoutiqueBack&Btn_ClosePanel&Tu_Boutique1&Lab_BouNum1&Tu_Boutique2&Lab_BouNum2&Tu_Boutique3&Lab_BouNum3&Tu_Boutique4&Lab_BouNum4&Tu_Boutique5&Lab_BouNum5";
			_windowName = "DailySignView";
			init();
		}

		public UIButton Btn_OneDay;
		public UIButton Btn_TwoDay;
		public UIButton Btn_ThreeDay;
		public UIButton Btn_ThourDay;
		public UIButton Btn_FiveDay;
		public UIButton Btn_SixDay;
		public UIButton Btn_SevenDay;
		public UIButton btnGotBoutique;
		/// <summary>
		/// btnGoBoutiqueBack is a UISprite, not a button, despite its prefix.
		/// </summary>
		public UISprite btnGoBoutiqueBack;
		public UIButton Btn_ClosePanel;
		public UISprite Tu_Boutique1;
		public UILabel Lab_BouNum1;
		public UISprite Tu_Boutique2;
		public UILabel Lab_BouNum2;
		public UISprite Tu_Boutique3;
		public UILabel Lab_BouNum3;
		public UISprite Tu_Boutique4;
		public UILabel Lab_BouNum4;
		public UISprite Tu_Boutique5;
		public UILabel Lab_BouNum5;
	}
}
