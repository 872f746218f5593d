/*
 * Holds a head label's resource name, sizes, and its body and label transforms; both widths start
 * at 128.
 */
namespace VelteLix {
    using UnityEngine;

    public class HeadLabelBean {
        public string resName = string.Empty;
        public float pixelsWidth = 128f;
        public float width = 128f;
        public float height;
        public Transform body;
        public Transform label;
        public bool noScale;
    }
}
