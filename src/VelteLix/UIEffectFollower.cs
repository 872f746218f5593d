using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Drives a pooled UI effect shown over the scene: keeps it on the UI over a world position or
	/// a followed transform, lifts it by height over its life and calls onEnd when the life is
	/// over.
	/// </summary>
	public class UIEffectFollower : MonoBehaviour
	{
		public Vector3 worldPos;
		public Transform followTransform;
		/// <summary>
		/// UI pixels the effect rises over its life.
		/// </summary>
		public float height;
		public float lifeTime = 1f;
		/// <summary>
		/// UI z; below 0 draws in front of the rest of the panel.
		/// </summary>
		public float depth;
		public float delay;
		public System.Action onEnd;

		private float _startTime;

		public void Begin()
		{
			_startTime = Time.time;
			Place(0);
		}

		void LateUpdate()
		{
			float t = Time.time - _startTime - delay;
			if (t < 0)
			{
				return;
			}
			if (t >= lifeTime)
			{
				System.Action end = onEnd;
				onEnd = null;
				if (end != null)
				{
					end();
				}
				return;
			}
			Place(t / lifeTime);
		}

		private void Place(float progress)
		{
			if (followTransform != null)
			{
				worldPos = followTransform.position;
			}
			if (Camera.main == null)
			{
				return;
			}
			Vector3 vp = GameUtil.WorldToUIPosition(worldPos);
			transform.localPosition = new Vector3((vp.x - 0.5f) * CommonFunction.ScreenW,
				(vp.y - 0.5f) * CommonFunction.ScreenH + height * progress, depth);
		}

		/// <summary>
		/// The panel the effects are put on: the battle HUD in battle, else the UI camera.
		/// </summary>
		private static Transform UIParent
		{
			get
			{
				if (GameData.battleSceneNGUI != null && GameData.battleSceneNGUI.mainPanel != null)
				{
					return GameData.battleSceneNGUI.mainPanel.transform;
				}
				GameObject uiCamera = CommonFunction.getUICamera();
				return uiCamera != null ? uiCamera.transform : null;
			}
		}

		/// <summary>
		/// Spawns a pooled effect on the UI and gives it a follower.
		/// </summary>
		public static UIEffectFollower Spawn(string path)
		{
			GameObject go = GamePool.spawn(path, true);
			if (go == null)
			{
				return null;
			}
			go.transform.parent = UIParent;
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = Quaternion.identity;
			UIEffectFollower follower = go.GetComponent<UIEffectFollower>();
			if (follower == null)
			{
				follower = go.AddComponent<UIEffectFollower>();
			}
			follower.followTransform = null;
			follower.delay = 0;
			follower.depth = 0;
			follower.onEnd = null;
			return follower;
		}
	}
}
