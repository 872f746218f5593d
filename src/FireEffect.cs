/*
 * Tints an enemy's skinned meshes while it burns or is frozen, and freezing also cuts its target
 * speed to a tenth until a delay runs out. startBurn and startFrozen set the color, delay and
 * start time, keep HitFlash's stored color in step and enable the component. OnEnable then starts
 * Flash, which waits until start time plus delay has passed, restores white, the saved speed and
 * both flags, and disables the component again.
 */
using System.Collections;
using UnityEngine;

public class FireEffect : MonoBehaviour {
	float _startTime = 0;
	SkinnedMeshRenderer[] _renderArray;
	Color _changeColor;
	/// <summary>
	/// Speed saved before freezing; 0 means none is saved, and Flash zeroes it again after
	/// restoring it.
	/// </summary>
	float _oldSpeed = 0;

	bool _isBurn = false;
	bool _isFrozen = false;
	public bool isBurn {
		get {
			return _isBurn;
		}
	}
	public bool isFrozen {
		get {
			return _isFrozen;
		}
	}

	float _delayTime = 10;
	HitFlash _hitFlash;

	void Start() {
		_hitFlash = this.GetComponent<HitFlash>();
		_renderArray = this.GetComponentsInChildren<SkinnedMeshRenderer>();
	}
	public void startBurn(float delay = 1f) {
		_changeColor = new Color(0.4f, 0.4f, 0.4f, 1);
		_delayTime = delay;
		// Delay and start time are refreshed before the early return, so burning an already
		// burning enemy extends the effect without recoloring it.
		_startTime = Time.time;

		if(_isBurn )
			return;
		_isBurn = true;

		if (_hitFlash != null) {
			_hitFlash.setOldColor(_changeColor);
		}

		setColor(_changeColor);

		// Enabling runs OnEnable, which starts the Flash wait; if the component is already
		// enabled, the running wait picks up the new start time instead.
		if (this.enabled == false) {
			this.enabled = true;
		}
	}

	public void startFrozen(float delay = 1f) {
		EnemyStatus enemyStatus = this.GetComponent<EnemyStatus>();
		if (enemyStatus == null) {
			return;
		}
		_changeColor = new Color(0.5f, 0.5f, 1f, 1);
		_delayTime = delay;
		_startTime = Time.time;

		if(_isFrozen )
			return;
		_isFrozen = true;

		if (_hitFlash != null) {
			_hitFlash.setOldColor(_changeColor);
		}

		if (_oldSpeed == 0) {
			float oldData = enemyStatus.data.MSpeed;
			_oldSpeed = oldData;
		}
		// For example, an MSpeed of 4 gives a target speed of 0.4 while frozen.
		enemyStatus.TargetSpeed = _oldSpeed * 0.1f;
		setColor(_changeColor);

		if (this.enabled == false) {
			this.enabled = true;
		}
	}
	void OnEnable() {
		_renderArray = this.GetComponentsInChildren<SkinnedMeshRenderer>();
		_hitFlash = this.GetComponent<HitFlash>();
		_startTime = Time.time;
		// The wait rechecks the start time and delay each frame, so a later call that changes
		// the delay takes effect at once.
		StartCoroutine(Flash());
	}
	void OnDisable() {
		_startTime = 0;
	}

	void setColor(Color color) {

		SkinnedMeshRenderer renderer;
		for (int i = 0; i < _renderArray.Length; i++) {
			renderer = _renderArray[i];
			if (renderer == null || renderer.material == null)
				continue;
			renderer.material.color = color;
		}
	}

	IEnumerator Flash() {
		EnemyStatus enemyStatus = this.GetComponent<EnemyStatus>();
		if (enemyStatus == null) {
			yield break;
		}
		while (Time.time < _startTime + _delayTime) {
			yield return null;
		}

		// Only a frozen enemy has a saved speed, so a burn alone leaves the target speed
		// untouched.
		if (_oldSpeed > 0) {
			enemyStatus.TargetSpeed = _oldSpeed;
			_oldSpeed = 0;
		}
		setColor(Color.white);

		if (_hitFlash != null) {
			_hitFlash.setOldColor(Color.white);
		}
		_isBurn = false;
		_isFrozen = false;
		this.enabled = false;

	}
}
