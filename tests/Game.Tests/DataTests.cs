using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void EveryTableLoadsFromTheShippedFiles()
    {
        Game.Start();
        foreach (System.Reflection.PropertyInfo table in typeof(StaticGameData).GetProperties())
        {
            object rows = table.GetValue(null);
            Assert.True(rows != null, table.Name);
            if (rows is System.Collections.ICollection list)
                Assert.True(list.Count > 0, table.Name);
        }
    }

    [Fact]
    public void MapIdsLeadToTheirSceneAndMode()
    {
        Game.Start();
        Assert.Equal(GamePlayMode.KillBoss, StaticGameData.GetMapData(203).MapType);
        Assert.Equal(GamePlayMode.Defend, StaticGameData.GetMapData(102).MapType);
        Assert.Equal(1101, StaticGameData.GetMapData(1101).mapID);
        Assert.Equal(6601, StaticGameData.GetMapData(6601).mapID);
        Assert.Equal("scene_2", StaticGameData.SceneDatas[MapData.GetSceneID(203) - 1].sceneName);
    }

    [Fact]
    public void WeaponsGrowByGradeAndUnknownGunsFallBack()
    {
        Game.Start();
        WeaponData uzi = StaticGameData.GetWeaponData(21);
        Assert.True(uzi.dmg[1] > uzi.dmg[0]);
        Assert.True(uzi.GetUpgradeGold(1) > uzi.GetUpgradeGold(0));
        Assert.Equal(71, StaticGameData.GetWeaponData(999).id);
        Assert.Contains(StaticGameData.GetCharacterWeaponData(1), w => w.id == 11);
    }

    [Fact]
    public void WavesAndTasksOfAMap()
    {
        Game.Start();
        WaveZombie first = StaticGameData.MonsterWaves[101].zombieWaves[0].zombieList[0];
        Assert.Equal(1001, first.zombieID);
        Assert.Equal(6, first.num);
        MapTaskData tasks = StaticGameData.GetMapTask(101);
        Assert.Equal(new[] { 1001, 1002, 1005 }, tasks.m_MissionList);
        Assert.Equal("180", StaticGameData.GetMission(tasks.m_MissionList[0]).ObjValue1);
    }

    [Fact]
    public void TextsComeInBothLanguages()
    {
        EngineHost.SystemLanguage = SystemLanguage.English;
        Game.Start();
        EngineHost.SystemLanguage = SystemLanguage.Chinese;
        Assert.Equal("Yes", StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("Yes"));
        Game.Start();
        Assert.Equal("确定", StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("Yes"));
    }
}
