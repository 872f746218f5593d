/*
 * Holds a key with en, cn and jp texts, each empty, not null, until set.
 */
namespace VelteLix {
    using UnityEngine;

    public class LanguageBean {
        public string key = string.Empty;
        public string en = string.Empty;
        public string cn = string.Empty;
        public string jp = string.Empty;
    }
}
