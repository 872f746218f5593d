/*
 * Disabled on Awake until ShakeForSeconds enables it; the two floats are inspector settings.
 */
using UnityEngine;

public class CameraShakeZombie : MonoBehaviour {
	public float shakeInterval = 0.1f;
	public float maxShakeUV = 0.02f;
	
	void Awake() {
		enabled = false;
	}

	public void ShakeForSeconds(float time) {
		enabled = true;
	}
}
