/*
 * Holds the sign button and logs when its click handler runs.
 */
using UnityEngine;

public class DailySignItemCenter : MonoBehaviour {

	public UIImageButton _btnSign;

	public void btnSignClick(GameObject btn) {
		Debug.Log ("~~~~~~~~~~~btnSignClick~~~~~~~~");
	}

}
