/*
 * Controls one item slot. SetItemButton fills in the skill id, icon, price and count, and the
 * Number setter later swaps between the count label and the price-type sprite as the count
 * changes. IsEnable and Update run a cooldown mask: disabling covers the button and turns off its
 * collider, then Update drains the mask over duration seconds.
 */
using UnityEngine;

public class ItemButton : MonoBehaviour
{
    public int itemSkillID;
    public UISprite maskSprite;
    public UISprite iconSprite;
    public UISprite moneyTypeSprite;
    public UILabel money;
    public UILabel number;

    public float duration;




    public bool IsEnable
    {
        set
        {
            Debug.Log("Set ItemButton Enabled : " + value);
            if (value)
            {
                maskSprite.fillAmount = 0;
                maskSprite.gameObject.SetActive(false);
                collider.enabled = true;
            }
            else
            {
                maskSprite.fillAmount = 1;
                maskSprite.gameObject.SetActive(true);
                collider.enabled = false;
            }
        }
    }

    void Update()
    {
        if (maskSprite.fillAmount > 0)
        {
            // With duration 2 the fill drops 0.5 per second, so a full mask empties in about 2
            // seconds; the collider stays off until IsEnable is set true.
            maskSprite.fillAmount -= (1f / duration) * Time.deltaTime;
        }
    }

    public int Number
    {
        set
        {
            // A count of zero hides the count label and shows the price-type sprite.
            if (value == 0)
            {
                if (moneyTypeSprite)
                {
                    moneyTypeSprite.gameObject.SetActive(true);
                }

                if (number)
                {
                    number.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!number)
                {
                    return;
                }

                number.text = value.ToString();

                // The swap runs only when the count label was hidden, so repeated nonzero updates
                // just change the text.
                if (!number.gameObject.activeSelf)
                {
                    if (moneyTypeSprite)
                    {
                        moneyTypeSprite.gameObject.SetActive(false);
                    }
                    number.gameObject.SetActive(true);
                }
            }
        }
    }

    public void SetItemButton(int skillID, string sprite, int num, int price, bool payGold)
    {
        itemSkillID = skillID;
        iconSprite.spriteName = sprite;
        number.text = num.ToString();
        if (moneyTypeSprite)
        {
            moneyTypeSprite.spriteName = payGold ? "bg_gold" : "bg_diamond";
        }
        money.text = price.ToString();

        // This tests num > 0, while the Number setter tests only for zero, so a negative count
        // shows the price sprite here but a count there.
        if (num > 0)
        {
            if (moneyTypeSprite)
            {
                moneyTypeSprite.gameObject.SetActive(false);
            }

            number.gameObject.SetActive(true);
        }
        else
        {
            if (moneyTypeSprite)
            {
                moneyTypeSprite.gameObject.SetActive(true);
            }

            number.gameObject.SetActive(false);
        }
    }
}
