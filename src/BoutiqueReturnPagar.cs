/*
 * Eases its parent toward a shown or lowered position each frame, depending on isBack. ClosePanel
 * flips isBack and returns the parent to VelteLix.GamePool one second later. On destroy it calls
 * EnableOtherButton(false) on the Wheel object's LuckyWheelController, if that object exists.
 */
using UnityEngine;
using System.Collections;

public class BoutiqueReturnPagar : MonoBehaviour {
    public UIImageButton sureBtnLab;
    public UILabel getNum;
    public UILabel IsMax;
    public UILabel youget;
    public UITexture target;
    public UITexture token;
    public bool isBack;

    // Use this for initialization
	void Start () {
        isBack = false;
        
	}
	
	// Update is called once per frame
	void Update () {
        if (!isBack)
        {
            // Moves 10% of the remaining distance per frame, so speed depends on frame rate and
            // the target is approached rather than reached exactly.
            transform.parent.localPosition = Vector3.Lerp(transform.parent.localPosition, new Vector3(0, 0, -400), 0.1f);
        }
        else
        {
            transform.parent.localPosition = Vector3.Lerp(transform.parent.localPosition, new Vector3(0, -560, -400), 0.1f); 
        }
	}

    void OnDestroy()
    {
        GameObject wheel = GameObject.Find("Wheel");
        if (wheel != null)
        {
            wheel.GetComponent<LuckyWheelController>().EnableOtherButton(false);
        }
    }

    public void ClosePanel()
    {
        isBack = true;
        // Started by name, so this string must match the coroutine method's name.
        StartCoroutine("DelectPanel");
    }

    IEnumerator DelectPanel()
    {
        yield return new WaitForSeconds(1.0f);
        VelteLix.GamePool.despawn(transform.parent.gameObject);
    }
}
