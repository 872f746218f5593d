/*
 * Applies a fixed scale factor of 1 to the object's scale and x/y position, and sets z to 1.
 */
using UnityEngine;

public class WheelScale : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        float scale = 1;
        transform.localScale = new Vector3(scale, scale, 1);
        transform.localPosition = new Vector3(transform.localPosition.x * scale, transform.localPosition.y * scale, 1);
    }
}
