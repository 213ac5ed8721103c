/// <summary>The in-stage screen: the pickup dialog and the result screens.</summary>
public class StageScreenTests
{
    [Fact]
    public void APickedUpItemGoesThroughTheDialogIntoTheBar()
    {
        using var p = Play.Played(2);
        Assert.True(p.Refuses("tap UIManager.TapOKbtn"));
        // Before any pickup there is no dialog, so its OK is refused, and no button calls
        // StageClear.
        Assert.True(p.Refuses("tap UIManager.StageClear 1"));
        p.Do("tap Stage2Manager.TapBibs");
        Assert.Contains("sprite dialogItem_0", p.Line("itemImage"));
        Assert.NotNull(p.Line("dialogPanel"));
        p.Do("tap UIManager.TapOKbtn");
        Assert.Null(p.Line("dialogPanel"));
        // The first item goes to space1, the leftmost slot.
        Assert.Contains("[space1] at (-272, 50, 0)", p.Line("Item1"));
    }

    [Fact]
    public void TheFailScreensButtonsComeASecondAfterIt()
    {
        using var p = Play.Played(2);
        p.Do("tap Stage2Manager.TapBench", "wait 3.5");
        Assert.Contains("sprite outImg_1", p.Line("outImage"));
        // At 3.5 seconds the fail image is up without its buttons; they appear a second later, and
        // CLEAR stays at the 1 that Played saved.
        Assert.Equal((null, null, null), (p.Line("retryBtn3"), p.Line("clearImage"), p.Line("dialogText")));
        p.Do("wait 1");
        Assert.NotNull(p.Line("retryBtn3"));
        Assert.NotNull(p.Line("hintBtn_inResult"));
        Assert.Equal(1, p.Pref("CLEAR"));
    }
}
