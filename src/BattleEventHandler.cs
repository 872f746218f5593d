using UnityEngine;
using VelteLix;

/// <summary>
/// Receives the battle HUD's button messages (pause, shop, gun list, buying gold or diamonds) on
/// the BattleSceneNGUI object; the mode's subclass decides what each does to the running battle.
/// </summary>
public abstract class BattleEventHandler : MonoBehaviour
{
	protected BattleSceneManager SceneManager
	{
		get { return GameData.battleSceneManager; }
	}

	protected abstract void OnBuyGold();

	protected abstract void OnBuyDiamond();

	protected abstract void OnPause();

	protected abstract void OnOpenGunList();

	protected abstract void OnOpenShop();

	protected abstract void OnPurchasePanelClose();

	/// <summary>
	/// Closes the battle shop page.
	/// </summary>
	public virtual void OnCloseShop()
	{
		if (BattleShopMonoModule.instance.isShow)
		{
			BattleShopMonoModule.instance.hide();
		}
	}
}
