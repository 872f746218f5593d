using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// A speech cloud over a role, on the pooled "UI/ChatCloud" label. It appears after delay, stays
	/// ShowTime seconds over the followed transform and is then freed.
	/// </summary>
	public class ChatCloudEffectPlayer
	{
		public const float ShowTime = 3f;

		private static List<ChatCloudEffectPlayer> _clouds = new List<ChatCloudEffectPlayer>();

		private UIEffectFollower _follower;

		public void play(string str, Vector3 pos, Transform followTransform, float delay)
		{
			_follower = UIEffectFollower.Spawn("UI/ChatCloud");
			if (_follower == null)
			{
				return;
			}
			UILabel label = _follower.GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.text = str;
			}
			_follower.worldPos = pos;
			_follower.followTransform = followTransform;
			_follower.height = 0;
			_follower.delay = delay;
			_follower.lifeTime = ShowTime;
			_follower.onEnd = free;
			_follower.Begin();
			_clouds.Add(this);
		}

		public void free()
		{
			_clouds.Remove(this);
			if (_follower != null)
			{
				_follower.onEnd = null;
				GamePool.despawn(_follower.gameObject);
				_follower = null;
			}
		}

		public static void closeAllChatCloud()
		{
			foreach (ChatCloudEffectPlayer cloud in _clouds.ToArray())
			{
				cloud.free();
			}
			_clouds.Clear();
		}
	}
}
