/*
 * Checks the starting state of a fresh save and loading level definitions by resource path.
 */
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
    [Fact]
    public void ANewPlayerHasFullLivesLevelOneAndNothingElse()
    {
        DataController data = DataController.main;
        Assert.Equal(5, data.live);
        Assert.Equal("0", data.mapInfo);
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, new[] { data.diamond, data.luckyWheel, data.item1, data.item2, data.item3, data.item4 });
        Assert.Equal("Beach", Controller.themesName);
    }

    [Fact]
    public void LevelsLoadFromResourcesAndAMissingOneIsNull()
    {
        Map map = Map.GetMap("Maps/map3");
        Assert.True(map.targetGet3Star);
        Assert.Equal(new[] { Spot.white }, map.targetSpot);
        Assert.Equal(4, map.hardItem1);
        // A path with no level behind it is expected to give null rather than throw.
        Assert.Null(Map.GetMap("Maps/map4"));
    }
}
