/*
 * Holds one row that pairs an animation name with two float columns, percent and angle, which init
 * parses from strings.
 */
namespace VelteLix {
    using UnityEngine;

    public class AttackAniXMLBean {
        public string aniName;
        public float percent;
        public float angle;

        public void init(string aniName, string percent, string angle) {
            this.aniName = StringUtil.chgString(aniName);
            this.percent = StringUtil.chgFloat(percent);
            this.angle = StringUtil.chgFloat(angle);
        }
    }
}
