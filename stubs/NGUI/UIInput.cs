// Stand-in for NGUI's UIInput: a text field. What is typed (or set) shows on its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	[SerializeField] private string mValue = "";

	public string text
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null)
				label.text = mValue;
		}
	}
}
