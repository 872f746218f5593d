/*
 * Belongs to one entry in the shop list and holds the item, skill, innate or weapon data that
 * entry shows, together with that entry's buttons. Each button handler forwards the data and the
 * entry itself to GameData.shopNgui and then refreshes the description through ItemDescribe.
 * ItemDescribe passes all four data fields, and ShopNGUI uses the first non-null one in the order
 * item, skill, weapon, innate. GameData.shopNgui must already be set by ShopNGUI.Start before any
 * handler runs.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteLix;

public class ShopTaskItemCenter : MonoBehaviour
{
    public UITexture LockIcon;
    public UISprite ItemPic;
    public UIButton selected;
    public UIPanel LeftUpPic;
    public List<UITexture> LeftUpStar;
    public UISprite LeftDownPic1;
    public UISprite LeftDownPic2;
    public UILabel LeftUp;
    public UILabel LeftDown;
    public UILabel RightDown;

    #region 不同panel button
    //物品按钮
    public ItemData data;
    public UIButton ButtonBag1;
    public UIButton ButtonBag2;
    public UIButton ButtonBag3;
    public UIButton ButtonBag4;


    //技能按钮
    public SkillData sdata;
    public UIButton ButtonSkill1;
    public UIButton ButtonSkill2;
    public UIButton ButtonSkill3;

    //天赋按钮
    public InnateData idata;
    public UIButton ButtonInnate1;
    public UIButton ButtonInnate2;
    public UIButton ButtonInnate3;

    //武器按钮
    public WeaponData wdata;
    public UIButton Buttonweapon1;
    public UIButton Buttonweapon2;
    public UIButton Buttonweapon3;
    public UIButton Buttonweapon4;
    public UIButton Buttonweapon5;
    public UISprite Buttonweapon5Pic;
    public UILabel Buttonweapon4Lab;
    public UILabel Buttonweapon5Lab;
    #endregion


    //点击购买
    public void BuyItem(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~buyItem~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.BuyItem(data, btn, this);
        ItemDescribe(btn);
    }

    //装备物品
    public void EquipItem(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~EquipItem~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.EquipItem(data, btn, this);
        ItemDescribe(btn);
    }

    //卸载物品
    public void UnloadItem(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~UnloadItem~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.UnloadItem(data, btn, this);
        ItemDescribe(btn);
    }

    //购买技能
    public void BuySkill(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~BuySkill~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.UpgradeSkill(sdata, btn, this);
        ItemDescribe(btn);
    }

    public void BuySkillByDiamond(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~BuySkillByDiamond~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.UpgradeSkillIgnore(sdata, btn, this);
        ItemDescribe(btn);
    }

    //快速升级
    public void NeedLevel(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~NeedLevel~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.showLevelEnoughPanel(btn);
    }

    //升级天赋
    public void Upgrade(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~Upgrade~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.Upgrade(idata, btn, this);
        ItemDescribe(btn);
    }

    public void UpgradeIgnoreLv(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~UpgradeIgnoreLv~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.UpgradeIgnoreLv(idata, btn, this);
        ItemDescribe(btn);
    }

    //buy和设置成当前枪
    public void BuyGun(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~BuyGun~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.BuyGun(wdata, btn, this);
        ItemDescribe(btn);
    }

    public void buyGunIgnoreLevel(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~buyGunIgnoreLevel~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.buyGunIgnoreLevel(wdata, btn, this);
        ItemDescribe(btn);
    }

    //升级枪
    public void UpdateGun(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~UpdateGun~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.UpdateGun(wdata, btn, this);
        ItemDescribe(btn);
    }

    //改变枪
    public void ChangeGun(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~ChangeGun~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.ChangeGun(wdata, btn, this);
        ItemDescribe(btn);
    }

    //显示说明
    public void ItemDescribe(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~ItemDescribe~~~~~~~~");
        ShopNGUI shop = GameData.shopNgui;
        shop.ItemDescribe(data, sdata, idata, wdata, btn, this);
    }

}
