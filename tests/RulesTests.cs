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
    public void LabelsCapNumbersAndTimes()
    {
        Assert.Equal("999+", StringNumber.ShowNumber(1000, 999));
        Assert.Equal("999", StringNumber.ShowNumber(999, 999));
        Assert.Equal("01:01", TextTime.ShowTimeMinute(61.9f));
        Assert.Equal("00:00", TextTime.ShowTimeMinute(-5));
    }

    [Fact]
    public void LevelsLoadFromResourcesAndAMissingOneIsNull()
    {
        Map map = Map.GetMap("Maps/map3");
        Assert.True(map.targetGet3Star);
        Assert.Equal(new[] { Spot.white }, map.targetSpot);
        Assert.Equal(4, map.hardItem1);
        Assert.Null(Map.GetMap("Maps/map4"));
    }

    [Fact]
    public void CurvesAndSwingsPassTheirEnds()
    {
        Vector2 a = new Vector2(0, 0), b = new Vector2(1, 0), c = new Vector2(1, 2), d = new Vector2(0, 2);
        Assert.Equal(a, Curve.GetPosition(a, b, c, d, 0));
        Assert.Equal(d, Curve.GetPosition(a, b, c, d, 1));
        Assert.Equal(new Vector2(0.75f, 1), Curve.GetPosition(a, b, c, d, 0.5f));
        Assert.Equal(new Vector2(0.25f, 0.5f), Handle.PositionStraightLine(0.25f, a, new Vector2(1, 2)));
        Assert.Equal(0, Handle.OscillateConsecutive(0), 5);
        Assert.Equal(1, Handle.OscillateConsecutive(Dot.PIDiv2), 5);
        Assert.Equal(0, Handle.Oscillate(0), 5);
        Assert.Equal(1, Handle.Oscillate(1), 5);
    }
}
