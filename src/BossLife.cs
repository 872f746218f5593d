/*
 * Write-only setters push boss data into a health bar widget. They set the head sprite, name text,
 * bar width and visibility, and visibility is toggled by activating or deactivating the whole
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossLife : MonoBehaviour
{
    public UISprite bossHeadPic;
    public UISprite healthBar;
    public UILabel bossName;
    public List<Texture> bossPics;
    Texture bossHead;
    bool isShow = false;

    public string BossHead
    {
        set { this.bossHeadPic.spriteName = value; }
    }

    public float HpPercentage
    {
        set 
        {
            if (value <= 0.00001f)
            {
                value = 0.00001f;
            }
            // Width is 295 times the fraction, truncated to int. For example, 0.5 gives 147 and 1
            // gives 295, while values at or below the floor give 0.
            this.healthBar.width = (int)(295 * value); 
        }
    }

    public string BossName
    {
        set { this.bossName.text = value; }
    }

    public bool IsShow
    {
        set { this.gameObject.SetActive(value); }
    }
}
