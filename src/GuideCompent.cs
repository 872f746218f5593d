/*
 * Registers its GameObject in the shared GameData.guideGameObject dictionary at Start, so guide
 * code can look it up by key. Shop item clones use their item sprite name as the key, and other
 * objects use their own name.
 */
using UnityEngine;

public class GuideCompent : MonoBehaviour {
    public GameObject offsetGameObjectOne;
    public GameObject offsetGameObjectTwo;

    void Start()
    {
        string spriteName = string.Empty;
        if (base.gameObject != null)
        {
            if (base.gameObject.name == "ShopItem(Clone)")
            {
                spriteName = base.gameObject.GetComponent<ShopTaskItemCenter>().ItemPic.spriteName;
            }
            else if (base.gameObject.name == "BattleShopItem(Clone)")
            {
                spriteName = base.gameObject.GetComponent<VelteLix.BattleShopItem>().Tu_Item.spriteName;
            }
            else
            {
                spriteName = base.gameObject.name;
            }
            if (!VelteLix.GameData.guideGameObject.ContainsKey(spriteName) )
            {
                VelteLix.GameData.guideGameObject.Add(spriteName, base.gameObject);
            }
            else if (VelteLix.GameData.guideGameObject[spriteName] == null)
            {
                VelteLix.GameData.guideGameObject.Remove(spriteName);
                VelteLix.GameData.guideGameObject.Add(spriteName, base.gameObject);
            }
                    
        }
    }
}
