/*
 * Forwards shop button clicks to the ShopNGUI on OutPanel, which is looked up once in Start. The
 * clicks cover tab switches, back buttons, fast level up and unloading slots one to three. Each
 * handler logs its name and then delegates.
 */
using UnityEngine;

public class ShopFunctionBtnClick : MonoBehaviour {
    /// <summary>
    /// Stays null until Start has run, and every handler calls through it.
    /// </summary>
    private ShopNGUI sn;
	// Use this for initialization
	void Start () 
    {
        sn = GameObject.Find("OutPanel").GetComponent<ShopNGUI>();      
	}
	
    public void checkSkillBut()
    {
        Debug.Log("~~~~~~~~~~~checkSkillBut~~~~~~~~");
        sn.clickSkill();
    }
    public void checkBagBut()
    {
        Debug.Log("~~~~~~~~~~~checkBagBut~~~~~~~~");
        sn.clickBag();
    }
    public void checkGunBut()
    {
        Debug.Log("~~~~~~~~~~~checkGunBut~~~~~~~~");
        // The gun button opens the weapon view.
        sn.clickWeapon();
    }
    public void checkPowerBut()
    {
        Debug.Log("~~~~~~~~~~~checkPowerBut~~~~~~~~");
        // The power button opens the innate view.
        sn.clickInnate();
    }
    public void clickBack()
    {
		// The guide is told about the exit before the shop closes.
		GuideManager.Instance.OnExitShop();
        Debug.Log("~~~~~~~~~~~clickBack~~~~~~~~");
        sn.exitShop();
    }
    public void clickEnoughBack()
    {
        Debug.Log("~~~~~~~~~~~clickEnoughBack~~~~~~~~");
        sn.HideEnoughPanel();
    }
    public void clickLevelEnoughBack()
    { 
        Debug.Log("~~~~~~~~~~~clickLevelEnoughBack~~~~~~~~");
        sn.hideLevelEnoughPanel();
    }
    public void clickFastLevelUp()    
    {
        Debug.Log("~~~~~~~~~~~clickFastLevelUp~~~~~~~~");
        sn.fastLevelUp();
    }
    //卸载东西
    public void UnloadItemOne()
    {
        Debug.Log("~~~~~~~~~~~UnloadItemOne~~~~~~~~");
        sn.UnloadItemOne();        
    }
    public void UnloadItemTwo()
    {
        Debug.Log("~~~~~~~~~~~UnloadItemTwo~~~~~~~~");
        sn.UnloadItemTwo();        
    }
    public void UnloadItemThree()
    {
        Debug.Log("~~~~~~~~~~~UnloadItemThree~~~~~~~~");
        sn.UnloadItemThree();        
    }
}
