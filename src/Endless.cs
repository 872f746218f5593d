using UnityEngine;

/// <summary>
/// The endless mode panel on the battle HUD: wave, score and kill counts, each a caption label and
/// a value label.
/// </summary>
[System.Serializable]
public class Endless
{
	public GameObject endlessPanel;
	public UILabel waveLabel;
	public UILabel waveValue;
	public UILabel scoreLabe;
	public UILabel scoreValue;
	public UILabel killLabel;
	public UILabel killValue;
}
