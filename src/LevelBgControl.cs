/*
 * On enable, scales the effect object by the background texture's size relative to 1229×768, so a
 * 1229×768 texture gives scale 1.
 */
using UnityEngine;

public class LevelBgControl : MonoBehaviour {

    public  UITexture levelBg;
    public GameObject levelBgEffect;
    void OnEnable()
    {
        if (levelBgEffect != null && levelBg != null)
        {
            float scaleWidth = (float)levelBg.width / 1229f;
            float scaleHeight = (float)levelBg.height / 768f;

            levelBgEffect.transform.localScale = new Vector3(scaleWidth, scaleHeight, 1);
        }      
    }
}
