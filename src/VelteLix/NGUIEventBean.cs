/*
 * Pairs an event type string with a GameObject and a Dispatcher.Method.
 */
namespace VelteLix {
    using UnityEngine;

    public class NGUIEventBean {
        public string type = string.Empty;
        public GameObject go;
        public Dispatcher.Method method;
    }
}
