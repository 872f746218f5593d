/*
 * Holds an id and four text fields, which callers assign directly.
 */
namespace VelteLix {
    using UnityEngine;

    public class OrderXMLBean {
        public int id;
        public string name;
        public string process;
        public string bean;
        public string info;
    }
}
