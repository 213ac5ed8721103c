/// <summary>Stages 2 to 12 played through the player from StageSelect: each clear, and the fails
/// that rest on a stage's own rule.</summary>
public class Stages2To12Tests
{
    [Fact]
    public void Stage2TheMemoPointedAtTheBossClearsAfterTheGuide()
    {
        using var s = Play.Played(2, "TapBibs, OK");
        Assert.NotNull(s.Line("navi"));
        // The drop is refused while the guide is still up, so the same drag that later clears must
        // fail here first.
        Assert.True(s.Refuses("drag Item1 drop1"));
        // Dragging to "-" drops on no target; the item must then be back at its start slot before
        // the real drop.
        s.Do("wait 2", "drag Item1 -");
        Assert.Contains("[space1] at (-272, 50, 0)", s.Line("Item1"));
        s.Do("drag Item1 drop1", "wait 6");
        // The three sounds are matched as one string, so their order is part of the check.
        Assert.Contains("sound stageSE_6\nsound stageSE_1\nsound stageSE_2\n", s.Output);
        s.Cleared(1, 2, 0);
    }

    [Fact]
    public void Stage3TheSheetOverTheDugHoleClears()
    {
        using var s = Play.Played(3, "TapShovel, OK, drag Item1 drop1, TapSheet, OK, drag Item2 drop1");
        Assert.NotNull(s.Line("Item2"));
        s.Do("drag Item2 drop2", "tap Stage3Manager.TapBench", "wait 7");
        s.Cleared(2, 3, 1, "PICTURE0", "ITEM0");
    }

    [Fact]
    public void Stage4TheChairIsRefusedBeforeTheBananaThenClearsTheFirstTime()
    {
        // Item3 dropped on drop2 before the banana item is used must be refused and sent back to
        // space2.
        using var s = Play.Played(4, "TapTrash R, TapBanana, OK, TapChair, OK, drag Item3 drop2");
        Assert.Contains("[space2] at (-136, 50, 0)", s.Line("Item3"));
        s.Do("drag Item1 drop1", "wait 1", "drag Item3 drop2", "wait 6");
        s.Cleared(1, 4, 0, "PICTURE2", "PIC_NEW", "ITEM_NEW");
    }

    [Fact]
    public void Stage4TheGorillaComesForTheCigarette()
    {
        using var s = Play.Played(4, "TapTabaco, OK, wait 1");
        s.Failed(2, 3, "PICTURE1", "ITEM2");
    }

    [Fact]
    public void Stage5TheBucketFromTheSignClearsAndAReplayKeepsProgress()
    {
        // Starting with clear: 12 makes this a replay; the 12 expected below checks that progress
        // is not lowered.
        using var s = Play.Played(5, "TapYanA, wait 1, OK, wait 1.8, drag Item1 drop1, wait 6", clear: 12);
        s.Cleared(1, 12, 0, "PICTURE3");
    }

    [Fact]
    public void Stage6TheScarecrowClearsAndTellsTenjinOnlyTheFirstTime()
    {
        const string clear = "TapKakashi, OK, drag Item2 drop1, wait 7";
        // The clear is played twice with a retry between, so the event line must still appear only
        // once.
        using var s = Play.Played(6, clear + ", UIManager.TapRetryBtn, wait 1.1, " + clear);
        s.Cleared(1, 6, 0);
        Assert.Single(s.Output.Split('\n'), "tenjin event stage6_clear");
    }

    [Fact]
    public void Stage7TheHoseTurnedOnTheBenchClears()
    {
        using var s = Play.Played(7, "TapEventPoint, TapSuido, wait 1.5, TapBench, wait 5.5");
        s.Cleared(2, 7, 1);
    }

    [Fact]
    public void Stage8TheCableTurnedClears()
    {
        using var s = Play.Played(8, "TapModel2, OK, drag Item1 drop1, TapCable, TapPoint2, wait 6.5");
        Assert.NotNull(s.Line("Item1"));
        s.Cleared(1, 8, 0, "PICTURE7", "ITEM5");
    }

    [Fact]
    public void Stage9TheYanTappedInHisSecondPoseClears()
    {
        // After 2.5 seconds Yan must be in the yanA8 pose, the one that clears when tapped.
        using var s = Play.Played(9, "TapUniform, OK, drag Item2 drop1, wait 2.5");
        Assert.NotNull(s.Line("yanA8"));
        s.Do("tap Stage9Manager.TapYan", "wait 6");
        s.Cleared(1, 9, 0);
    }

    [Fact]
    public void Stage9TheYanTappedInHisFirstPoseFails()
    {
        // With no wait Yan is still in the yanA7 pose, and a tap then fails.
        using var s = Play.Played(9, "TapUniform, OK, drag Item2 drop1");
        Assert.NotNull(s.Line("yanA7"));
        s.Do("tap Stage9Manager.TapYan", "wait 4");
        s.Failed(1, 8);
    }

    [Fact]
    public void Stage10ThePianoClears()
    {
        using var s = Play.Played(10, "TapPiano1, TapPiano2, wait 3.5");
        s.Cleared(3, 10, 2, "PICTURE9", "PICTURE10");
    }

    [Fact]
    public void Stage10OnlyTheSecondDrumTapFails()
    {
        using var s = Play.Played(10, "TapDrum, wait 5");
        // A single drum tap must not fail the stage, even after five seconds.
        Assert.Null(s.Line("outPanel"));
        s.Do("tap Stage10Manager.TapDrum", "wait 7");
        s.Failed(1, 9, "PICTURE8");
    }

    [Fact]
    public void Stage11TheFlagDownAndTheFanTurnedClears()
    {
        using var s = Play.Played(11, "TapPole, wait 1.6, TapFan, TapPoint, wait 6");
        s.Cleared(4, 11, 5, "PICTURE11");
    }

    [Fact]
    public void Stage12TheRacketAfterTheBookClearsAndTellsTenjinOnlyTheFirstTime()
    {
        const string clear = "TapBook, OK, drag Item1 drop1, TapTennis1, TapTennis2, wait 7";
        using var s = Play.Played(12, clear + ", UIManager.TapRetryBtn, wait 1.1, " + clear);
        s.Cleared(1, 12, 0, "PICTURE12", "PICTURE13", "ITEM7");
        Assert.Single(s.Output.Split('\n'), "tenjin event stage12_clear");
    }
}
