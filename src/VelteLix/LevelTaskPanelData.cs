/*
 * Carries everything the start-task panel shows for one map: title, description, per-task lists
 * and the recommended weapon. LevelTaskStartModule builds one per ShowStartTaskBattle call and
 * keeps it as its current task. It reads TuiJianID from it when the player changes or buys the
 * weapon. The task lists are parallel, with one entry per task of the map.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VelteLix{
	public class LevelTaskPanelData {
		
		/// <summary>
		/// 关卡名
		/// </summary>
		private string _levelTaskTitle;
		public string LevelTaskTitle{
			get
			{
				return _levelTaskTitle;
			}
			set
			{
				_levelTaskTitle=value;
			}
		}
		/// <summary>
		/// 今日任务
		/// </summary>
		private string _taskMission;
		/// <summary>
		/// Reads the localized "TodayTask" text from the "Task" script again on every access;
		/// TuiJianUse, ChangeStr and BtnStartStr below work the same way.
		/// </summary>
		public string TaskMission{
			get
			{
				_taskMission=StaticGameScripts.GetSceneScript("Task").GetScript("TodayTask");
				return _taskMission;
			}
		}
		
		/// <summary>
		/// 依次为:任务次数,任务领取金钱,任务图片,任务完成呈现图片,任务具体内容
		/// </summary>
	    public string taskDes;
		
		public string TaskDes{
			get{
				return taskDes;
			}
			set{
				taskDes=value;
			}
		}
	
		public List<string> TaskNumbers{get;set;}
	    public List<string> TaskTokenCount{get;set;}
		public List<string> TaskMissionPics{get;set;}
	    private List<bool> perfectPic;
	    /// <summary>
	    /// One flag per player task, true when that task is finished. For true entries the panel
	    /// hides the progress label and shows the completion picture.
	    /// </summary>
	    public List<bool> PerfectPicShow{
	    	get{
	    		return perfectPic;
	    	}
	    	set{
	    		perfectPic=value;
	    	}
	    }
	    public List<string> LevelMissionStrs{get;set;}
	    public  List<Texture> taskToken {get;set;}
		/**
		 * 推荐武器
		 * 武器图片，武器杀伤力
		 **/
	    public string TuiJianWuQi{get;set;}
	    public string TuijianWuQiStr{get;set;}
		
	    /// <summary>
	    /// 推荐使用
	    /// </summary>
	    private string _tuiJianUse;
	    public string TuiJianUse{
			get
			{
				_tuiJianUse=StaticGameScripts.GetSceneScript("Task").GetScript("Recommend");
				return _tuiJianUse;
			}
		}
	    /// <summary>
		/// 更换枪支
		/// </summary>
		private string _changeStr;
		public string ChangeStr{
			get
			{
				_changeStr=StaticGameScripts.GetSceneScript("Task").GetScript("ChangeWeapon");
				return _changeStr;
			}
		}
		/// <summary>
		/// 开始
		/// </summary>
		private string _btnStartStr;
		public string BtnStartStr
		{
			get
			{
				_btnStartStr=StaticGameScripts.GetSceneScript("Task").GetScript("Start");
				return _btnStartStr;
			}
		}
	    public int TuiJianID{get;set;}
	    public ShopCategory TuijianCategory{get;set;}
	    
	    public GameObject PanelSelf{get;set;}
	    public  WeaponData weaponData{get;set;}
		
	    private SelectLevelEventHandle _selectLevelEventHandle;
	    public SelectLevelEventHandle selectLevelEventHandle{
			get
			{
				return _selectLevelEventHandle;
			}
			set
			{
				_selectLevelEventHandle=value;
			}
		}
	    /**
	     * 添加脚本数据
	     * */
	    public LevelTaskPanelData() {
	    	if(selectLevelEventHandle!=null)
	    		selectLevelEventHandle.SetLevelTaskPanelData(this);
	    }
	  }

}
