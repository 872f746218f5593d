/*
 * Holds a list of float arrays, created empty so it is not null after construction.
 */
namespace VelteLix {
    using System.Collections.Generic;
    using UnityEngine;

    public class PlayBoomBean {
        public List<float[]> list = new List<float[]>();
    }
}
