/*
 * Emits pooled "ZiDanKe" objects at a limited rate. initGo warms the pool once by spawning 15 and
 * despawning them. play spawns at most maxCount per second at the last recorded position, set 0.7
 * above the road, and gives each a 1 s DestroyInTime. FixedUpdate records the position only while
 * play was called within the last 0.3 s. All of this is skipped on the ScreenRender layer, or when
 * lowFPS is set and maxCount is at least 3.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteLix;

public class ZiDanKeEffect : MonoBehaviour
{
	public int maxCount = 1;
	private float _playTime;
	private bool _disabled;
	private bool _inited;
	private bool _start;
    private float _lastCreateTime;
    private Vector3 _position = Vector3.zero;
    private int _screenRenderLayer;
	// Use this for initialization
	void Start ()
	{
		// Caps the spawn rate at 4 per second.
		if (maxCount > 4)
		{
			maxCount = 4;
		}
        _screenRenderLayer = LayerMask.NameToLayer("ScreenRender");
		initGo();
	}
	
	void OnEnable()
	{
        if (_disabled || gameObject.layer == _screenRenderLayer)
        {
			return;
		}
		if (GameData.lowFPS && maxCount >= 3)
		{
			return;
		}
		initGo();
	}
	
	void OnDisable()
	{
		if (_disabled || gameObject.layer == _screenRenderLayer)
		{
			return;
		}
		if (GameData.lowFPS && maxCount >= 3)
		{
			return;
		}
	}
	
	private void initGo()
	{
		if (_disabled || gameObject.layer == _screenRenderLayer)
		{
			return;
		}
		if (GameData.lowFPS && maxCount >= 3)
		{
			return;
		}
		if (_inited)
		{
			return;
		}
		_inited = true;
		List<GameObject> gos = new List<GameObject>();
		int len = 15;
		for (int i = 0; i < len; i++)
		{
			GameObject tempGo = GamePool.spawn("ZiDanKe", true);
			gos.Add(tempGo);
		}
		for (int i = 0; i < gos.Count; i++)
		{
			GamePool.despawn(gos[i]);
		}
		gos.Clear();
	}
	
	void FixedUpdate ()
	{
		if (_disabled || gameObject.layer == _screenRenderLayer)
		{
			return;
		}
		if (GameData.lowFPS && maxCount >= 3)
		{
			return;
		}
		if (Time.time - _playTime > 0.3f)
		{
			_start = false;
		}
		if (!_start)
		{
			return;
		}
        _position = transform.position;
	}
	
	private GameObject createZiDanKe()
	{
		GameObject tempGo;
		tempGo = GamePool.spawn("ZiDanKe", true);
		if (tempGo == null)
		{
			return null;
		}
		DestroyInTime destroyInTime = tempGo.GetComponent<DestroyInTime>();
		if (destroyInTime == null)
		{
			destroyInTime = tempGo.AddComponent<DestroyInTime>();
		}
		destroyInTime.timeLength = 1f;
        return tempGo;
	}
	
	public void play()
	{
        if (_disabled || gameObject.layer == _screenRenderLayer)
        {
			return;
		}
		if (GameData.lowFPS && maxCount >= 3)
		{
			return;
		}
		initGo();
		_playTime = Time.time;
		_start = true;
        // The interval is 1/maxCount seconds, so a maxCount of 4 allows one spawn per 0.25 s.
        if (Time.time - _lastCreateTime > 1.0f / maxCount)
		{
            _lastCreateTime = Time.time;
			GameObject effectGo;
			effectGo = createZiDanKe();
			if (effectGo == null)
			{
				return;
			}
            // Uses the position recorded in FixedUpdate rather than the current transform, and
            // replaces only the height.
            Vector3 roadPosition = CommonFunction.getRoadPosition(_position);
            _position.y = roadPosition.y + 0.7f;
            effectGo.transform.position = _position;
            effectGo.SetActive(true);
		}
		
	}
}
