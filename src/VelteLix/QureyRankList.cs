/*
 * Handles the ranking query reply: it records last week's rank in GameData and hands the score
 * list, score, rank and gift flag to RankListModule to build the ranking items.
 */
namespace VelteLix {
	using System.Collections.Generic;

	public class QureyRankList : ServerOrderProcess {
        private GlobalPlayerInfo playerInfo = null;
		private System.Array rankArray;
        private List<RankingData> rankLists = null;
		private int i = 1;

		public QureyRankList() {
        
		}
		
		public override bool execute(OrderBeanInterface orderBean) {
            try
            {
                base.execute(orderBean);
                var bean = orderBean as QueryRankRecvBean;
                if (bean == null || bean.scoreRankList == null)
                {
                    return false;
                }
                // Copied into rankArray before the flags are read; RankListModule receives the
                // list itself, not this array.
                rankArray = bean.scoreRankList.ToArray();
                UnityEngine.Debug.Log("查询排行榜返回数据成功标志位：" + bean.isRankUp.ToString());
                GameData.rankLaskWeek = bean.rankLastWeek;
                UnityEngine.Debug.Log("查询排行榜返回数据成功标志位1");
                // Only when isRankUp is "Y" is the numeric rank passed; otherwise the isRankUp
                // value itself goes where the rank argument belongs.
                if (bean.isRankUp.ToString() == "Y")
                {
                    UnityEngine.Debug.Log("查询排行榜返回数据成功标志位2");
                    RankListModule.instance.InitRankingItem(bean.scoreRankList, bean.score.ToString(), bean.rank.ToString(), bean.isGetGift);
                }
                else
                {
                    UnityEngine.Debug.Log("查询排行榜返回数据成功标志位3");
                    RankListModule.instance.InitRankingItem(bean.scoreRankList, bean.score.ToString(), bean.isRankUp.ToString(), bean.isGetGift);
                }
            }
            catch (System.Exception e)
            {
                // Any exception is logged and the method still returns true.
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
            return true;
		}
	}
}
