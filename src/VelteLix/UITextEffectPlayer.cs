using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// A short text floating up over the scene on the pooled "UI/UITextEffect" label.
	/// </summary>
	public class UITextEffectPlayer
	{
		public const float LifeTime = 1.2f;

		private UIEffectFollower _follower;

		public void play(string str, Vector3 pos, float height, Transform followTransform, bool mustFront)
		{
			_follower = UIEffectFollower.Spawn("UI/UITextEffect");
			if (_follower == null)
			{
				return;
			}
			UILabel label = _follower.GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.text = str;
			}
			// In front of the other UI when asked to be.
			_follower.depth = mustFront ? -1f : 0f;
			_follower.worldPos = pos;
			_follower.followTransform = followTransform;
			_follower.height = height * UINumberEffectPlayer.RisePerHeight;
			_follower.lifeTime = LifeTime;
			_follower.onEnd = free;
			_follower.Begin();
		}

		public void free()
		{
			if (_follower != null)
			{
				_follower.onEnd = null;
				GamePool.despawn(_follower.gameObject);
				_follower = null;
			}
		}
	}
}
