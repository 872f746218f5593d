/*
 * Pulses the object's scale: over a 61-frame cycle it eases toward 1.07 for 30 frames, back toward
 * 1.0 for 30, then resets the counter.
 */
using UnityEngine;

public class EnterGameFlash : MonoBehaviour {
    private int n;
    // Use this for initialization
    void Start () {
        this.transform.localScale = new Vector3(1, 1, 1);
    }
	
	// Update is called once per frame
	void Update () {
        float min = 1.07f;
        float max = 1.0f;
        int margin = 30;
        this.n++;
        if (n <= margin)
        {
            // Lerp by 0.03 each frame only approaches the target, so the peak stays slightly below
            // 1.07.
            this.transform.localScale = Vector3.Lerp(this.transform.localScale, new Vector3(min, min, min), 0.03f);
        }
        else if (n <= margin * 2)
        {
            this.transform.localScale = Vector3.Lerp(this.transform.localScale, new Vector3(max, max, max), 0.03f);
        }
        else
        {
            n = 0;
        }    
    }
}
