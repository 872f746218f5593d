using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 播放音效bean
    /// </summary>
    public class AudioPlayerBean
    {
        /// <summary>
        /// audioclip name
        /// </summary>
        public string clipName = string.Empty;
    }
}
