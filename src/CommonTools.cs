/*
 * Refreshes the gold and diamond labels from PlayerStoreData and works out the experience fraction
 * for the current level.
 */
using UnityEngine;
using VelteLix;


public static class CommonTools
{
    public static void UpdateToken()
    {
        GameObject.Find("goldNum").GetComponent<UILabel>().text = PlayerStoreData.Instance.Gold.ToString();
        GameObject.Find("diamondNum").GetComponent<UILabel>().text = PlayerStoreData.Instance.Diamond.ToString();

        float expCount = 0f;
        float barLength = 0f;
        float barOffset = 0f;
        
		// At or above CsConst.MaxLevel the level is clamped back to the maximum and the fraction
		// is full. Otherwise Exp is divided by that level's requirement, with the 1.0f factor
		// forcing float division: 150 of 600 gives 0.25, a length of 50 and an offset of -50.
		if (PlayerStoreData.Instance.Level >= CsConst.MaxLevel)
		{
			PlayerStoreData.Instance.Level = CsConst.MaxLevel;
			expCount = 1.0f;
		}
		else
		{
            expCount = PlayerStoreData.Instance.Exp * 1.0f / StaticGameData.GetLevelExp(PlayerStoreData.Instance.Level);
		}

        barLength = expCount * 200f;
        barOffset = barLength - 100f;

        if (barLength <= 0)
        {
            barLength = 0.1f;
        }
    }
}
