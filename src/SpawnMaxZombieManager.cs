/*
 * Drives GameConstants.maxExistZombieNum from a repeating Timer that start() runs and stop()
 * halts. For the first 11 seconds after start() the value rises from 1 in steps every 5 seconds;
 * after that it follows GameData.fpsPercent, clamped between 1 and 7.
 */
using UnityEngine;
using VelteLix;

public class SpawnMaxZombieManager : EventDispatcher {
	
	Timer _timer;
	float _startTimeStep = 5;
	
	float _startTime = 0;
	int _startCount = 1;
	int _frameStep = 6;
	int _minZombieCount = 1;
	int _maxZombieCount = 7;
	
	GamePlayMode _mapType;
	
	public SpawnMaxZombieManager() {
		init();
	}
	//=====================================================================
	//  单例处理
	//=====================================================================
	private static SpawnMaxZombieManager _instance = null;

    /// <summary>
    /// Created lazily on first access, and the constructor already builds the timer.
    /// </summary>
    public static SpawnMaxZombieManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SpawnMaxZombieManager();
            }
            return _instance;
        }
    }
	
	public GamePlayMode mapType {
		get {
			return _mapType;
		}
		set {
			_mapType = value;
		}
	}
	
	void init() {
		_timer = new Timer(1000, 0);
		_timer.addEventListener(Events.TIMER, timerHandler);
	}
	
	public void start() {
		_startTime = Time.time;
		GameConstants.maxExistZombieNum = _startCount;
		_timer.start();
	}
	
	public void stop() {
		_startTime = 0;
		_timer.stop();
	}
	
	void timerHandler(Events evt) {
		// A start time of 0 marks the manager as stopped, so timer events arriving after stop()
		// change nothing.
		if (_startTime == 0)
			return;
		if(Time.time - _startTime < 11)
		{
			// For example, at 7 s this gives 1 + ceil(7/5) = 3, and at 0.5 s it gives 2.
			GameConstants.maxExistZombieNum = _startCount + Mathf.CeilToInt((Time.time - _startTime)/ _startTimeStep);
		}
		else
		{
			int minZombieCount = _minZombieCount;
			// For example, fpsPercent 30 gives 1 + 5 = 6, while 60 gives 11, which is clamped to
			// 7.
			int maxZombieCount = minZombieCount + Mathf.CeilToInt(GameData.fpsPercent/_frameStep);
			GameConstants.maxExistZombieNum = Mathf.Clamp(maxZombieCount, minZombieCount, _maxZombieCount);
		}
	
	}
}
