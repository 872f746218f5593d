/*
 * Holds five float stats, named as in ArmyLevelUpXMLBean, each starting at zero.
 */
namespace VelteLix {
    using UnityEngine;

    public class PropBean {
        public float hp;
        public float hurt;
        public float range;
        public float speed;
        public float time;
    }
}
