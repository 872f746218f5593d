using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The player's progress on each achievement touched so far.
/// </summary>
public class AchieveStoreData
{
    // Entries are direct children of the achieveData node, as
    // LoadStoredDataManager.DecryptAndAttributes reads them.
    [XmlElement("AchieveData")]
    public List<AchieveData> achieveData = new List<AchieveData>();

    /// <summary>
    /// The stored entry, or null when the achievement has no progress yet.
    /// </summary>
    public AchieveData TryGetAchieveData(int achieveId)
    {
        foreach (AchieveData data in achieveData)
        {
            if (data.AchieveId == achieveId)
                return data;
        }
        return null;
    }

    /// <summary>
    /// The stored entry, made and kept (active, no progress) on first use.
    /// </summary>
    public AchieveData GetAchieveData(int achieveId)
    {
        AchieveData data = TryGetAchieveData(achieveId);
        if (data == null)
        {
            data = new AchieveData();
            data.AchieveId = achieveId;
            data.State = TaskState.Active;
            achieveData.Add(data);
        }
        return data;
    }
}
