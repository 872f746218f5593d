// Stand-in for NGUI's UIInput: a text field. What is typed (or set) shows on its label.
// A click on the field selects it; while selected, the keys the host presses type into it:
// a letter key its letter as printed on the key, a digit key its digit, Backspace deletes.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	[SerializeField] private string mValue = "";

	private static UIInput _selected;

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

	private void OnClick()
	{
		_selected = this;
	}

	private void OnDisable()
	{
		if (_selected == this)
			_selected = null;
	}

	private void Update()
	{
		if (_selected != this)
			return;
		for (KeyCode key = KeyCode.A; key <= KeyCode.Z; key++)
			if (Input.GetKeyDown(key))
				text = mValue + (char)('A' + (key - KeyCode.A));
		for (KeyCode key = KeyCode.Alpha0; key <= KeyCode.Alpha9; key++)
			if (Input.GetKeyDown(key))
				text = mValue + (char)('0' + (key - KeyCode.Alpha0));
		if (Input.GetKeyDown(KeyCode.Backspace) && mValue.Length > 0)
			text = mValue.Substring(0, mValue.Length - 1);
	}
}
