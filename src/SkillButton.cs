/*
 * Shows a skill's cooldown and active-duration progress as two fill masks and can block or clear
 * both.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour
{
    public int skillID;
    public UISprite skillIcon;
    public UISprite cdMask;
    public UISprite durationMask;
    public float CD
    {
        set
        {
            // Takes elapsed progress from 0 to 1 and inverts it, so 0.25 leaves the mask 0.75
            // full.
            cdMask.fillAmount = 1 - value;
        }
    }

    public float Duration
    {
        set
        {
            durationMask.fillAmount = 1 - value;
        }
    }

    public bool IsEnable
    {
        set
        {
            if (value)
            {
                if (collider)
                {
                    collider.enabled = true;
                }
                if (cdMask)
                {
                    cdMask.fillAmount = 0;
                }

                if (durationMask)
                {
                    durationMask.fillAmount = 0;
                }
            }
            else
            {
                // Disabling fills both masks but leaves the collider as it was, unlike the
                // enabling branch.
                if (cdMask)
                {
                    cdMask.fillAmount = 1;
                }

                if (durationMask)
                {
                    durationMask.fillAmount = 1;
                }
            }
        }
    }
}
