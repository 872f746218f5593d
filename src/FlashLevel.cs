/*
 * Animates the object each frame with a frame counter. Objects named "Tu_Cheaping" bob between two
 * local positions; all others pulse their scale between 1 and 1.6 on x and y.
 */
using UnityEngine;
using System.Collections;

public class FlashLevel : MonoBehaviour {

    private int n;
    public bool isflash = false;
    // Use this for initialization
    void Start()
    {
        this.transform.localScale = new Vector3(1, 1, 1);
        // The mode is chosen once from the GameObject's name at start.
        if (this.name == "Tu_Cheaping")
        {
            this.isflash = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isflash)
        {
            this.n++;
            if (n <= 60)
            {
                this.transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1.6f, 1.6f, 1f), 0.05f);
            }
            else if (n <= 120)
            {
                this.transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1, 1, 1), 0.05f);
                // Started every frame of the second phase. The first of these coroutines to finish
                // sets n to 0 about 11 frames later, which restarts the cycle.
                StartCoroutine("Reset");
            }
        }
        else
        {
            this.n++;
            if (n <= 70)
            {
                this.transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(250, -90, -5f), 0.03f);
            }
            else if (n <= 140)
            {
                this.transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(250, -160, -5f), 0.03f);
                StartCoroutine("Reset");
            }
        }
    }
    IEnumerator ResetValue()
    {
        yield return new WaitForSeconds(0.1f);
        this.n = 0;
    }
    IEnumerator Reset()
    {
        // The wait is 11 times the delta time of the frame that started the coroutine.
        yield return new WaitForSeconds(11 * Time.deltaTime);
        this.n = 0;
    }
}
