// Stand-in for Thinksquirrel's CameraShake: shakes the listed cameras back and forth around where
// they stand, each shake smaller by the decay, and puts them back when done.
using System.Collections.Generic;
using UnityEngine;

namespace Thinksquirrel.Utilities
{
	public class CameraShake : MonoBehaviour
	{
		public static CameraShake instance;

		public List<Camera> cameras = new List<Camera>();
		public int numberOfShakes = 2;
		// Largest offset along each axis on the first shake.
		public Vector3 shakeAmount = Vector3.one;
		// Largest turn in degrees about each axis on the first shake.
		public Vector3 rotationAmount = Vector3.one;
		// Distance in units a camera travels on one shake; with speed it sets each shake's length.
		public float distance = 0.1f;
		public float speed = 50f;
		// Share of the amount lost on each following shake (0..1).
		public float decay = 0.2f;
		// Set to stop the running shake on the next frame.
		public bool stopNow;

		private bool _shaking;
		private int _shakeIndex;
		private float _shakeTime;
		private Vector3 _offset;
		private Vector3 _turn;
		private readonly List<Vector3> _startPositions = new List<Vector3>();
		private readonly List<Quaternion> _startRotations = new List<Quaternion>();

		static CameraShake()
		{
			EngineHost.ResetHooks.Add(() => instance = null);
		}

		protected void Awake()
		{
			instance = this;
		}

		protected void OnDestroy()
		{
			if (instance == this)
				instance = null;
		}

		public bool IsShaking()
		{
			return _shaking;
		}

		public void Shake()
		{
			if (_shaking)
				CancelShake();
			_startPositions.Clear();
			_startRotations.Clear();
			for (int i = 0; i < cameras.Count; i++)
			{
				Transform t = cameras[i] != null ? cameras[i].transform : null;
				_startPositions.Add(t != null ? t.localPosition : Vector3.zero);
				_startRotations.Add(t != null ? t.localRotation : Quaternion.identity);
			}
			stopNow = false;
			_shaking = numberOfShakes > 0;
			_shakeIndex = 0;
			_shakeTime = 0;
			NextShake();
		}

		public void CancelShake()
		{
			if (!_shaking)
				return;
			_shaking = false;
			for (int i = 0; i < cameras.Count && i < _startPositions.Count; i++)
			{
				if (cameras[i] == null)
					continue;
				cameras[i].transform.localPosition = _startPositions[i];
				cameras[i].transform.localRotation = _startRotations[i];
			}
		}

		private void NextShake()
		{
			// Each shake goes to the other side, at a random part of the amount, smaller by decay.
			float amplitude = Mathf.Pow(1 - decay, _shakeIndex) * (_shakeIndex % 2 == 0 ? 1 : -1);
			_offset = new Vector3(shakeAmount.x * Random.Range(0.5f, 1f), shakeAmount.y * Random.Range(0.5f, 1f),
				shakeAmount.z * Random.Range(0.5f, 1f)) * amplitude;
			_turn = rotationAmount * amplitude;
		}

		protected void Update()
		{
			if (stopNow)
			{
				stopNow = false;
				CancelShake();
			}
			if (!_shaking)
				return;
			float shakeLength = speed > 0 ? distance / speed : 0;
			_shakeTime += Time.deltaTime;
			while (_shakeTime >= shakeLength && _shaking)
			{
				_shakeTime -= shakeLength;
				_shakeIndex++;
				if (_shakeIndex >= numberOfShakes || shakeLength <= 0)
				{
					CancelShake();
					return;
				}
				NextShake();
			}
			// Out to the offset and back within one shake.
			float f = Mathf.Sin(Mathf.PI * _shakeTime / shakeLength);
			for (int i = 0; i < cameras.Count && i < _startPositions.Count; i++)
			{
				if (cameras[i] == null)
					continue;
				cameras[i].transform.localPosition = _startPositions[i] + _offset * f;
				cameras[i].transform.localRotation = _startRotations[i] * Quaternion.Euler(_turn * f);
			}
		}
	}
}
