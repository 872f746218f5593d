using UnityEngine;
using VelteLix;

/// <summary>
/// Top bar of the level select panel: the player's gold, diamonds and level. Other screens
/// refresh it through GameData.levelPanelManager after a purchase.
/// </summary>
public class LevelPanelManager : MonoBehaviour
{
	public UILabel Money_NUM;
	public UILabel DFI_NUM;
	public UILabel lev_NUM;

	void Awake()
	{
		GameData.levelPanelManager = this;
	}

	void Start()
	{
		refleshLevelTop();
	}

	void OnDestroy()
	{
		if (GameData.levelPanelManager == this)
		{
			GameData.levelPanelManager = null;
		}
	}

	public void refleshLevelTop()
	{
		if (Money_NUM != null)
		{
			Money_NUM.text = PlayerStoreData.Instance.Gold.ToString("N0");
		}
		if (DFI_NUM != null)
		{
			DFI_NUM.text = PlayerStoreData.Instance.Diamond.ToString("N0");
		}
		if (lev_NUM != null)
		{
			lev_NUM.text = PlayerStoreData.Instance.Level.ToString("N0");
		}
	}
}
