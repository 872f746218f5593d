/*
 * Returns its object to GamePool a set number of seconds after it is enabled. It schedules a
 * one-shot BatchManager task on enable and cancels it on disable, and RefreshTime restarts the
 * countdown.
 */
using UnityEngine;
using VelteLix;

public class DestroyInTime : MonoBehaviour {
	void OnEnable(){
		if (_saveData == null) {
			_saveData = this.GetComponent<SaveData>();	
		}
		if (_saveData != null) {
			_id = _saveData.ID;
		}
		BatchManager.instance.addTask(null,destroyGoMethod,timeLength,true);		
	}

	/// <summary>
	/// 刷新消失时间点
	/// </summary>
	public void RefreshTime() 
	{
		// Removing first leaves a single pending task, so the timer restarts from the full
		// timeLength.
		BatchManager.instance.removeTask(destroyGoMethod);
		BatchManager.instance.addTask(null,destroyGoMethod,timeLength,true);	
	}
	
	public float timeLength = 3;
	private string _id = string.Empty;
	private SaveData _saveData = null;
	void OnDisable(){
		BatchManager.instance.removeTask(destroyGoMethod);
	}


	private void destroyGoMethod(Events evt){
		if (!GamePool.inGCPool(this.gameObject)) {
			GamePool.despawn(this.gameObject);
		}
	}

}
