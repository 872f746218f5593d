/*
 * Checks the static game tables that Game.Start loads. Every public property of StaticGameData is
 * read by reflection and must be non-null, and non-empty when it is a collection. Weapon stats
 * must grow by grade, unknown guns must fall back, and texts must come in the language of the
 * system.
 */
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
            // GetValue(null) reads each property as static; the table's name is the assertion
            // message, so a failure names the table.
            object rows = table.GetValue(null);
            Assert.True(rows != null, table.Name);
            if (rows is System.Collections.ICollection list)
                Assert.True(list.Count > 0, table.Name);
        }
    }

    [Fact]
    public void WeaponsGrowByGradeAndUnknownGunsFallBack()
    {
        Game.Start();
        WeaponData uzi = StaticGameData.GetWeaponData(21);
        Assert.True(uzi.dmg[1] > uzi.dmg[0]);
        Assert.True(uzi.GetUpgradeGold(1) > uzi.GetUpgradeGold(0));
        // Asking for unknown weapon 999 gives weapon 71.
        Assert.Equal(71, StaticGameData.GetWeaponData(999).id);
        Assert.Contains(StaticGameData.GetCharacterWeaponData(1), w => w.id == 11);
    }

    [Fact]
    public void TextsComeInBothLanguages()
    {
        EngineHost.SystemLanguage = SystemLanguage.English;
        Game.Start();
        // The language changes after Start but before any text is read, and English still comes
        // back; the next Start then picks up Chinese. The language is therefore fixed at Start.
        EngineHost.SystemLanguage = SystemLanguage.Chinese;
        Assert.Equal("Yes", StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("Yes"));
        Game.Start();
        Assert.Equal("确定", StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("Yes"));
        // The rows are the first commit's Text: the key in index, the text in str.
        Assert.Equal("确定", StaticGameScripts.GetSceneScript("SelectCharacter").lines.Find(t => t.index == "Yes").str);
    }
}
