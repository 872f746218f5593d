/*
 * Handles the fight rank reply. When success equals "Y" in any letter case, the fight rank list is
 * pushed to RankModule's item list. Any exception, including one from a bean of another type, is
 * logged and returns false.
 */
using System;

namespace VelteLix {
    using UnityEngine;

    public class RankHandleAction : ServerOrderProcess  {

        public RankHandleAction()
        {

        }

        public override bool execute(OrderBeanInterface orderBean){
            try
            {

                RankRecvBean recvBean = orderBean as RankRecvBean;
                if (recvBean.success.ToUpper() == "Y")
                {
                    RankModule.instance.refreshSkillItemList(recvBean.fightRankList);
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message + "\n" + e.StackTrace);
                return false;
            }
            return true;
        }
    }
}
