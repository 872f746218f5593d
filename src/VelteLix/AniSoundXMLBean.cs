/*
 * Holds one row of an animation-to-sound table; init turns its three string cells into typed
 * fields through StringUtil.
 */
namespace VelteLix {
    using UnityEngine;

    public class AniSoundXMLBean {
        public string aniName;
        public float volume;
        public string sound;

        public void init(string aniName, string volume, string sound) {
            this.aniName = StringUtil.chgString(aniName);
            this.volume = StringUtil.chgFloat(volume);
            this.sound = StringUtil.chgString(sound);
        }
    }
}
