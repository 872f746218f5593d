using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// Today's daily tasks, when they were last handed out, and the refresh pool they are drawn from.
/// </summary>
public class DailyTaskStoreData
{
    [XmlAttribute]
    public string flushDailyTaskTime = string.Empty;
    public List<DailyTaskData> dailyTaskData = new List<DailyTaskData>();
    public List<DailyTaskRefreshData> dailyTaskRefreshList = new List<DailyTaskRefreshData>();

    /// <summary>
    /// Today's entry for the task, or null when the task was not handed out today.
    /// </summary>
    public DailyTaskData TryGetDailyTaskData(int taskId)
    {
        if (dailyTaskData == null)
            return null;
        foreach (DailyTaskData data in dailyTaskData)
        {
            if (data.AchieveId == taskId)
                return data;
        }
        return null;
    }

    /// <summary>
    /// Only tasks handed out today count progress, so no entry is made here.
    /// </summary>
    public DailyTaskData GetDailyTaskData(int taskId)
    {
        return TryGetDailyTaskData(taskId);
    }

    /// <summary>
    /// Keeps the pool in step with the DailyTask table: new tasks join unused, removed ones leave.
    /// When every task of a money type has been handed out, that type starts over.
    /// </summary>
    public void checkDailyTaskRefreshData()
    {
        if (dailyTaskRefreshList == null)
            dailyTaskRefreshList = new List<DailyTaskRefreshData>();

        List<DailyTask> tasks = StaticGameData.DailyTaskList;
        HashSet<int> tableIds = new HashSet<int>();
        foreach (DailyTask task in tasks)
        {
            tableIds.Add(task.Index);
        }
        dailyTaskRefreshList.RemoveAll(r => !tableIds.Contains(r.index));
        foreach (DailyTask task in tasks)
        {
            if (!dailyTaskRefreshList.Exists(r => r.index == task.Index))
            {
                DailyTaskRefreshData refresh = new DailyTaskRefreshData();
                refresh.index = task.Index;
                refresh.refreshCount = 0;
                dailyTaskRefreshList.Add(refresh);
            }
        }

        HashSet<int> moneyTypes = new HashSet<int>();
        foreach (DailyTask task in tasks)
        {
            moneyTypes.Add(task.MoneyType);
        }
        foreach (int moneyType in moneyTypes)
        {
            List<DailyTaskRefreshData> ofType = dailyTaskRefreshList.FindAll(r => StaticGameData.GetDailyTask(r.index).MoneyType == moneyType);
            if (!ofType.Exists(r => r.refreshCount == 0))
            {
                foreach (DailyTaskRefreshData refresh in ofType)
                {
                    refresh.refreshCount = 0;
                }
            }
        }
    }

    /// <summary>
    /// Puts the tasks handed out least often first, keeping the table order among equals, so the
    /// next refresh draws the tasks not seen yet.
    /// </summary>
    public void orderDailyTaskRefreshData()
    {
        dailyTaskRefreshList = dailyTaskRefreshList.OrderBy(r => r.refreshCount).ToList();
    }
}
