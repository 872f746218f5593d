/*
 * A floating message. Each time it is enabled it goes back to a fixed local spot and scale and
 * shows tip in texColor. It then drifts upward at speed while it fades, and it despawns after
 * lastTime seconds. tip, texColor and lastTime must be set before it is enabled.
 */
using UnityEngine;
using System.Collections;
using VelteLix;

public class PlayerTip : MonoBehaviour
{
    [HideInInspector]
    public string tip;
    [HideInInspector]
    public Color texColor;
    [HideInInspector]
    public float fontSize = 20;//NGUI的宽高和倍数之间的关系
    public float lastTime;
    public float speed = 70;
    private float timeCounter;

    NGUIDynamicText nguiText;

    void Awake()
    {
        nguiText = GetComponent<NGUIDynamicText>();
    }

    void OnEnable()
    {
        Debug.Log("PlayerTip:" + tip);
        transform.localPosition = new Vector3(512, -300, 0);
        transform.localScale = new Vector3(15, 15, 1);
        nguiText.Text = tip;
        nguiText.color = texColor;
        nguiText.FontSize = (int)CsGUI.CY(fontSize);
        nguiText.alignment = TextAlignment.Center;
        nguiText.anchor = TextAnchor.MiddleCenter;
        // The timer restarts on every enable, so a pooled tip fades from the start again.
        timeCounter = lastTime;
        StartCoroutine(FadeOut());
    }

    void Update()
    {
        timeCounter -= Time.deltaTime;
        // Alpha falls linearly to zero at lastTime but starts above 1: with lastTime 2 it is 2 /
        // 1.5 at the start and reaches 1 after half a second.
        texColor.a = timeCounter / (lastTime - 0.5f);
        nguiText.color = texColor;
        transform.localPosition += new Vector3(0, speed*Time.deltaTime, 0);
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(lastTime);
        VelteLix.GamePool.despawn(gameObject);
    }
}
