// Stand-in for NGUI's UISpriteAnimation: while enabled, shows one after another the sprites of its
// UISprite's atlas whose names start with the prefix (in name order), framesPerSecond a second.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] private int mFPS = 30;
	[SerializeField] private string mPrefix = "";
	[SerializeField] private bool mLoop = true;

	private UISprite mSprite;
	private float mDelta = 0f;
	private int mIndex = 0;
	private bool mActive = true;
	private readonly List<string> mSpriteNames = new List<string>();

	private void Start()
	{
		RebuildSpriteList();
	}

	private void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0)
			return;
		mDelta += Time.unscaledDeltaTime;
		float rate = 1f / mFPS;
		while (mActive && rate < mDelta)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count)
			{
				mIndex = 0;
				mActive = mLoop;
			}
			if (mActive)
				mSprite.spriteName = mSpriteNames[mIndex];
		}
	}

	private void RebuildSpriteList()
	{
		mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null)
			return;
		List<string> names = mSprite.atlas.spriteNames;
		for (int i = 0; i < names.Count; i++)
		{
			if (string.IsNullOrEmpty(mPrefix) || names[i].StartsWith(mPrefix))
				mSpriteNames.Add(names[i]);
		}
		mSpriteNames.Sort(string.CompareOrdinal);
	}
}
