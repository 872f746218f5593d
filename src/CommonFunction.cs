/*
 * Shared static helpers for a Unity game built on NGUI and HOTween. They cover UI camera lookup, a
 * virtual screen size, hierarchy walks, gold drops, ground and obstacle ray casts, knockback
 * tweens, encrypted file I/O, Android bridge calls, purchase callbacks and hint queries for
 * recommended weapons. Several results are computed once and kept in static fields until the
 * process ends: the screen size, device key, kill count, layer mask and per-level road points.
 * Payment flow is driven by shared GameData state: a caller sets GameData.buyTypeGlobal, buyMoney
 * or showMoneyPurchasePanel picks GameData.alertSDKMoney from the carrier code, and afterBuyMoney
 * runs the matching reward before resetting the type to Null. ReadFile triggers the one-time
 * channel setup in getMobilePhoneType as a side effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VelteLix;
using ICSharpCode.SharpZipLib.Zip;
using Holoville.HOTween;
using System.Linq;
using System.IO;
using System.Text;
using UnityEngine;

public static class CommonFunction
{
	public static GameObject getUICamera ()
	{
		// Prefers the camera NGUI is currently routing events through; only if there is none does
		// it search for a camera rendering the "NGUI" layer, and it returns null when neither
		// exists.
		if (UICamera.eventHandler != null) {
			return UICamera.eventHandler.gameObject;
		}

		Camera camera = NGUITools.FindCameraForLayer (LayerMask.NameToLayer ("NGUI"));

		if (camera == null) {
			return null;
		}

		return camera.gameObject;
	}

	public static GameObject getUIRoot ()
	{
		// The root is taken to be the UI camera's direct parent, so null comes back both when no
		// camera is found and when the camera sits at the top of the hierarchy.
		GameObject camera = getUICamera ();

		if (camera == null || camera.transform.parent == null) {
			return null;
		}

		return camera.transform.parent.gameObject;
	}

	/// <summary>
	/// Zero means no map is selected; IsMapAccessable, IsMapFinished and IsHelpDeadExistBattle all
	/// return false while it is 0.
	/// </summary>
	public static int currentMapID = 0;
	/// <summary>
	/// Zero means not built yet. GetBulletHit and GetDirectionDistancePosition each fill it with
	/// their own layer set, and only the second includes "otherPlayer", so whichever runs first
	/// decides the mask both use from then on.
	/// </summary>
	private static int _bulletHitLayerValue = 0;
	/// <summary>
	/// Eight-character key from getDesDeviceID; the empty string marks it as not yet computed.
	/// </summary>
	private static string _deviceID = string.Empty;
	/// <summary>
	/// Time.time of the previous EatenGold call, accepted or not.
	/// </summary>
	private static float _lastEatenGoldTime = 0;
	/// <summary>
	/// Zero means recompute, so if no key in the config parses to a positive number the scan
	/// repeats on every call.
	/// </summary>
	private static int _maxKillCount = 0;
	/// <summary>
	/// Filled at the end of getMobilePhoneType; once non-empty, that method does nothing on later
	/// calls.
	/// </summary>
	private static string _mobileType = string.Empty;
	private static GameObject _globalData = null;
	/// <summary>
	/// 常规屏幕宽度
	/// </summary>
	private static float _screenW = 0;
	/// <summary>
	/// 常规屏幕高度
	/// </summary>
	private static float _screenH = 0;
	/// <summary>
	/// Two-level cache: level name maps to a HashMap from a floored "x-z" cell key to the ground
	/// point found there. Entries are never removed.
	/// </summary>
	private static HashMap _roadPositionMap = new HashMap (null);

	public static float ScreenW {
		get {
			// Fit-to-aspect: when the device is at least as wide as the design ratio, height stays
			// at normalScreenH and width is that height scaled by the device aspect; otherwise
			// width stays at normalScreenW and height grows. Computed once, so a later resolution
			// change is not picked up.
			if (_screenW == 0) {
				float height = VelteLix.GameConstants.normalScreenH, width = VelteLix.GameConstants.normalScreenW;
				if ((float)Screen.width / (float)Screen.height >= VelteLix.GameConstants.normalScreenW / VelteLix.GameConstants.normalScreenH) {
					height = VelteLix.GameConstants.normalScreenH;
					width = VelteLix.GameConstants.normalScreenH / Screen.height * Screen.width;
				} else {
					width = VelteLix.GameConstants.normalScreenW;
					height = VelteLix.GameConstants.normalScreenW / Screen.width * Screen.height;
				}
				_screenW = width;
			}
			return _screenW;
		}
	}

	public static float ScreenH {
		get {
			// Same computation as ScreenW, keeping the height; the two caches fill independently
			// on their first reads.
			if (_screenH == 0) {
				float height = VelteLix.GameConstants.normalScreenH, width = VelteLix.GameConstants.normalScreenW;
				if ((float)Screen.width / (float)Screen.height >= VelteLix.GameConstants.normalScreenW / VelteLix.GameConstants.normalScreenH) {
					height = VelteLix.GameConstants.normalScreenH;
					width = VelteLix.GameConstants.normalScreenH / Screen.height * Screen.width;
				} else {
					width = VelteLix.GameConstants.normalScreenW;
					height = VelteLix.GameConstants.normalScreenW / Screen.width * Screen.height;
				}
				_screenH = height;
			}
			return _screenH;
		}
	}

	/// <summary>
	/// 查找带Rigidbody的父对象
	/// </summary>
	/// <returns>The parent player go.</returns>
	/// <param name="child">Child.</param>
	public static GameObject FindParentPlayerGo (GameObject child)
	{
		Rigidbody rigidbody = null;
		Transform t = null;
		GameObject parentGo = null;

		if (child == null) {
			return null;
		}

		// The walk starts at the child itself, so the child is returned when it carries the
		// Rigidbody; null if no object up to the root has one.
		t = child.transform;

		while (t != null) {
			rigidbody = t.gameObject.GetComponent<Rigidbody> ();
			if (rigidbody != null) {
				parentGo = t.gameObject;
				break;
			}

			t = t.parent;
		}

		return parentGo;
	}

	public static GameObject FindParentRootGo (GameObject child)
	{
		Transform t = null;
		GameObject gameObject = null;
		GameObject childGo = null;

		if (child == null) {
			return null;
		}

		t = child.transform;
		childGo = t.gameObject;
		// Returns the object directly under the first ancestor whose name contains "GamePool". For
		// Root/GamePoolX/B/C starting at C: C and B fail the name test, then GamePoolX matches and
		// childGo is B. A child whose own name matches returns itself. The test only runs while t
		// has a parent, so a pool object at the top of the hierarchy is never matched and null
		// comes back.
		while (t.parent != null) {
			if (t.name.IndexOf ("GamePool") >= 0) {
				gameObject = childGo;
				break;
			}

			childGo = t.gameObject;
			t = t.parent;
		}

		return gameObject;
	}

	/// <summary>
	/// 获取killZombieXMLLMap配置中最存在的杀死的僵尸总数
	/// </summary>
	/// <returns>The max kill count.</returns>
	public static int GetMaxKillCount ()
	{
		if (_maxKillCount == 0) {
			// Keys of killZombieXMLLMap are parsed with StringUtil.chgInt and the largest is kept.
			ArrayList zombieCountList = GameData.killZombieXMLLMap.getKeyList ();
			int zombieCount;
			for (int i = 0; i < zombieCountList.Count; i++) {
				zombieCount = StringUtil.chgInt (zombieCountList [i]);
				if (zombieCount > _maxKillCount) {
					_maxKillCount = zombieCount;
				}
			}
		}
		return _maxKillCount;
	}

	public static bool EatenGold ()
	{
		bool result = true;
		// Throttle: returns false within 0.2 s of the previous call, and every call resets the
		// timer. For calls at 1.0, 1.1, 1.25 and 1.5 s the results are true, false (0.1 s gap),
		// false (0.15 s gap since 1.1) and true.
		if (Time.time - _lastEatenGoldTime < 0.2f) {
			result = false;
		}
		_lastEatenGoldTime = Time.time;
		return result;
	}

	public static IEnumerator DropGold (string itemName, Vector3 pos, int goldAmount, int perItemAmount = 8)
	{
		Vector3 itemPos = Vector3.zero;

		// Coroutine; the caller must start it with StartCoroutine. It pauses 0.02 s before
		// dropping anything and 0.03 s between piles.
		yield return new WaitForSeconds (0.02f);

		Ray ray = default(Ray);
		ray.origin = pos;

		//==================掉落金币处理开始
		int maxCount = 5;
		float distance = 0;
		float stepD = 0.3f;
		List<GameObject> goldList = new List<GameObject> ();
		GameObject[] golds = FindTag.instance.finds ("Gold", false);
		int nowGoldCount = golds.Length;

		// Number of piles is goldAmount / perItemAmount, clamped to 1..5. With goldAmount 16 and
		// perItemAmount 8 there are 2 piles; with goldAmount 5 the quotient is 0 and becomes 1.
		int count = goldAmount / perItemAmount;
		if (count > maxCount) {
			count = maxCount;
		}

		if (count <= 0) {
			count = 1;
		}

		for (int it = 0; it < count; it++) {
			//计算金币只能1+5个，并且金币只力度
			nowGoldCount++;
			if (nowGoldCount > 5) {
				continue;
			}
			
			GameObject itemGo;

			//求金币数量
			int goldCount;
			// A pile takes perItemAmount unless that would use up the remainder, in which case it
			// takes all of it. Trace for 16 in piles of 8: first 16-8=8>0 gives 8 with 8 left;
			// then 8-8=0 is not above 0, so the pile takes the last 8.
			if (goldAmount - perItemAmount > 0) {
				goldCount = perItemAmount;
			}
			else {
				goldCount = goldAmount;
			}
			goldAmount -= goldCount;

			// Reached when goldAmount was zero or negative, so no pile is spawned.
			if (goldCount <= 0) {
				continue;
			}

			//求金币位置
			yield return new WaitForSeconds (0.03f);

			itemGo = GamePool.spawn (itemName, true);
			// The pooled object is kept inactive while its transform is placed and is only
			// activated afterwards.
			itemGo.SetActive (false);

			itemGo.transform.position = Vector3.zero;
			// A random yaw gives a random horizontal forward; the pile lands on a ray from pos in
			// that direction, 1 + 0.15 * it units out and at pos's height, so the third pile (it =
			// 2) lands 1.3 units away.
			itemGo.transform.rotation = Quaternion.Euler (new Vector3 (0, MathUtil.random (0f, 360f), 0));
			ray.direction = itemGo.transform.forward; 
			itemPos = ray.GetPoint (it * 0.15f + 1);
			itemPos.y = pos.y;
			itemGo.transform.position = itemPos;
			itemGo.SetActive (true);
			// The spawned prefab must have a Gold component somewhere in its children; its value
			// is set to this pile's amount.
			Gold goldScript = itemGo.GetComponentInChildren<Gold> ();
			goldScript.gold = goldCount;
			goldList.Add (itemGo);
		}
		//==================掉落金币处理结束
	}

	public static void ZombieDie (EnemyStatus zombieStatus)
	{
		// Outside a battle scene there is no battle manager and the death is dropped without
		// notice.
		if (SceneTalkManager.instance.battleSceneManager != null) {
			SceneTalkManager.instance.battleSceneManager.ZombieDie (zombieStatus);
		}
	}

	public static bool WriteFile (string path, string data, bool desEncode = true)
	{
		FileStream fileStream = null;
		try {
			string desData = string.Empty;
			// Encrypted text is keyed by the device key, so a file written here decrypts only with
			// the same device ID. ReadFile always decrypts, including files written with desEncode
			// false.
			if (desEncode) {
				GameDES des = new GameDES ();
				des.Key = getDesDeviceID ();
				desData = des.Encrypt (data);
			} else {
				desData = data;
			}

			
			byte[] byte1 = System.Text.Encoding.UTF8.GetBytes (desData);
			// FileMode.Create truncates an existing file. Any exception is logged and turns into a
			// false result.
			using (fileStream = new System.IO.FileStream (path, FileMode.Create, FileAccess.Write)) {
				fileStream.Write (byte1, 0, byte1.Length);

			}
		} catch (Exception e) {
			Debug.Log (e.Message + "\n" + e.StackTrace);
			return false;
		} finally {
			try {
				if (fileStream != null) {
					fileStream.Close ();
				}
				
			} catch (Exception e) {
				Debug.Log (e.Message + "\n" + e.StackTrace);
			}
		}

		return true;
	}

	public static string ReadFile (string path)
	{
		string content = string.Empty;
		FileStream fileStream = null;
		try {
			// The whole file is read as UTF-8 text; decryption happens only after the using block
			// has closed the stream.
			using (fileStream = new System.IO.FileStream (path, FileMode.Open)) {
				byte[] byte1 = new byte[0];
				BinaryReader br = new BinaryReader (fileStream);
				br.BaseStream.Seek (0, SeekOrigin.Begin);
				byte1 = br.ReadBytes ((int)br.BaseStream.Length);
				content = System.Text.Encoding.UTF8.GetString (byte1, 0, byte1.Length);
			}

			GameDES des = new GameDES ();
			des.Key = getDesDeviceID ();
			// Runs the one-time channel and version setup as a side effect of the first read; it
			// does nothing to the content.
			getMobilePhoneType ();
			content = des.Decrypt (content);
		} catch (Exception e) {
			Debug.Log (e.Message + "\n" + e.StackTrace);
			// Missing files and decryption errors both end here, so an empty result cannot tell
			// "no file" from "failed".
			return string.Empty;
		} finally {
			try {
				if (fileStream != null) {
					fileStream.Close ();
				}

			} catch (Exception e) {
				Debug.Log (e.Message + "\n" + e.StackTrace);
			}
		}
		return content;
	}

	public static int GetInitDiamond ()
	{
		// Non-release builds start with much larger balances than release builds.
		if (!GameData.isRelease) {
			return 10000;
		} else {
			return 10;
		}
	}

	public static int GetInitGold ()
	{
		if (!GameData.isRelease) {
			return 100000;
		} else {
			return 10;
		}
	}

	public static void ChangeButtonStatus (UIButton button, string spriteName)
	{
		// A null spriteName is not equal to string.Empty and passes this check.
		if (button == null || spriteName == string.Empty) {
			return;
		}

		// All four states get the same sprite, so the button looks the same in every state, and it
		// is then marked selected.
		button.normalSprite = spriteName;
		button.pressedSprite = spriteName;
		button.hoverSprite = spriteName;
		button.disabledSprite = spriteName;
		button.selected = true;
	}

	public static void ResetScrollView (UIScrollView scrollView, Vector3 pos)
	{
		if (scrollView == null) {
			return;
		}

		// Position and clip offset are zeroed before MoveRelative, so pos acts as an offset from
		// the top rather than adding to the current scroll. A UIPanel must be on the same object.
		UIPanel panel = scrollView.GetComponent<UIPanel> ();
		scrollView.transform.localPosition = Vector3.zero;
		panel.clipOffset = Vector2.zero;
		scrollView.MoveRelative (pos);
	}

	public static Vector3 getRoadPosition (Vector3 origin)
	{
		string levelName = Application.loadedLevelName;
		HashMap roadPositionMap = (HashMap)_roadPositionMap.get (levelName);
		if (roadPositionMap == null) {
			roadPositionMap = new HashMap (null);
			_roadPositionMap.put (levelName, roadPositionMap);
		}
		// Cache key is the floored x and z, so all points in a 1x1 cell share one result whatever
		// their height. Origin (3.7, 2, -1.2) gives Floor values 3 and -2 and the key "3--2".
		float x = Mathf.Floor (origin.x);
		float z = Mathf.Floor (origin.z);
		string key = x + "-" + z;
		if (roadPositionMap.contains (key)) {
			return (Vector3)roadPositionMap.get (key);
		}


		// Casts downward from 10 units above the origin for 20 units on the "Road" layer only, so
		// ground up to 10 units below the origin is found.
		origin.y = origin.y + 10f;
		RaycastHit rayCast = new RaycastHit ();
		LayerMask layerMask = (LayerMask)(1 << LayerMask.NameToLayer ("Road"));
		Vector3 point;
		if (Physics.Raycast (origin, -Vector3.up, out rayCast, 20f, layerMask.value)) {
			point = rayCast.point;
		}
		else {
			// A miss yields Vector3.zero, and that value is cached for the cell like a real hit.
			point = Vector3.zero;
		}

		roadPositionMap.put (key, point);
		return point;
	}

	public static RaycastHit GetBulletHit (Vector3 origin, Vector3 direction, bool originGoBack = true, bool xzPlane = true)
	{
		if (_bulletHitLayerValue == 0) {
			_bulletHitLayerValue = (LayerMask)(1 << LayerMask.NameToLayer ("Default") | 1 << LayerMask.NameToLayer ("zombie") | 1 << LayerMask.NameToLayer ("Wall") | 1 << LayerMask.NameToLayer ("damagableWall") | 1 << LayerMask.NameToLayer ("damagableItem") | 1 << LayerMask.NameToLayer ("ground") | 1 << LayerMask.NameToLayer ("Road"));
		}

		// With xzPlane the cast is kept horizontal. With originGoBack the start moves one unit
		// back along the direction, so colliders touching the original origin can still be hit.
		if (xzPlane) {
			direction.y = 0;
		}
		if (originGoBack) {
			Ray tRay = new Ray (origin, -direction);
			origin = tRay.GetPoint (1);
		}

		RaycastHit hit;
		hit = new RaycastHit ();
		// Range is 10 units. When nothing is hit, the default RaycastHit is returned with a null
		// collider, which callers must check.
		if (Physics.Raycast (origin, direction, out hit, 10f, _bulletHitLayerValue)) {

		}

		return hit;
	}

	/// <summary>
	/// 一个物体飞向最近的地板
	/// </summary>
	/// <param name="go">Go.</param>
	public static float FlyDropBack (GameObject go)
	{
		TweenParms parms = null;
		Vector3 dropPosition, currentPosition;
		float flySpeed = 50f;
		if (go == null) {
			return 0;
		}
		currentPosition = go.transform.position;
		// A missed road cast comes back as Vector3.zero, making the target (0, 0.2, 0).
		dropPosition = CommonFunction.getRoadPosition (currentPosition);
		dropPosition.y += 0.2f;
		// Objects already at or below the target do not move and 0 is returned.
		float height = currentPosition.y - dropPosition.y;
		if (height <= 0) {
			return 0;
		}

		// Duration grows with height at 50 units per second plus a fixed 1.2 s for the bounce
		// ease; a drop of 10 units takes 0.2 + 1.2 = 1.4 s. The duration is returned so callers
		// can wait for the landing.
		float flyRunTime = height / flySpeed + 1.2f;
		parms = new TweenParms ();	
		parms.Prop ("position", dropPosition);
		parms.Ease (EaseType.EaseOutBounce);
		parms.Loops (1, LoopType.YoyoInverse);
		parms.Delay (0);
		HOTween.To (go.transform, flyRunTime, parms);
		return flyRunTime;
	}

	/// <summary>
	/// 强制后退
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="direction">Direction.</param>
	/// <param name="speed">Speed.</param>
	/// <param name="distance">Distance.</param>
	public static void ForceBack (GameObject go, Vector3 direction, float speed, float distance, float flyHeight = 0)
	{
		TweenParms parms = null;
		// A zero speed means no push.
		if (go == null || speed == 0) {
			return;
		}
		Vector3 distancePosition = GetDirectionDistancePosition (go, direction, distance, flyHeight);

		parms = new TweenParms ();	
		parms.Prop ("position", distancePosition);
		parms.Ease (EaseType.EaseOutCubic);
		parms.Loops (1, LoopType.YoyoInverse);
		parms.Delay (0);
		// With SpeedBased set, HOTween reads the duration argument as units per second, so speed
		// is a speed and the time follows from the distance.
		parms.SpeedBased (true);
		HOTween.To (go.transform, speed, parms);
	}

	/// <summary>
	/// 飞行倒退
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="direction">Direction.</param>
	/// <param name="speed">Speed.</param>
	/// <param name="distance">Distance.</param>
	/// <param name="height">Height.</param>
	/// <param name="isHalf">If set to <c>true</c> is half.</param>
	public static float FallBack (GameObject go, Vector3 direction, float speed, float distance, float height, bool isHalf = false)
	{
		Vector3 origin, distancePosition;
		Vector3[] positions = null;
		float[] percentages = null;

		float flySpeed;

		Sequence sq;
		float flyRunTime = 0;
		if (go == null || speed == 0) {
			return 0;
		}

		origin = go.transform.position;
		distancePosition = GetDirectionDistancePosition (go, direction, distance);
		// The target is already pulled back from obstacles; the horizontal gap to it is what gets
		// measured, and anything under 0.5 units cancels the fall.
		distance = MathUtil.distanceXZ (origin, distancePosition);

		percentages = GameUtil.simulateGravitySplitTime ();

		if (distance < 0.5f) {
			return 0;
		}
		// The path from getSinPath must have at least three points. percentages must have at least
		// as many entries as positions, since both are indexed by i.
		positions = GameUtil.getSinPath (origin, distancePosition, height, isHalf);

		if (positions.Length < 3) {
			return 0;
		}

		// flySpeed is the total flight time: horizontal distance divided by speed. Distance 4 at
		// speed 8 gives 0.5 s, and each path segment gets its fraction of that from percentages.
		flySpeed = distance / speed;

		sq = new Sequence ();
		for (int i = 0; i < positions.Length; i++) {
			sq.Append (HOTween.To (go.transform, percentages [i] * flySpeed, new TweenParms ().Prop ("position", positions [i])));
		}

		sq.Play ();

		// Returns the horizontal distance covered, not a time, unlike FlyDropBack.
		return distance;
	}

	public static Vector3 GetDirectionDistancePosition (GameObject go, Vector3 direction, float distance, float flyHeight = 0)
	{
		if (go == null) {
			return Vector3.zero;
		}
		if (distance == 0) {
			return go.transform.position;
		}
		Vector3 origin = go.transform.position;

		// For grounded pushes (flyHeight <= 0) the cast starts at y = 0.1 and, further down, the
		// direction is flattened, so the target also lies at y = 0.1.
		if (flyHeight <= 0) {
			origin.y = 0.1f;
		}
		Vector3 target;
		RaycastHit hit;
		Ray ray;

		float colliderRadius = 0;

		CapsuleCollider capsuleCollider = go.GetComponent<CapsuleCollider> ();
		if (capsuleCollider != null) {
			// The capsule radius is scaled by the x scale only and added to the reach, so a wall
			// within that extra margin still stops the push.
			colliderRadius = capsuleCollider.radius * go.transform.localScale.x;
		}

		distance += colliderRadius;

		//计算撞上墙壁的距离
		if (_bulletHitLayerValue == 0) {
			LayerMask layerMask = ((LayerMask)(1 << LayerMask.NameToLayer ("Default") | 1 << LayerMask.NameToLayer ("zombie") | 1 << LayerMask.NameToLayer ("Wall") | 1 << LayerMask.NameToLayer ("damagableWall") | 1 << LayerMask.NameToLayer ("damagableItem") | 1 << LayerMask.NameToLayer ("otherPlayer") | 1 << LayerMask.NameToLayer ("ground") | 1 << LayerMask.NameToLayer ("Road")));
			_bulletHitLayerValue = layerMask.value;
		}
	
		if (flyHeight <= 0) {
			direction.y = 0;
		}

		hit = new RaycastHit ();
		ray = new Ray (origin, direction);
		if (Physics.Raycast (ray, out hit, distance, _bulletHitLayerValue)) {
			float forcePointDistance = MathUtil.distanceXZ (hit.point, origin);
			// On a hit the object stops 1.3 radii short of the hit point, measured horizontally.
			// With radius 0.5, scale 1 and distance 3, the cast reaches 3.5; a wall at 2 gives 2 -
			// 0.65 = 1.35. A result of zero or less leaves the object where it is.
			distance = forcePointDistance - colliderRadius * 1.3f;
			if (distance <= 0) {
				return go.transform.position;
			}
		}

		// Ray normalizes its direction, so the target lies exactly distance units from the
		// (possibly lowered) origin.
		target = ray.GetPoint (distance);
		return target;
	}

	/// <summary>
	/// 战斗是否结束
	/// </summary>
	/// <value><c>true</c> if is battle finished; otherwise, <c>false</c>.</value>
	public static bool isBattleFinished {
		get {
			return SceneTalkManager.instance.isBattleFinished;
		}
	}

	/// <summary>
	/// 解锁关卡需要钻石
	/// </summary>
	/// <returns>The diamonds needed to unlock the map.</returns>
	/// <param name="curSceneID">Current scene id.</param>
	/// <param name="needLockSceneID">Scene id to unlock.</param>
	public static int GetUnlockMapDiamond (int curSceneID, int needLockSceneID)
	{
		Debug.Log ("GetUnlockMapDiamond:" + curSceneID + " " + needLockSceneID);

		int baseDiamond = GameConstants.UnLockMapBaseDiamond;
		// The cost is UnLockMapBaseDiamond for each scene from the current one up to and including
		// the target. Current 3 and target 5 with base 10 gives 30; a target below the current
		// scene clamps to 0.
		int unlockDiamond = (needLockSceneID - curSceneID + 1) * baseDiamond;

		if (unlockDiamond <= 0) {
			return 0;
		} else {
			return unlockDiamond;
		}
	}

	public static bool firstPlayGameGoBattle ()
	{
		// The first-play flag is cleared before anything else, so every later call returns false
		// and changes nothing.
		if (PlayerStoreData.Instance.firstPlayGame) {
			PlayerStoreData.Instance.firstPlayGame = false;
			GlobalPlayerInfo globalPlayerData = GlobalPlayerInfo.instance;
			globalPlayerData.currentMapID = 6601;
			globalPlayerData.nextLevelName = "scene_3";
			// The currently equipped gun is recorded first. If a trial gun is set, it is bought
			// and equipped; otherwise the recorded gun stays equipped.
			PlayerStoreData.Instance.FirstPlayBuyGunID = PlayerStoreData.Instance.SelectedChar.outfit.currentGunID;
			int tryGunID = PlayerStoreData.Instance.SelectedChar.TryGunID;
			if (tryGunID <= 0) {
				tryGunID = PlayerStoreData.Instance.FirstPlayBuyGunID;
			} else {
				PlayerStoreData.Instance.BuyGun (tryGunID);
			}
			PlayerStoreData.Instance.FirstPlayTryGunID = tryGunID;
			
			PlayerStoreData.Instance.FirstPlayBattleTime = GameConstants.FirstPlayBattleTime;
			PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = tryGunID;
			
			//创建角色数据对象
			GameObject player = SceneTalkUtils.createMainRole (false, 0, 0);
			if (player.GetComponent<LoadNoDestory> () == null)
				player.AddComponent<LoadNoDestory> ();
			SceneTools.LoadLevel ("Loading");
			return true;
		}
		return false;
	}

	/// <summary>
	/// 获取加密后的DeviceID
	/// </summary>
	/// <returns>The des device id.</returns>
	public static string getDesDeviceID ()
	{
		// Only the first call reaches the Android side; later calls return the cached key.
		if (_deviceID != string.Empty) {
			return _deviceID;
		}
		string deviceID = string.Empty;
		string key = "1234asdf-abcd1234";

		deviceID = CallAndroidMethod ("GetDeviceID");

		// The raw device ID is stored in GameData.DeviceID here, which getUserNickName sends
		// later.
		GameData.DeviceID = deviceID;
		deviceID = key + deviceID;
		// A fixed prefix is put in front and the last 8 characters are kept, so once the device ID
		// has 8 or more characters, only its last 8 decide the key.
		deviceID = deviceID.Substring (deviceID.Length - 8);
		_deviceID = deviceID;
		return deviceID;
	}

	public static void getMobilePhoneType ()
	{
		if (_mobileType == string.Empty) {
			string infoType = "1";
			// The PayChannel text resource is parsed as an integer and, when positive, cast
			// straight to an IAPPlugin value; otherwise the existing channel stays.
			int PayChannelData = StringUtil.chgInt ((TextAsset)SceneTools.LoadResources ("PayChannel") + string.Empty);
			if (PayChannelData > 0) {
				GlobalPlayerInfo.instance.payChannel = (IAPPlugin)PayChannelData;
			}

			GameData.PTDesc = (TextAsset)SceneTools.LoadResources ("MMChannel") + string.Empty;
			GameData.companyName = (TextAsset)SceneTools.LoadResources ("Company") + string.Empty;
			GameData.Version = (TextAsset)SceneTools.LoadResources ("Version") + string.Empty;
			Debug.Log ("Game Version : " + GameData.Version);
			Debug.Log ("得到手机卡类型~ PayChannel.xml = " + PayChannelData + " GlobalPlayerInfo:" + GlobalPlayerInfo.instance.payChannel);
			// Only the three carrier channels consult the SIM type from Android: "1", "2" and "3"
			// map to MobileMMPay, UnicomPay and Egame3Pay, and any other answer keeps the
			// configured channel.
			if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.MobileMMPay
			    || GlobalPlayerInfo.instance.payChannel == IAPPlugin.UnicomPay
			    || GlobalPlayerInfo.instance.payChannel == IAPPlugin.Egame3Pay) {
				infoType = CallAndroidMethod ("getMobilePhoneType");
				if (infoType == "1") {
					GlobalPlayerInfo.instance.payChannel = IAPPlugin.MobileMMPay;
				} else if (infoType == "2") {
					GlobalPlayerInfo.instance.payChannel = IAPPlugin.UnicomPay;
				} else if (infoType == "3") {
					GlobalPlayerInfo.instance.payChannel = IAPPlugin.Egame3Pay;
				}
			}
			
			getMobilePhoneYYS ();
			// Recording the channel name here is what makes later calls skip this whole block.
			_mobileType = GlobalPlayerInfo.instance.payChannel.ToString ();
			Debug.Log ("GlobalPlayerInfo.instance.payChannel  : " + GlobalPlayerInfo.instance.payChannel.ToString ());

			getCurrentOperators ();
		}
	}

	//获取运营商 1为移动，2为联通，3为电信，0为未知
	private static void getMobilePhoneYYS ()
	{
		// Off Android simiYYS keeps its previous value; on Android it is the same
		// getMobilePhoneType answer parsed as an integer.
		if (GameConstants.StartAndroid) {
			using (AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					GameData.simiYYS = StringUtil.chgInt (CallAndroidMethod ("getMobilePhoneType"));
				}
			}
		}
		Debug.Log ("运营商编码  : " + GameData.simiYYS);
	}
	
	private static void getCurrentOperators ()
	{
		// Channels not listed here leave GameData.currentOperators unchanged.
		switch (GlobalPlayerInfo.instance.payChannel) {
		case IAPPlugin.UnicomPay:
			GameData.currentOperators = GameConstants.UMGamePayUnicomID;
			break;
		case IAPPlugin.Unicom3Pay:
			GameData.currentOperators = GameConstants.UMGamePayUnicomID;
			break;
		case IAPPlugin.EgamePay:
			GameData.currentOperators = GameConstants.UMGamePayEgameID;
			break;
		case IAPPlugin.Egame3Pay:
			GameData.currentOperators = GameConstants.UMGamePayEgameID;
			break;
		case IAPPlugin.MobileMMPay:
			GameData.currentOperators = GameConstants.UMGamePayMobileID;
			break;
		case IAPPlugin.MobileJDPay:
			GameData.currentOperators = GameConstants.UMGamePayMobileID;
			break;
		}
	}

	/// <summary>
	/// call android method
	/// </summary>
	/// <param name="functionName">Function name.</param>
	/// <param name="values">Values.</param>
	public static string CallAndroidMethod (string functionName, params string[] values)
	{

		// Off Android no Java call is made and the empty string is returned.
		if (!GameConstants.StartAndroid) {
			return string.Empty;
		}

		Debug.Log ("CallAndroidMethod : " + functionName);
		string result = string.Empty;
		using (AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
				// Only the zero-argument form reads a string result. With one to three arguments
				// the Java method is called as void and the empty string is returned; with more
				// than three nothing is called.
				switch (values.Length) {
				case 0:
					result = jo.Call<string> (functionName);
					break;
				case 1:
					jo.Call (functionName, values [0]);
					break;
				case 2:
					jo.Call (functionName, values [0], values [1]);
					break;
				case 3:
					jo.Call (functionName, values [0], values [1], values [2]);
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Determines whether this instance is player died the specified go.
	/// </summary>
	/// <returns><c>true</c> if this instance is player died the specified go; otherwise, <c>false</c>.</returns>
	/// <param name="go">Go.</param>
	public static bool isPlayerDead (GameObject go)
	{
		if (go == null) {
			return false;
		}
		bool flg = false;
		CharacterStatus cs = go.GetComponent<CharacterStatus> ();
		// A missing CharacterStatus or missing gamingCharData counts as alive.
		if (cs == null || cs.gamingCharData == null) {
			return flg;
		}

		if (cs.gamingCharData.hp <= 0) {
			flg = true;
		}

		return flg;
	}

	/// <summary>
	/// Determines whether this instance is map accessable.
	/// </summary>
	/// <returns><c>true</c> if this instance is map accessable; otherwise, <c>false</c>.</returns>
	public static bool IsMapAccessable ()
	{
		if (currentMapID == 0) {
			return false;
		}
		return PlayerStoreData.Instance.IsMapAccessable (currentMapID);
	}
	
	/// <summary>
	/// 地图是否已完成
	/// </summary>
	/// <returns></returns>
	public static bool IsMapFinished ()
	{
		if (currentMapID == 0) {
			return false;
		}
		return PlayerStoreData.Instance.IsMapFinished (currentMapID);
	}
	
	/// <summary>
	/// Determines whether the current map is listed in HelpDeadExistMapID.
	/// </summary>
	/// <returns><c>true</c> if the current map is listed; otherwise, <c>false</c>.</returns>
	public static bool IsHelpDeadExistBattle ()
	{
		if (currentMapID == 0) {
			return false;
		}
		// A linear search of HelpDeadExistMapID for the current map.
		for (var i = 0; i < GameConstants.HelpDeadExistMapID.Length; i++) {
			if (currentMapID == GameConstants.HelpDeadExistMapID [i]) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// push succese message
	/// </summary>
	/// <param name="msg">Message.</param>
	public static void ShowSuccess (string msg, bool showUI = true)
	{
		if (msg == string.Empty) {
			return;
		}
		// Success messages always go to the top position with the success flag set.
		pushMessage (msg, true, true, showUI);
	}

	/// <summary>
	/// 提示信息
	/// </summary>
	/// <param name="msg">Message.</param>
	public static void pushMessage (string msg, bool top = true, bool successFLG = false, bool showUI = true)
	{
		Debug.Log ("pushMessage : " + msg);
		PushMessageModule.instance.alert (msg, top, successFLG, showUI);
	}

	/// <summary>
	/// 提示信息
	/// </summary>
	/// <param name="msg">Message.</param>
	public static void alertMessage (string msg)
	{
		Debug.Log ("alertMessage : " + msg);
		AlertModule.instance.alert (msg);
	}

	/// <summary>
	/// 清空所有Player
	/// </summary>
	public static void destroyAllPlayers ()
	{
		GameObject player = null;
		GameObject[] players = null;
		players = FindTag.instance.finds ("Player");
		for (int i = 0; i < players.Length; i++) {
			player = players [i];
			if (player == null) {
				continue;
			}
			// Unity's Destroy takes effect at the end of the frame, so the players are still
			// findable until then.
			UnityEngine.GameObject.Destroy (player);
		}
	}

	/// <summary>
	/// 得到主角
	/// </summary>
	public static GameObject getMainPlayer (bool now = false)
	{
		PlayerController pC = null;
		GameObject player = null;
		GameObject[] players = null;
		// The now flag is passed straight to FindTag.finds.
		players = FindTag.instance.finds ("Player", now);
		for (int i = 0; i < players.Length; i++) {
			player = players [i];
			if (player == null) {
				continue;
			}
			pC = player.GetComponent<PlayerController> ();
			if (pC == null) {
				continue;
			}
			if (!pC.isMain) {
				continue;
			}
			return player;
		}
		// With no player marked main, the first tagged object is returned even if it is null or
		// has no PlayerController.
		if (players.Length >= 1) {
			return players [0];
		}
		return null;
	}

	/// <summary>
	/// 获得所有死亡的Player
	/// </summary>
	/// <returns>The dead player.</returns>
	public static List<PlayerController> getDeadPlayer ()
	{
		PlayerController pC = null;
		List<PlayerController> deadPlayer = null;
		GameObject player = null;
		GameObject[] players = null;
		CharacterStatus cS = null;
		deadPlayer = new List<PlayerController> ();
		players = FindTag.instance.finds ("Player");
		for (int i = 0; i < players.Length; i++) {
			player = players [i];
			if (player == null) {
				continue;
			}
			pC = player.GetComponent<PlayerController> ();
			if (pC == null) {
				continue;
			}
			cS = player.GetComponent<CharacterStatus> ();
			if (cS == null) {
				continue;
			}
			// Death is judged by CharacterStatus.CurrentHp here, whereas isPlayerDead reads
			// gamingCharData.hp.
			if (cS.CurrentHp <= 0) {
				deadPlayer.Add (pC);
			}
		}

		return deadPlayer;
	}

	/// <summary>
	/// 是否隔了1天以上
	/// </summary>
	/// <returns><c>true</c>, if new day was checked, <c>false</c> otherwise.</returns>
	public static bool CheckNewDay ()
	{
		try {
			DateTime last = DateTime.Parse (PlayerStoreData.Instance.lastSignTime);
			DateTime serverTime = NetTime.NTPTimeClient.GetInternetTime ();

			// Only calendar dates are compared, and the gap must be more than one day: signing
			// Monday and checking Tuesday gives 1 and false, Wednesday gives true. Any parse or
			// network exception also gives false.
			if ((serverTime.Date - last.Date).TotalDays > 1) {
				return true;
			} else {
				return false;
			}
		} catch {
			return false;
		}
	}

	/// <summary>
	/// 检测今日第一次无尽挑战
	/// </summary>
	/// <returns><c>true</c>, if first time today was checked, <c>false</c> otherwise.</returns>
	public static bool CheckFirstTimeToday ()
	{		

		// True until the endless mode has been played today.
		if (PlayerStoreData.Instance.EndlessTimesToday == 0) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// 检测生涯中第一次无尽挑战
	/// </summary>
	/// <returns><c>true</c>, if first time in career was checked, <c>false</c> otherwise.</returns>
	public static bool CheckFirstTimeInCareer ()
	{
		// True until the endless mode has been played at all.
		if (PlayerStoreData.Instance.ChallengeEndlessTimes == 0) {
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// 更新选角界面钱数
	/// </summary>
	public static void refreshMoney ()
	{
		// Does nothing when the hero selection module is not loaded.
		if (SelectHeroModule.instance != null) {
			SelectHeroModule.instance.changeMoney ();
		}
	}

	public static void changeGunWeight (GameObject player, WeaponData data)
	{
		// player must not be null; a missing CharacterStatus is ignored.
		CharacterStatus cS = player.gameObject.GetComponent<CharacterStatus> ();
		if (cS != null) {
			cS.GunWeightSpeed = data.weight;
		}
	}

	public static GameObject changeWeapon (int gunId)
	{
		// Returns null outside a battle scene.
		BattleSceneManager sceneManager = SceneTalkManager.instance.battleSceneManager;
		if (sceneManager != null) {
			return sceneManager.changeWeapon (gunId);
		}

		return null;
	}

	public static void deleteFile (string strPath)
	{
		// Only files directly inside the folder are deleted; subfolders and the folder itself
		// stay. A missing folder makes Directory.GetFiles throw, and nothing catches it.
		if (Directory.GetFiles (strPath).Length > 0) {
			foreach (string d in Directory.GetFiles(strPath)) {
				File.Delete (d);
			}
		}
	}

	/// <summary>
	/// 删除特定的文件或文件夹
	/// </summary>
	/// <returns>true/false</returns>
	/// <param name="strPath">String path.</param>
	public static bool deleteAppointFile (string strPath)
	{
		Debug.Log ("deleteAppointFile strPath:" + strPath);
		// A missing path is not an error; the result is true in every case that returns.
		if (File.Exists (strPath)) {
			File.Delete (strPath);
		}

		return true;
	}

	public static void InitAchieveInfoItem ()
	{
		GameData.AllShowAchieveItem = new List<AchieveData> ();
		GameData.achievements = new List<Achievement> ();
		Dictionary<int, int> _showIDMaxIdDic = new Dictionary<int, int> ();
		List<AchieveData> be = PlayerStoreData.Instance.achieveData.achieveData;
		// Finished achievements are sorted newest first, so the dictionary below keeps the level
		// of the most recently finished entry for each ShowID.
		var achieveDatas = from m in be
		where m.State == TaskState.Finished
		orderby ReadFinishTime (m.FinishTime) descending
			select m;
		List<AchieveData> achieveDataList = new List<AchieveData> (achieveDatas);
		foreach (AchieveData data in achieveDataList) {
			// Achievement IDs encode ShowID * 10 + level, so ShowID 12 at level 2 is 122.
			Achievement achievement = StaticGameData.GetAchievement (data.AchieveId);
			if (achievement != null && !_showIDMaxIdDic.ContainsKey (achievement.ShowID)) {
				_showIDMaxIdDic.Add (achievement.ShowID, achievement.Level); 
			}
		}
		List<int> achieveIdList = new List<int> ();
		List<int> showIdList = new List<int> ();
		List<Achievement> list = StaticGameData.AchievementList;
		foreach (Achievement achievement in list) {
			if (_showIDMaxIdDic.ContainsKey (achievement.ShowID) && !showIdList.Contains (achievement.ShowID)) {
				// A series with a finished level queues its next level, for example 123 after 122.
				// If no next level exists, nothing is queued.
				Achievement curLevelAch = StaticGameData.GetAchievement (achievement.ShowID * 10 + _showIDMaxIdDic [achievement.ShowID] + 1);
				if (curLevelAch != null) {
					achieveIdList.Add ((int)curLevelAch.Index);
					showIdList.Add (curLevelAch.ShowID);
				}
				// The continue keeps series with finished entries from also getting the level-1
				// fallback below.
				continue;
			} 
            
			if (!showIdList.Contains (achievement.ShowID)) {
				// Series with nothing finished queue their first level, ShowID * 10 + 1.
				Achievement achioeve = StaticGameData.GetAchievement (achievement.ShowID * 10 + 1);
				if (achioeve != null) {
					achieveIdList.Add ((int)achioeve.Index);
					showIdList.Add (achioeve.ShowID);
				}
			} 
		}

		// Finished entries are appended first and queued ones after. Each step adds to both lists
		// together, so index i of GameData.achievements and GameData.AllShowAchieveItem describe
		// the same achievement.
		foreach (int showID in _showIDMaxIdDic.Keys) {
			int achID = showID * 10 + _showIDMaxIdDic [showID];
			Achievement achievement = StaticGameData.GetAchievement (achID);
			AchieveData accData = PlayerStoreData.Instance.achieveData.TryGetAchieveData (achID);
			GameData.achievements.Add (achievement);
			GameData.AllShowAchieveItem.Add (accData);
		}

		foreach (int achID in achieveIdList) {
			Achievement achievement = StaticGameData.GetAchievement (achID);
			AchieveData accData = PlayerStoreData.Instance.achieveData.TryGetAchieveData (achID);
			GameData.achievements.Add (achievement);
			GameData.AllShowAchieveItem.Add (accData);
		}
	}

	/// <summary>
	/// A saved finish time, or DateTime.MinValue when it cannot be read (written under another
	/// culture), so that it sorts as the oldest.
	/// </summary>
	public static DateTime ReadFinishTime (string time)
	{
		DateTime result;
		// TryParse uses the current culture.
		return DateTime.TryParse (time, out result) ? result : DateTime.MinValue;
	}

	/// <summary>
	/// 调用UMeng统计点
	/// </summary>
	/// <param name="pointStateStr">Point state.</param>
	public static void gamePointHandle (string pointStateStr)
	{
		try {
			// Unlike CallAndroidMethod this is not gated by StartAndroid; any failure, including
			// running off Android, is only logged.
			using (AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("gamePointCountHandler", pointStateStr);
				}
			}
		} catch (Exception e) {
			Debug.Log (e.Message + "\n" + e.StackTrace);
		}
	}

	/// <summary>
	/// 调用UMeng统计点
	/// </summary>
	/// <param name="pointStateStr">Point state.</param>
	/// <param name="itemDesc">Item description.</param>
	public static void gamePointHandle (string pointStateStr, string itemDesc)
	{
		try {
			// Two-argument form of the same call, sent to a different Java method.
			using (AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("gamePointDescHandler", pointStateStr, itemDesc);
				}
			}
		} catch (Exception e) {
			Debug.Log (e.Message + "\n" + e.StackTrace);
		}
	}

	/// <summary>
	/// 获取领取充值礼包奖励类
	/// </summary>
	/// <param name="index">Index.</param>
	public static void getChongZhiGift (int index)
	{
		try {
			// Any exception while granting the gift is logged and swallowed.
			AddUpChongZhi addUpChongZhi = new AddUpChongZhi ();
			addUpChongZhi.GetAllChongZhiItem (index);
		} catch (Exception e) {
			Debug.Log (e.Message + "\n" + e.StackTrace);
		}
	}

	/// <summary>
	/// 获取内购时的服务器昵称
	/// </summary>
	public static void getUserNickName ()
	{
		try {
			NickNameGetSendBean nickNameGetSend = new NickNameGetSendBean ();
			nickNameGetSend.cmd = "getUserNickName";
			// Uses GameData.DeviceID, which getDesDeviceID fills, so that should have run before
			// this request is sent.
			nickNameGetSend.id = GameData.DeviceID;
			GameData.socket.send (nickNameGetSend);
		} catch (Exception e) {
			Debug.Log (e.Message + "\n" + e.StackTrace);
		}
	}

	/// <summary>
	/// 显示购买钻石面板
	/// </summary>
	public static void showMoneyPurchasePanel (bool moneyType)
	{
		// Unlike buyMoney this does not reset alertSDKMoney to 4 first, so it keeps its previous
		// value unless the carrier code is 2 or 3.
		GameData.isNormalBuyMoney = false;

		if (GameData.simiYYS == 2 || GameData.simiYYS == 3) {
			GameData.alertSDKMoney = 3; //电信和联通传3，播放所有资费
		}
		BattleConversionModule.instance.OnAttemptBuyDiamond (GameData.alertSDKMoney, moneyType);
	}
	
	public static void panelUnLock ()
	{
		
		if (GameData.buyTypeGlobal == BuyType.Null) {
			return;
		}
		// Only the shop and battle cases clear the purchase type, and the battle case also
		// unpauses. Born and SelectHeroBuyMoney leave it set, and any other type is left
		// untouched.
		switch (GameData.buyTypeGlobal) {
		case BuyType.ShopGuiBuyMoney:
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.BattleSenceBuyeMoney:
			SceneTalkManager.instance.battleSceneManager.PauseGame (false);
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.Born:
			break;
		case BuyType.SelectHeroBuyMoney:
			GoWorkRotateHero ();
			break;
		}
	}

	//补充购买钻石
	public static void buyMoney (bool moneyType)
	{
		Debug.Log ("运营商编码  : " + GameData.simiYYS);
		// Defaults to 4, becomes 3 for carrier codes 2 and 3, and is forced back to 4 for the
		// three gift purchases whatever the carrier.
		GameData.alertSDKMoney = 4;
		if (GameData.simiYYS == 2 || GameData.simiYYS == 3) {
			GameData.alertSDKMoney = 3; //电信和联通传3，播放所有资费
		}
		if (GameData.buyTypeGlobal == BuyType.LolitaGift 
		    || GameData.buyTypeGlobal == BuyType.WenNiGift 
		    || GameData.buyTypeGlobal == BuyType.SlayerGift) {
			GameData.alertSDKMoney = 4;
		}
		BattleConversionModule.instance.OnAttemptBuyDiamond (GameData.alertSDKMoney, moneyType);
	}

	//补充购买钻石成功回调
	public static void afterBuyMoney ()
	{
		// Every branch below clears buyTypeGlobal, so each purchase callback runs its reward at
		// most once.
		if (GameData.buyTypeGlobal == BuyType.Null) {
			return;
		}
		Debug.Log ("运营商编码  : " + GameData.simiYYS);
		if (GameData.simiYYS == 2 || GameData.simiYYS == 3) {
			GameData.alertSDKMoney = 3; //电信和联通传3，播放所有资费
		}
		
		switch (GameData.buyTypeGlobal) {
		case BuyType.LolitaGift:
			LolitaGiftModule.instance.buyLolitaGift ();
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.SlayerGift:
			SlayerGiftModule.instance.buySlayerGift ();
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.WenNiGift:
			WenNiGiftModule.instance.buyWenNiGift ();
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.Weapon:
			LevelTaskMission1Module.instance.LevelTaskBuyItem ();
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.BuyTryOutGun:
			Debug.Log ("see release OverlayPanelGUI.buyTryOutGun");
			WeaponTSModule.instance.buyGunFromZhiFu ();
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.Born:
			Debug.Log ("支付后回调复活");
			ResurrectionModule.instance.resurrectionPlayer (null);
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.BattleSenceBuyeMoney:
			SceneTalkManager.instance.battleSceneManager.PauseGame (false);
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.UpLevelQuick:
			// Diamonds are deducted and saved only when fastLevel reports success; the cost is
			// looked up after fastLevel has run.
			if(PlayerStoreData.Instance.fastLevel()){
				PlayerStoreData.Instance.Diamond -= StaticGameData.GetLevelDiamond(PlayerStoreData.Instance.Level);
				PlayerStoreData.Instance.SaveData();
				pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("FastLevelUp"));
			}
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.ShouChongGift:
			GetShouChongGift ();
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.XuanGuanTuiJianGun:
			LevelTaskStartModule.instance.buyXuanGuanTuiJianGun ();
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.SelectHeroBuyMoney:
			GameData.eventHandleFunction.buyHeroCallBack ();
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.BuyGiftPackage:
			GiftTaskModule.instance.buyItemSuccess ();
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		case BuyType.UnlockEndlessDiamond:
			if (GameData.allFunctionBtnClick != null) {
				GameData.allFunctionBtnClick.diamondUnlockEndlessCallBack ();
			}
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		default:
			GameData.buyTypeGlobal = BuyType.Null;
			break;
		}
	}

	/// <summary>
	/// 给物体移除Delegate，eg:Object.Loop = null;
	/// </summary>
	/// <param name="c">挂某事件的组件语意</param>
	/// <param name="name">事件名称</param>
	public static void RemoveEvent<T> (T c, string name)
	{
		// Gets the handlers by reading the backing field that has the event's name, then removes
		// each one through T's event of that name.
		Delegate[] delegateList = GetObjectEventList (c, name);
		if (delegateList == null) {
			return;
		}
		foreach (Delegate d in delegateList) {
			typeof(T).GetEvent (name).RemoveEventHandler (c, d);
		}
	}

	/// <summary>
	/// 获取Object的event列表
	/// </summary>
	/// <param name="p_Object">触发事件的对象</param>
	/// <param name="p_EventName">事件名称</param>
	/// <returns>delegate方法列表</returns>
	public static Delegate[] GetObjectEventList (object p_Object, string p_EventName)
	{
		// Searches public and non-public, instance and static fields of the object's runtime type,
		// and returns null when the field is missing or holds no delegate.
		System.Reflection.FieldInfo _Field = p_Object.GetType ().GetField (p_EventName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		if (_Field == null) {
			return null;
		}
		object _FieldValue = _Field.GetValue (p_Object);
		if (_FieldValue != null && _FieldValue is Delegate) {
			Delegate _Delegate = (Delegate)_FieldValue;
			return _Delegate.GetInvocationList ();
		}
		return null;
	}

	public static WeaponData ShowTuiJianWeapon ()
	{
		string sceneID = GameData.CurrentSenceMapID.ToString ();
		// Substring(2) is everything after the first two characters: map 102 gives "2" and
		// qualifies, while 1204 gives "04" and does not.
		if (sceneID.Substring (2) != "2" && sceneID.Substring(2) != "4") {
			return null;
		} 
		bool isHaveHeroUnLock = false;
		if (PlayerStoreData.Instance.charData [1].isLocked 
			|| PlayerStoreData.Instance.charData [2].isLocked 
				|| PlayerStoreData.Instance.charData [3].isLocked) {
			isHaveHeroUnLock = true;
		} 
		// For maps ending in 4, no weapon is suggested while any of characters 1 to 3 is still
		// locked.
		if (sceneID.Substring (2) == "4" && isHaveHeroUnLock) {
			return null;
		}
		WeaponData weaponData = null;
		List<WeaponData> weaponList = StaticGameData.GetCharacterWeaponData (PlayerStoreData.Instance.selectedCharID);
		// Maps whose ID starts with 1 or 2 first suggest the level's recommended gun if the player
		// does not own it.
		if (sceneID.Substring (0, 1) == "1" || sceneID.Substring (0, 1) == "2") {
			if (!PlayerStoreData.Instance.HasGun (GameData.guanQiaTuijianGunID)) {
				foreach (WeaponData d in weaponList) {
					if (d.id == GameData.guanQiaTuijianGunID) {
						weaponData = d;
						GameData.tuijianGunId =  weaponData.id;
						return weaponData;
					}
				}
			}		
		}

		// Otherwise the first unowned weapon in list order is suggested if it is marked tuijian
		// and unlocks no more than 5 levels above the player's MaxLevel.
		foreach (WeaponData d in weaponList) {
			if (PlayerStoreData.Instance.HasGun(d.id)) {
				continue;
			}
			
			if (d.tuijian == 0) {
				continue;
			}
			
			CharacterArmData charArm = PlayerStoreData.Instance.GetGun (PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
			if (d.LevelLock - PlayerStoreData.Instance.MaxLevel > 5) {
				continue;
			}

			Debug.Log ("ShowTuiJianWeapon 推荐武器:" + d.id);
			weaponData = d;
			break;
		}

		// GameData.tuijianGunId is updated only when a weapon is found, so a null result leaves
		// the previous value.
		if (weaponData != null) {
			GameData.tuijianGunId =  weaponData.id;
		}
		return weaponData;
	}

	public static WeaponData ShowTuiJianWeaponOther ()
	{
		WeaponData weaponData = null;
		List<WeaponData> weaponList = StaticGameData.GetCharacterWeaponData (PlayerStoreData.Instance.selectedCharID);
		// Same selection as ShowTuiJianWeapon without the map filters: the level's recommended gun
		// first, then the first eligible unowned weapon.
		if (!PlayerStoreData.Instance.HasGun (GameData.guanQiaTuijianGunID)) {
			foreach (WeaponData d in weaponList) {
				if (d.id == GameData.guanQiaTuijianGunID) {
					weaponData = d;
					GameData.tuijianGunId = weaponData.id;
					return weaponData;
				}
			}
		}
		
		foreach (WeaponData d in weaponList) {
			if (PlayerStoreData.Instance.HasGun (d.id)) {
				continue;
			}

			if (d.tuijian == 0) {
				continue;
			}
			
			CharacterArmData charArm = PlayerStoreData.Instance.GetGun (PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
			if (d.LevelLock - PlayerStoreData.Instance.MaxLevel > 5) {
				continue;
			}

			weaponData = d;
			break;
		}
		if (weaponData != null) {
			GameData.tuijianGunId =  weaponData.id;
		}
		Debug.Log ("ShowTuiJianWeaponOther 推荐武器:" + GameData.tuijianGunId);
		return weaponData;
	}

	public static bool isFinishGuide ()	
	{
		// A null guide list counts as finished. Maps 101, 102 and 103 each require one specific
		// guide step to be recorded.
		if (PlayerStoreData.Instance.guideIdentifierList == null) {
			return true;
		}
		if (GameData.CurrentSenceMapID == 101 && !PlayerStoreData.Instance.guideIdentifierList.Contains (GuideIdentifier.UpgradeWeapon)) {
			return false;
		}
		if (GameData.CurrentSenceMapID == 102 && !PlayerStoreData.Instance.guideIdentifierList.Contains (GuideIdentifier.BuySkillOperation)) {
			return false;
		}
		if (GameData.CurrentSenceMapID == 103 && !PlayerStoreData.Instance.guideIdentifierList.Contains (GuideIdentifier.LearnInnate)) {
			return false;
		}
		return true;
	}
	
	public static void GoWorkRotateHero ()
	{
		// Only acts while the SelectHero scene is loaded.
		if (Application.loadedLevelName == "SelectHero" && GameData.eventHandleFunction != null) {
			GameData.eventHandleFunction.SetActiveRotate (true);
		}
	}

	public static void GetShouChongGift ()
	{
		Debug.Log ("领取首冲礼包");
		// Both gift tiers are granted, tier 1 then tier 0, and the first-charge state is set to 2
		// and saved before the message shows.
		getChongZhiGift (1);
		getChongZhiGift (0);
		PlayerStoreData.Instance.ShouChongGiftType = 2;
		PlayerStoreData.Instance.SaveData();
		ShowSuccess (StaticGameScripts.GetSceneScript ("MainMenu").GetScript ("GetShouChongSuccess"));
		//关闭界面
		if (GameData.addUpChongZhi != null) {
			GameData.addUpChongZhi.CloseAddUpChongZhi ();
		}
	}
	//===========================
	public static void ShowRenderTextureRole (int charId, int gunId, bool tryGun, float shootDelay = 0)
	{
		if (GameData.heroRenderToTexture == null) {
			return;
		}
		GameData.heroRenderToTexture.Show (charId, gunId, tryGun, shootDelay);
	}

	public static void HideAllRenderTextureRole ()
	{
		if (GameData.heroRenderToTexture == null) {
			return;
		}
		// Relies on Hide lowering showCount; each shown role is hidden once.
		while (GameData.heroRenderToTexture.showCount > 0) {
			GameData.heroRenderToTexture.Hide ();
		}
	}

	public static void HideRenderTextureRole ()
	{
		if (GameData.heroRenderToTexture == null) {
			return;
		}
		GameData.heroRenderToTexture.Hide ();
	}

	/// <summary>
	/// 开始播放特效
	/// </summary>
	/// <param name="go">Go.</param>
	public static void PlayParticle (GameObject go, ParticleSystem[] particles = null)
	{
		if (go == null) {
			return;
		}

		if (particles == null) {
			// Without an explicit array, the active particle systems under go are collected on
			// every call.
			particles = go.GetComponentsInChildren<ParticleSystem> ();
			Debug.Log ("PlayParticle particles is null");
		}

		if (particles == null || particles.Length == 0) {
			return;
		}

		ParticleSystem particle = null;

		// Null entries are skipped, so arrays cached from destroyed objects are tolerated.
		for (int i = 0, count = particles.Length; i < count; i++) {
			particle = particles [i];

			if (particle == null) {
				continue;
			}

			particle.Play ();
		}
	}


	/// <summary>
	/// 停止Render
	/// </summary>
	/// <param name="renders">Renders.</param>
	public static void StopRender (Renderer[] renders)
	{
		if (renders == null || renders.Length == 0) {
			return;
		}

		Renderer render = null;

		// Null entries are skipped; renderers are disabled, not destroyed.
		for (int i = 0, count = renders.Length; i < count; i++) {
			render = renders [i];

			if (render == null) {
				continue;
			}

			render.enabled = false;
		}
	}


	/// <summary>
	/// 开始播放Render
	/// </summary>
	/// <param name="renders">Renders.</param>
	public static void StartRender (Renderer[] renders)
	{
		if (renders == null || renders.Length == 0) {
			return;
		}

		Renderer render = null;

		// Re-enables renderers disabled by StopRender; null entries are skipped.
		for (int i = 0, count = renders.Length; i < count; i++) {
			render = renders [i];

			if (render == null) {
				continue;
			}

			render.enabled = true;
		}
	}

	/// <summary>
	/// 停止播放特效
	/// </summary>
	/// <param name="go">Go.</param>
	public static void StopParticle (GameObject go, ParticleSystem[] particles = null)
	{
		if (go == null) {
			return;
		}

		if (particles == null) {
			// Same collection rule as PlayParticle.
			particles = go.GetComponentsInChildren<ParticleSystem> ();
			Debug.Log ("StopParticle particles is null");
		}

		if (particles == null || particles.Length == 0) {
			return;
		}

		ParticleSystem particle = null;

		for (int i = 0; i < particles.Length; i++) {
			particle = particles [i];

			if (particle == null) {
				continue;
			}

			particle.Stop ();
		}
	}
    
	/// <summary>
	/// 是否为当天
	/// </summary>
	/// <returns><c>true</c>, if common date was checked, <c>false</c> otherwise.</returns>
	/// <param name="timeStr">Time string.</param>
	public static bool CheckCommonDate (string timeStr)
	{
		if (!string.IsNullOrEmpty (timeStr)) {
			// Compares with the local clock, unlike CheckNewDay's network time. A non-empty string
			// that cannot be parsed throws here.
			DateTime temp = DateTime.Parse (timeStr);
			if (DateTime.Now.Date == temp.Date) {
				return true;
			}
		}		
		return false;
	}

	/// <summary>
	/// 获取某超方向的单位位置
	/// </summary>
	/// <returns>The dir position.</returns>
	/// <param name="origin">Origin.</param>
	/// <param name="dir">Dir.</param>
	public static Vector3 GetDirPosition (Vector3 origin, Vector3 dir, float distance)
	{
		// Ray normalizes dir, so the point is distance units from origin whatever dir's length:
		// origin (0,0,0), dir (0,0,5) and distance 2 give (0,0,2).
		Ray testRay = new Ray (origin, dir);
		return testRay.GetPoint (distance);
	}

	/// <summary>
	/// 计算两个方向Y轴的夹角
	/// </summary>
	/// <returns>The around Y axis.</returns>
	/// <param name="dirA">Dir a.</param>
	/// <param name="dirB">Dir b.</param>
	public static float AngleAroundYAxis (Vector3 dirA, Vector3 dirB)
	{
		dirA.y = 0;
		dirB.y = 0;
		float angle = Vector3.Angle (dirA, dirB);

		// The sign comes from the y part of the cross product. From forward (0,0,1) to right
		// (1,0,0) it is 1*1 - 0 = 1, giving +90. Parallel or opposite directions give 0 and so a
		// negative sign: -0 or -180.
		return dirA.z * dirB.x - dirA.x * dirB.z > 0 ? angle : -angle;
	}

	/// <summary>
	/// 求两个向量夹角，值为负时逆时针，正时顺时针
	/// </summary>
	/// <returns>The around.</returns>
	/// <param name="dirA">Dir a.</param>
	/// <param name="dirB">Dir b.</param>
	public static float AngleAround (Vector3 dirA, Vector3 dirB)
	{
		float angle = Vector3.Angle (dirA, dirB);
		// Same sign rule as AngleAroundYAxis, but the size is the full 3D angle while the sign
		// uses only the x and z components.
		return dirA.z * dirB.x - dirA.x * dirB.z > 0 ? angle : -angle;
	}
}
