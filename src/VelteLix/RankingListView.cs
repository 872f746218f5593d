using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Ranking list window: the player's scores and the ranking rows under UIGridRankItem.
	/// </summary>
	public class RankingListView : MonoUIInterface
	{
		public RankingListView()
		{
			// The node names are joined with "&" and must match the field names below.
			_nodeNames = "btnClose&btnRank&btnRankGift&btnGift&UIGridRankItem&rankLable&diamondLable&Lab_Highest_Num&Lab_ThisWeek_Num&Lab_MyPanking_Num";
			_windowName = "RankingListView";
			init();
		}

		public UIButton btnClose;
		public UIButton btnRank;
		public UIButton btnRankGift;
		public UIButton btnGift;
		public UIGrid UIGridRankItem;
		public UILabel rankLable;
		public UILabel diamondLable;
		public UILabel Lab_Highest_Num;
		public UILabel Lab_ThisWeek_Num;
		public UILabel Lab_MyPanking_Num;
	}
}
