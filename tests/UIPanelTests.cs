using UnityEngine;
using Xunit;

public class UIPanelTests : GameTest
{
    readonly MainScene main;

    public UIPanelTests() => main = StartMain();

    [Fact]
    public void DoScalePanel_ClosesAtStart_OverItsScaleDuration()
    {
        Run(0.125f, 0.0625f);
        Assert.Equal(0.5f, main.contents[PanelID.Settings].localScale.x, 3);
        Run(0.125f, 0.0625f);
        Assert.Equal(Vector3.zero, main.contents[PanelID.Settings].localScale);
    }
}
