/*
 * Transient notification panel for task progress and completion. TaskProcessNotify stores a
 * progress record and TaskFinishNotify queues a completion record; both then call showTaskView.
 * showTaskView displays the progress line if one is pending, otherwise the oldest queued
 * completion, and schedules a hide three seconds later. A touch click also hides the panel, since
 * show and hide add and remove the TouchControl listener. Nothing is displayed while the
 * battle-finish screen is up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace VelteLix
{
    public class NotifyData
    {
        public int TaskIcon = 1;
        public string TaskName;
        public NotifyType Type;
        public int CurCount;
        public int ObjectCount;
        /// <summary>
        /// Reward amount that showTaskView writes into MoneyCount for a completion.
        /// </summary>
        public int Gold = 999999;

        public NotifyData()
        {
        }
    }

    public class FinishNotify
    {
        /// <summary>
        /// TaskFinishNotify sets this to float.MaxValue when it queues the notice.
        /// </summary>
        public float StartTime;
        public NotifyData Task;
        public FinishNotify()
        {

        }
    }
    public class NotifyModule : MonoModuleInterface
    {
        public Dispatcher.Method yesCallPointer;
        public Dispatcher.Method noCallPointer;
        /// <summary>
        /// Time.realtimeSinceStartup recorded by TaskProcessNotify; float.MaxValue until the first
        /// progress notice.
        /// </summary>
        private float m_fProcessBeginTime = float.MaxValue;
        private Events _event;
        private NotifyView _root;

        /// <summary>
        /// Pending progress record. It takes precedence over completions and is cleared when a
        /// completion arrives.
        /// </summary>
        private NotifyData m_sNotityData;
        /// <summary>
        /// First-in, first-out queue of completion notices; showTaskView removes at most one per
        /// call.
        /// </summary>
        private List<FinishNotify> m_vFinishNotify = new List<FinishNotify>();
        #region unity function

        public NotifyModule()
        {

        }

        private static NotifyModule _instance = null;
        public static NotifyModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ModuleManager.getModule("NotifyView", true) as NotifyModule;
                    _instance.init();
                }
                return _instance;
            }
        }

        void Start()
        {
            init();
        }

        #endregion

        protected override bool init()
        {
            if (!base.init())
            {
                return false;
            }
            initWindow("NotifyView");
            _root = view as NotifyView;
            // The panel sits five above the middle layer.
            _root.layer = MonoUIInterface.MiddleLayer + 5;
            // Static, so it counts init runs across all instances.
            instanceCount++;
            return true;
        }

        private static int instanceCount = 0;
        public override void show()
        {
            base.show();
            // Any touch click while the panel is shown hides it; hide removes the listener again.
            TouchControl.instance.addEventListener(Events.TOUCH_CLICK, mouseDown);
        }

        public override void hide()
        {
            base.hide();
            TouchControl.instance.removeEventListener(Events.TOUCH_CLICK, mouseDown);
        }

        private void mouseDown(Events evt)
        {
            hide();
        }

        public void TaskProcessNotify(NotifyData task)
        {
            Debug.Log("TaskProcessNotify:" + task.TaskName);
            m_fProcessBeginTime = Time.realtimeSinceStartup;
            m_sNotityData = task;
            Debug.Log("NotifyData cur Count" + task.CurCount);

            showTaskView();
        }

        public void TaskFinishNotify(NotifyData task)
        {
            // Clearing the progress record lets showTaskView move on to the completion queue.
            m_sNotityData = null;

            FinishNotify notify = new FinishNotify();
            notify.StartTime = float.MaxValue;
            notify.Task = task;

            m_vFinishNotify.Add(notify);
            Debug.Log("Add TaskFinishNotify");
            showTaskView();
        }


        /// <summary>
        /// Icon cache keyed by TaskIcon id.
        /// </summary>
        Dictionary<int, Texture> taskIconMap = new Dictionary<int, Texture>();

        Texture GetTaskIcon(int id)
        {
            // Example: id 1 loads "Texture/Task/bg_mission_1". Only textures that load are cached,
            // so a missing one is looked up again on every call and null is returned.
            if (!taskIconMap.ContainsKey(id))
            {
                Texture tex = SceneTools.LoadResources("Texture/Task/bg_mission_" + id) as Texture;
                if (tex != null)
                {
                    taskIconMap.Add(id, tex);
                }
                else 
                {
                    return null;
                }
            }
            return taskIconMap[id];
        }

        void showTaskView()
        {
            if (m_vFinishNotify == null)
            {
                Debug.Log("m_vFinishNotify is null, " + m_vFinishNotify);
                return;
            }

            // Returning here leaves queued completions in place for a later call.
            if(BattleFinishMonoModule.instance.isShow)
            {//游戏结束界面不再提示完成任务信息
                return;
            }
            if (!isShow)
            {
                show();
            }

            // Both containers and all texts are cleared before exactly one container is filled.
            _root.MoneyCount.text = string.Empty;
            _root.Title.text = string.Empty;
            _root.Info.text = string.Empty;
            _root.FinishNotifyContainer.SetActive(false);
            _root.NotityDataContainer.SetActive(false);
            _root.FinishInfo.text = string.Empty;

            if (m_sNotityData != null)
            {
                _root.NotityDataContainer.SetActive(true);
                _root.Info.text = (m_sNotityData.TaskName + "\t" + m_sNotityData.CurCount + "/" + m_sNotityData.ObjectCount);
            }
            else if (m_vFinishNotify.Count > 0)
            {
                _root.FinishNotifyContainer.SetActive(true);

                FinishNotify notity = null;
                notity = m_vFinishNotify[0];
                m_vFinishNotify.RemoveAt(0);
                // Task-type notices show the task title and gold icon; any other type shows the
                // achievement title and diamond icon.
                if (notity.Task.Type == NotifyType.Task)
                {
                    _root.Title.text = StaticGameScripts.GetSceneScript("AchievePanel").GetScript("TaskNotify");
                }
                else
                {
                    _root.Title.text = StaticGameScripts.GetSceneScript("AchievePanel").GetScript("AchieveNotify");
                }
                if (notity.Task.Type == NotifyType.Task)
                {
                    _root.MoneyIcon.spriteName = "bg_gold";
                }
                else
                {
                    _root.MoneyIcon.spriteName = "bg_diamond";
                }
                _root.MoneyIcon.MakePixelPerfect();
                _root.TaskIcon.mainTexture = GetTaskIcon(notity.Task.TaskIcon);
                _root.FinishInfo.text = notity.Task.TaskName;
                _root.MoneyCount.text = string.Empty + notity.Task.Gold;
            }
            // Every call schedules its own hide after three seconds.
            BatchManager.instance.addTask(null, delayHide, 3f, true);
        }
        void delayHide(Events evt)
        {
            hide();
        }
    }
}
