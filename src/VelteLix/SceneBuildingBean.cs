/*
 * Holds a placed building's runtime state: map id and goodsID, level, four saved positions
 * starting at Vector3.zero, its GameObject, tax timing, money count and a level-up flag.
 */
namespace VelteLix {
    using UnityEngine;

    public class SceneBuildingBean {
        public string mapID = string.Empty;
        public int level;
        public Vector3 lastSuccessPos = Vector3.zero;
        public Vector3 oldServerPos = Vector3.zero;
        public Vector3 oldGridTopLeft = Vector3.zero;
        public Vector3 oldGridBottomRight = Vector3.zero;
        public GameObject go;
        public string goodsID;
        public float lastGcTaxTime;
        public int moneyCount;
        public bool isLevelUp;
        /// <summary>
        /// Starts at 1, while the other numeric fields here start at zero.
        /// </summary>
        public float fullHPPercent = 1f;
    }
}
