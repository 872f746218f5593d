/*
 * Handles the rank gift reply by passing the granted diamond count and the gift flag to
 * RankListModule; a missing bean or a success value of exactly "N" returns false, and any other
 * value counts as success.
 */
namespace VelteLix {

	public class GetRankGiftAction : ServerOrderProcess {
		
		public GetRankGiftAction() {
		}
		
		public override bool execute(OrderBeanInterface orderBean) {
            try
            {
		        base.execute(orderBean);
		        var bean = orderBean as GetRankGiftRecvBean;
		        if (bean == null || bean.success == "N")
				{
		            return false;
		        }
                RankListModule.instance.giveRankGift(bean.diamondCount, bean.isGetGift);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
			return true;
		}
	}
}
