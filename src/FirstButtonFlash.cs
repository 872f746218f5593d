/*
 * Flashes a label by counting frames: green at start, red at frame 40, green again at 80, then the
 * count restarts.
 */
using UnityEngine;

public class FirstButtonFlash : MonoBehaviour
{ 
        public UILabel firstChongZhiStr;

        void Start()
        {
            firstChongZhiStr.color = Color.green;
        }
        int n;
        void Update()
        {
            n++;
            if (n == 40)
            {
                firstChongZhiStr.color = Color.red;
            }
            if (n == 80)
            {
                firstChongZhiStr.color = Color.green;
                n = 0;
            }
        }
}
