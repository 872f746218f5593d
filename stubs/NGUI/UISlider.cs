// Stand-in for NGUI's UISlider: a value from 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] private float mValue = 1f;

	// NGUI 2's name for the value.
	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
