using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// A damage number floating up over the scene. The pooled "UI/UINumberEffect" shows one sprite
	/// per character ("num_" + character); the numbers on screen are kept in playerList.
	/// </summary>
	public class UINumberEffectPlayer
	{
		public static List<UINumberEffectPlayer> playerList = new List<UINumberEffectPlayer>();

		/// <summary>
		/// UI pixels a number rises per unit of height.
		/// </summary>
		public const float RisePerHeight = 60f;
		public const float LifeTime = 0.8f;

		private UIEffectFollower _follower;

		public void play(string str, Vector3 pos, float height, Transform followTransform, bool mustFront, float scale = 1)
		{
			_follower = UIEffectFollower.Spawn("UI/UINumberEffect");
			if (_follower == null)
			{
				return;
			}
			UINumberEffect effect = _follower.GetComponent<UINumberEffect>();
			if (effect != null && effect.sprites != null)
			{
				for (int i = 0; i < effect.sprites.Length; i++)
				{
					UISprite sprite = effect.sprites[i];
					if (sprite == null)
					{
						continue;
					}
					sprite.gameObject.SetActive(i < str.Length);
					if (i < str.Length)
					{
						sprite.spriteName = "num_" + str[i];
					}
				}
			}
			_follower.transform.localScale = Vector3.one * scale;
			// In front of the other UI when asked to be.
			_follower.depth = mustFront ? -1f : 0f;
			_follower.worldPos = pos;
			_follower.followTransform = followTransform;
			_follower.height = height * RisePerHeight;
			_follower.lifeTime = LifeTime;
			_follower.onEnd = free;
			_follower.Begin();
			playerList.Add(this);
		}

		public void free()
		{
			playerList.Remove(this);
			if (_follower != null)
			{
				_follower.onEnd = null;
				GamePool.despawn(_follower.gameObject);
				_follower = null;
			}
		}

		/// <summary>
		/// Takes every number off the screen, at the end of a battle.
		/// </summary>
		public static void RemoveAll()
		{
			foreach (UINumberEffectPlayer player in playerList.ToArray())
			{
				player.free();
			}
			playerList.Clear();
		}
	}
}
