/*
 * Handles two server replies. SetNickname applies a save-nickname reply: on "Y" it stores and
 * saves the nickname and moves to endless mode; on "N" it shows the server's error in the nickname
 * window. UploadScore only checks the reply type. Both return false only when the bean is not the
 * expected type; an exception is logged and the result is still true.
 */
using System;
using UnityEngine;

namespace VelteLix
{
    public class SetNickname : ServerOrderProcess
    {
        private GlobalPlayerInfo playerInfo; //玩家信息

        public SetNickname()
            : base()
        {

        }

        public override bool execute(OrderBeanInterface orderBean)
        {
            try
            {
                base.execute(orderBean);

                SaveNickNameRecvBean saveNickNameRecvBean = orderBean as SaveNickNameRecvBean;
                if (saveNickNameRecvBean == null)
                {
                    return false;
                }
                // A success value other than "Y" or "N" does nothing.
                if (saveNickNameRecvBean.success == "Y")
                {
                    PlayerStoreData.Instance.nickName = saveNickNameRecvBean.nickName;
                    PlayerStoreData.Instance.SaveData();

                    UnityEngine.Debug.Log("设置昵称成功");

                    GameData.eventHandleFunction.GoEndLess();
                }
                else if (saveNickNameRecvBean.success == "N")
                {
                    PlayerNameModule.instance.setErrorMsg(saveNickNameRecvBean.error);
                    UnityEngine.Debug.Log("设置昵称失败");
                }


            }
            catch (Exception error)
            {
                UnityEngine.Debug.Log(error.StackTrace.ToString());
            }
            return true;
        }
    }

    public class UploadScore : ServerOrderProcess
    {
        private GlobalPlayerInfo playerInfo; //玩家信息

        public UploadScore()
            : base()
        {

        }

        public override bool execute(OrderBeanInterface orderBean)
        {
            try
            {
                base.execute(orderBean);

                UploadScoreRecvBean uploadScoreRecvBean = orderBean as UploadScoreRecvBean;
                if (uploadScoreRecvBean == null)
                {
                    return false;
                }

            }
            catch (Exception error)
            {
                UnityEngine.Debug.Log(error.StackTrace.ToString());
            }
            return true;
        }

    }
}
