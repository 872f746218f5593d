/*
 * Holds the first three fields of HeadLabelBean with the same defaults.
 */
namespace VelteLix {
    using UnityEngine;

    public class HeadLabelXMLBean {
        public string resName = string.Empty;
        public float pixelsWidth = 128f;
        public float width = 128f;
    }
}
