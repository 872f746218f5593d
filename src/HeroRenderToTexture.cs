using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VelteLix;

/// <summary>
/// The stage whose camera draws a hero into a texture on the menus. Each Show puts a hero with a
/// gun on the stage over the one shown before; Hide takes the last one off and brings the one
/// before it back.
/// </summary>
public class HeroRenderToTexture : MonoBehaviour
{
	private List<GameObject> _roleList = new List<GameObject>();

	void Awake()
	{
		GameData.heroRenderToTexture = this;
	}

	void OnDestroy()
	{
		if (GameData.heroRenderToTexture == this)
		{
			GameData.heroRenderToTexture = null;
		}
	}

	/// <summary>
	/// How many heroes are on the stage, shown or waiting under the last one.
	/// </summary>
	public int showCount
	{
		get { return _roleList.Count; }
	}

	/// <summary>
	/// Shows hero charId holding gunId. A gun the player only tries out starts shooting after
	/// shootDelay seconds, to show it off.
	/// </summary>
	public void Show(int charId, int gunId, bool tryGun, float shootDelay)
	{
		GameObject role = SceneTalkUtils.createMainRole(false, charId, gunId);
		if (role == null)
		{
			return;
		}
		if (_roleList.Count > 0 && _roleList[_roleList.Count - 1] != null)
		{
			_roleList[_roleList.Count - 1].SetActive(false);
		}
		role.transform.parent = transform;
		role.transform.localPosition = Vector3.zero;
		// The hero keeps its own layer: the pool hands it out again as the battle's player.
		_roleList.Add(role);
		if (tryGun)
		{
			StartCoroutine(delayFire(role, shootDelay));
		}
	}

	private IEnumerator delayFire(GameObject role, float shootDelay)
	{
		yield return new WaitForSeconds(shootDelay);
		if (role == null || !role.activeInHierarchy)
		{
			yield break;
		}
		Weapon weapon = role.GetComponentInChildren<Weapon>();
		if (weapon != null)
		{
			weapon.StartFire();
		}
	}

	public void Hide()
	{
		if (_roleList.Count == 0)
		{
			return;
		}
		GameObject role = _roleList[_roleList.Count - 1];
		_roleList.RemoveAt(_roleList.Count - 1);
		if (role != null)
		{
			GamePool.despawn(role);
		}
		if (_roleList.Count > 0 && _roleList[_roleList.Count - 1] != null)
		{
			_roleList[_roleList.Count - 1].SetActive(true);
		}
	}
}
