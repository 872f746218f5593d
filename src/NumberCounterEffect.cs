using UnityEngine;
using System.Collections;

/// <summary>
/// Counts a label's number up from one value to another in a number of steps spread over a time,
/// as the battle result does for the gained experience and gold.
/// </summary>
public class NumberCounterEffect : MonoBehaviour
{
	public void showEffect(UILabel label, float from, float to, int steps, float duration)
	{
		StopAllCoroutines();
		StartCoroutine(Count(label, from, to, Mathf.Max(1, steps), duration));
	}

	IEnumerator Count(UILabel label, float from, float to, int steps, float duration)
	{
		float stepTime = duration / steps;
		for (int i = 1; i <= steps; i++)
		{
			label.text = ((int)Mathf.Lerp(from, to, (float)i / steps)).ToString();
			if (i < steps)
			{
				yield return new WaitForSeconds(stepTime);
			}
		}
	}
}
