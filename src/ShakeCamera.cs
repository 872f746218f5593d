/*
 * Triggers the shared camera shake through GameUtil.commonShakeCamera, either at once or after a
 * delay. The delay uses a timer that is created on first need, and the timer is stopped once it
 * fires or when the component is disabled or destroyed. shakeAmount and shakeTime are not read in
 * this file.
 */
using UnityEngine;
using VelteLix;

[AddComponentMenu("Game/ShakeCamera")]
public class ShakeCamera : MonoBehaviour
{
	public int delay = 0;
	private Timer _timer;
	public float shakeAmount = 0.4f;
	public float shakeTime = 0.5f;
	
	// Use this for initialization
	void Start () 
	{
		startShake();
	}
	
	void OnEnable()
	{
		startShake();
	}
	
	void OnDisable()
	{
		stopShake();
	}
	
	void OnDestroy()
	{
		stopShake();
	}
	
	private void startShake()
	{
		if (delay > 0)
		{
			if (_timer == null)
			{
				// The timer is created once and then reused, so later enables only restart it.
				_timer = new Timer(delay, 0);
				_timer.addEventListener(Events.TIMER, timerHandler);
			}
			
			_timer.start();
		}
		else
		{
			GameUtil.commonShakeCamera();
		}
	}
	
	private void stopShake()
	{
		if (_timer != null)
		{
			_timer.stop();
		}
	}
	
	/// <summary>
	/// Stopping the timer right after the shake makes each start produce a single delayed shake.
	/// </summary>
	private void timerHandler(Events evt)
	{
		GameUtil.commonShakeCamera();
		if (_timer != null)
		{
			_timer.stop();
		}
	}
}
