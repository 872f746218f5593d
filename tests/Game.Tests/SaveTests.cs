/*
 * Checks that a profile survives a save and a restart on the same data folder. It also checks map
 * unlocking, recovery from a damaged save file and the level cap. Each test gets a data folder
 * from Game.Start, changes PlayerStoreData.Instance and calls Save so the timer writes the file.
 * It then starts again on that folder and reads the reloaded instance. Profiles are compared as
 * the text XmlSerializer writes, so every serialized field takes part in the comparison.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using VelteLix;
using Xunit;

public class SaveTests
{
    /// <summary>Asks for a save and lets the save timer write it (it waits for a quiet spell).</summary>
    static void Save()
    {
        PlayerStoreData.Instance.SaveData();
        // Ninety frames is the wait these tests rely on; a restart before the write would reload
        // the older file.
        EngineHost.RunFrames(90);
    }

    /// <summary>The profile as the save writes it; read back once, as lists the file leaves out come back empty.</summary>
    static string Xml(PlayerStoreData data)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(PlayerStoreData));
        StringWriter writer = new StringWriter();
        serializer.Serialize(writer, data);
        StringWriter again = new StringWriter();
        // Both the profile before the restart and the one after go through this same second pass,
        // so equal data gives equal text.
        serializer.Serialize(again, serializer.Deserialize(new StringReader(writer.ToString())));
        return again.ToString();
    }

    [Fact]
    public void AProfileSavedIsReadBackEqualByTheNextStart()
    {
        // Game.Start returns the data folder; passing it back to Game.Start later restarts the
        // game on the same files.
        string data = Game.Start();
        PlayerStoreData.Instance.firstPlayGame = false;
        PlayerStoreData.Instance.settings.music = 0f;
        PlayerStoreData.Instance.BuyGun(71);
        PlayerStoreData.Instance.selectedCharID = 2;
        // Money past Int16 is kept in the save and in its backup.
        PlayerStoreData.Instance.Gold = 40000;
        // 70000 is also past Int16's 32767, so the diamond count is checked the same way as gold.
        PlayerStoreData.Instance.Diamond = 70000;
        Save();
        // Taken after the save so it matches what the file holds.
        string saved = Xml(PlayerStoreData.Instance);

        Game.Start(data);
        Assert.Equal(saved, Xml(PlayerStoreData.Instance));
        // Music 0 set in the settings comes back as MusicVol 0 on GlobalPlayerInfo after the load.
        Assert.Equal(0f, GlobalPlayerInfo.instance.MusicVol);
        Assert.Equal(40000, PlayerStoreData.Instance.Gold);
        Assert.Equal(70000, PlayerStoreData.Instance.Diamond);
        // backUpMoneyData holds its own copy of both amounts, checked apart from the main fields.
        Assert.Equal(40000, PlayerStoreData.backUpMoneyData.Glod);
        Assert.Equal(70000, PlayerStoreData.backUpMoneyData.Diamond);
    }

    [Fact]
    public void MapsUnlockInOrderAndStayUnlocked()
    {
        string data = Game.Start();
        GlobalPlayerInfo info = GlobalPlayerInfo.instance;
        // With currentMapID 6601 the next map unlocked is 101, and only that one: 102 stays
        // closed.
        info.currentMapID = 6601;
        Assert.Equal(101, info.UnlockNextMission());
        Assert.False(PlayerStoreData.Instance.IsMapAccessable(102));
        info.currentMapID = 101;
        Assert.Equal(102, info.UnlockNextMission());
        // Asking again from 101 returns -1, as 102 is already open.
        Assert.Equal(-1, info.UnlockNextMission());
        // Maps of the first scene are numbered from 101, so the last is 100 plus the count; with
        // ten maps it is 110.
        int last = 100 + StaticGameData.SceneDatas[0].maps.Count;
        info.currentMapID = last;
        // From the last map there is no next one, so the result is -1 and last + 1 stays closed.
        Assert.Equal(-1, info.UnlockNextMission());
        Assert.False(PlayerStoreData.Instance.IsMapAccessable(last + 1));
        Save();

        Game.Start(data);
        // After the restart 102 is still open and 103 was never opened.
        Assert.True(PlayerStoreData.Instance.IsMapAccessable(102));
        Assert.False(PlayerStoreData.Instance.IsMapAccessable(103));
    }

    [Fact]
    public void ADamagedSaveIsDroppedAndTheNextStartBeginsAnew()
    {
        string data = Game.Start();
        PlayerStoreData.Instance.firstPlayGame = false;
        Save();
        // Overwrites the save with text that cannot be read as one.
        File.WriteAllText(PlayerStoreData.FilePath, "not a save");

        // Loading the damaged file clears decryptXMLFlag, asks the engine to quit and removes
        // every .xml file from the data folder.
        Game.Start(data);
        Assert.False(GameData.decryptXMLFlag);
        Assert.True(EngineHost.QuitRequested);
        Assert.Empty(Directory.GetFiles(data, "*.xml"));

        // The player starts the game again: a new process begins with the flag set.
        GameData.decryptXMLFlag = true;
        // With no save left, the start makes a new profile, back to first play and the starting
        // gold.
        Game.Start(data);
        Assert.True(PlayerStoreData.Instance.firstPlayGame);
        Assert.Equal(CommonFunction.GetInitGold(), PlayerStoreData.Instance.Gold);
    }

    [Fact]
    public void ExperienceRaisesTheLevelNoFurtherThanTheTop()
    {
        Game.Start();
        PlayerStoreData player = PlayerStoreData.Instance;
        // Starting one level below the top, 20000 experience would go past it; AddExp returns true
        // here and Level stops at MaxLevel.
        player.Level = CsConst.MaxLevel - 1;
        Assert.True(player.AddExp(20000));
        Assert.Equal(CsConst.MaxLevel, player.Level);
    }
}
