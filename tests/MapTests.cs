using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    [Fact]
    public void TappingLevelOneOpensItsTargetPopup()
    {
        Load("MapChooseBeach");
        TapLevel(0);
        Assert.True(Popup(PopupName.ShowTarget).activeSelf);
        Assert.Equal("LEVEL 1", Popup(PopupName.ShowTarget).GetComponent<PopupShowTarget>().textSerialMap.text);
    }
}
