/*
 * Handles a login web order by treating it as a HashMap and logging its cmd, uid and name entries.
 */
using UnityEngine;
using System;

namespace VelteLix
{
    /// <summary>
    /// 登录
    /// </summary>
    public class WLogin : WebOrderProcess
    {
        public override bool execute(object order)
        {
            // Returns false only for a null order; a failed cast or any other exception is logged,
            // and the method still returns true.
            try
            {
                HashMap orderMap = (HashMap)order;
                if (orderMap == null)
                {
                    return false;
                }
                Debug.Log("orderMap:" + orderMap.get("cmd") + " uid:" + orderMap.get("uid") + " name:" + orderMap.get("name"));
            }
            catch (Exception e)
            {
                Debug.Log(e.StackTrace.ToString());
            }
            return true;
        }
    }
}
