/*
 * Handles the server reply to the nickname query: a missing bean or an empty nickname returns
 * false, otherwise the nickname is stored on PlayerStoreData only when success reads "Y".
 */
namespace VelteLix {

    public class GetNickNameAction : ServerOrderProcess {

        public GetNickNameAction() {
        }

        public override bool execute(OrderBeanInterface orderBean)
        {
            try
            {
                base.execute(orderBean);                
                var bean = orderBean as GetNickNameRecvBean;
                if (bean == null || bean.nickName == string.Empty)
                {
                    return false;
                }
                UnityEngine.Debug.Log("登陆游戏室查询玩家昵称结果：" + bean.success.ToString());
                if (bean.success.ToString() == "Y")
                {
                    UnityEngine.Debug.Log("玩家昵称：" + bean.nickName);
                    PlayerStoreData.Instance.nickName = bean.nickName;
                }
            }
            catch (System.Exception e)
            {
                // Exceptions are only logged, and the method still returns true.
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
            return true;
        }
    }
}
