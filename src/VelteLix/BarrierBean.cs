using UnityEngine;
using System.Collections;

namespace VelteLix
{
    /// <summary>
    /// 关卡bean
    /// </summary>
    public class BarrierBean
    {
        /// <summary>
        /// 关卡id
        /// </summary>
        public string id;

        /// <summary>
        /// 怪物库
        /// </summary>
        public HashMap roleLibraryMap = new HashMap();

        /// <summary>
        /// 关卡配置
        /// </summary>
        public BarrierXMLBean xml;

        /// <summary>
        /// 怪物波次
        /// </summary>
        public ArrayList waveList = new ArrayList();

        /// <summary>
        /// 城门血量
        /// </summary>
        public int hp;

        /// <summary>
        /// 通关所领金钱
        /// </summary>
        public int money;

        /// <summary>
        /// 两个城门
        /// </summary>
        public ArrayList doorList = new ArrayList();

        /// <summary>
        /// One BarrierBean holds a level: hp is the gate health, money the clear reward, waveList
        /// the waves, and doorList the gates.
        /// </summary>
        public BarrierBean()
        {

        }
    }
}
