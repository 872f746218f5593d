/*
 * Holds an image's offsets, layer name and url; no parsing happens here.
 */
namespace VelteLix {
    using UnityEngine;

    public class MapEditorImageLibBean {
        public float offsetX;
        public float offsetY;
        public string layer;
        public string url;
    }
}
