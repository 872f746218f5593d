using UnityEngine;
using VelteLix;
using Xunit;

/// <summary>
/// Battles entered straight from hero select, as the endless button does.
/// </summary>
public class HeroSelectBattleTests
{
    [Fact]
    public void TheHeroShownOnHeroSelectComesBackFromThePoolAsTheBattlesPlayerOnItsOwnLayer()
    {
        Game.Start();
        EngineHost.LoadScene("SelectHero");
        EngineHost.RunFrames(40);
        PlayerStoreData.Instance.firstPlayGame = false;
        PlayerStoreData.Instance.remainGuides.Clear();
        GlobalPlayerInfo.instance.currentMapID = 101;
        GlobalPlayerInfo.instance.nextLevelName = "scene_1";
        EngineHost.LoadScene("Loading");
        EngineHost.RunFrames(400);

        GameObject player = CommonFunction.getMainPlayer();
        Assert.Equal(LayerMask.NameToLayer("myPlayer"), player.layer);
        RaycastHit hit = CommonFunction.GetBulletHit(player.transform.position + Vector3.up, Vector3.forward);
        Assert.NotEqual(player.transform, hit.transform);
    }
}
