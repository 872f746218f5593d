using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
    /// <summary>
    /// 聊天气泡bean
    /// </summary>
    public class ChatCloudBean
    {

        /// <summary>
        /// libName names the line set; the lists below are the chat lines to choose from for each
        /// kind of event.
        /// </summary>
        public string libName = string.Empty;
        /// <summary>
        /// 普通库
        /// </summary>
        public List<string> normal = new List<string>();

        /// <summary>
        /// 击杀高级怪物
        /// </summary>
        public List<string> good = new List<string>();

        /// <summary>
        /// 死亡
        /// </summary>
        public List<string> bad = new List<string>();

        /// <summary>
        /// 击杀王级怪物
        /// </summary>
        public List<string> kingGood = new List<string>();

        /// <summary>
        /// 死亡王级怪物
        /// </summary>
        public List<string> kingBad = new List<string>();
    }
}
