/// <summary>Stages 2 to 12 played through the player from StageSelect: each clear, and the fails
/// that rest on a stage's own rule.</summary>
public class Stages2To12Tests
{
    /// <summary>A game with CLEAR saved, in stage n; the commands' printout is in Out.</summary>
    sealed class Stage : IDisposable
    {
        public readonly Play P;
        public string Out = "";
        public Stage(int n, int clear)
        {
            P = new Play(saved: new[] { ("FirstOpen", 1), ("CLEAR", clear) });
            P.Stage(n.ToString());
        }
        public Stage Do(params string[] commands) { Out += P.Do(commands); return this; }
        public void Dispose() => P.Dispose();

        /// <summary>The clear screen with clearImg[img], CLEAR now clear, the result sound
        /// printed and each key set.</summary>
        public void Cleared(int img, int clear, int resultSE, params string[] keys)
        {
            Assert.NotNull(P.Line("clearPanel"));
            Assert.Contains("sprite clearImg_" + img, P.Line("clearImage"));
            Assert.Equal(clear, P.Pref("CLEAR"));
            Assert.Contains("sound resultSE_" + resultSE, Out);
            foreach (string key in keys) Assert.Equal(1, P.Pref(key));
        }

        public void Failed(int img, int clear, params string[] keys)
        {
            Assert.NotNull(P.Line("outPanel"));
            Assert.Contains("sprite outImg_" + img, P.Line("outImage"));
            Assert.Equal(clear, P.Pref("CLEAR"));
            foreach (string key in keys) Assert.Equal(1, P.Pref(key));
        }

        /// <summary>How often the printout holds the line.</summary>
        public int Count(string line) => Out.Split('\n').Count(l => l == line);
    }

    const string OK = "tap UIManager.TapOKbtn", Retry = "tap UIManager.TapRetryBtn";

    [Fact]
    public void Stage2TheMemoPointedAtTheBossClearsAfterTheGuide()
    {
        using var s = new Stage(2, 1).Do("tap Stage2Manager.TapBibs", OK);
        Assert.NotNull(s.P.Line("navi"));
        s.Do("wait 2", "drag Item1 -");
        Assert.Contains("[space1] at (-272, 50, 0)", s.P.Line("Item1"));
        s.Do("drag Item1 drop1", "wait 6");
        Assert.Contains("sound stageSE_6\nsound stageSE_1\nsound stageSE_2\n", s.Out);
        s.Cleared(1, 2, 0);
    }

    [Fact]
    public void Stage3TheSheetOverTheDugHoleClears()
    {
        using var s = new Stage(3, 2).Do("tap Stage3Manager.TapShovel", OK, "drag Item1 drop1",
            "tap Stage3Manager.TapSheet", OK, "drag Item2 drop1");
        Assert.NotNull(s.P.Line("Item2"));
        s.Do("drag Item2 drop2", "tap Stage3Manager.TapBench", "wait 7");
        s.Cleared(2, 3, 1, "PICTURE0", "ITEM0");
    }

    [Fact]
    public void Stage4TheChairIsRefusedBeforeTheBananaThenClearsTheFirstTime()
    {
        using var s = new Stage(4, 3).Do("tap Stage4Manager.TapTrash R", "tap Stage4Manager.TapBanana", OK,
            "tap Stage4Manager.TapChair", OK, "drag Item3 drop2");
        Assert.Contains("[space2] at (-136, 50, 0)", s.P.Line("Item3"));
        s.Do("drag Item1 drop1", "wait 1", "drag Item3 drop2", "wait 6");
        s.Cleared(1, 4, 0, "PICTURE2", "PIC_NEW", "ITEM_NEW");
    }

    [Fact]
    public void Stage4TheGorillaComesForTheCigarette()
    {
        using var s = new Stage(4, 3).Do("tap Stage4Manager.TapTabaco", OK, "wait 1");
        s.Failed(2, 3, "PICTURE1", "ITEM2");
    }

    [Fact]
    public void Stage5TheBucketFromTheSignClearsAndAReplayKeepsProgress()
    {
        using var s = new Stage(5, 12).Do("tap Stage5Manager.TapYanA", "wait 1", OK, "wait 1.8",
            "drag Item1 drop1", "wait 6");
        s.Cleared(1, 12, 0, "PICTURE3");
    }

    [Fact]
    public void Stage6TheScarecrowClearsAndTellsTenjinOnlyTheFirstTime()
    {
        string[] clear = { "tap Stage6Manager.TapKakashi", OK, "drag Item2 drop1", "wait 6" };
        using var s = new Stage(6, 5).Do(clear).Do(Retry, "wait 1.1").Do(clear);
        s.Cleared(1, 6, 0);
        Assert.Equal(1, s.Count("tenjin event stage6_clear"));
    }

    [Fact]
    public void Stage7TheHoseTurnedOnTheBenchClears()
    {
        using var s = new Stage(7, 6).Do("tap Stage7Manager.TapEventPoint", "tap Stage7Manager.TapSuido",
            "wait 1.5", "tap Stage7Manager.TapBench", "wait 5.5");
        s.Cleared(2, 7, 1);
    }

    [Fact]
    public void Stage8TheCableTurnedClears()
    {
        using var s = new Stage(8, 7).Do("tap Stage8Manager.TapModel2", OK, "drag Item1 drop1",
            "tap Stage8Manager.TapCable", "tap Stage8Manager.TapPoint2", "wait 6.5");
        Assert.NotNull(s.P.Line("Item1"));
        s.Cleared(1, 8, 0, "PICTURE7", "ITEM5");
    }

    [Fact]
    public void Stage9TheYanTappedInHisSecondPoseClears()
    {
        using var s = new Stage(9, 8).Do("tap Stage9Manager.TapUniform", OK, "drag Item2 drop1", "wait 2.5");
        Assert.NotNull(s.P.Line("yanA8"));
        s.Do("tap Stage9Manager.TapYan", "wait 6");
        s.Cleared(1, 9, 0);
    }

    [Fact]
    public void Stage9TheYanTappedInHisFirstPoseFails()
    {
        using var s = new Stage(9, 8).Do("tap Stage9Manager.TapUniform", OK, "drag Item2 drop1");
        Assert.NotNull(s.P.Line("yanA7"));
        s.Do("tap Stage9Manager.TapYan", "wait 4");
        s.Failed(1, 8);
    }

    [Fact]
    public void Stage10ThePianoClears()
    {
        using var s = new Stage(10, 9).Do("tap Stage10Manager.TapPiano1", "tap Stage10Manager.TapPiano2", "wait 3.5");
        s.Cleared(3, 10, 2, "PICTURE9", "PICTURE10");
    }

    [Fact]
    public void Stage10OnlyTheSecondDrumTapFails()
    {
        using var s = new Stage(10, 9).Do("tap Stage10Manager.TapDrum", "wait 5");
        Assert.Null(s.P.Line("outPanel"));
        s.Do("tap Stage10Manager.TapDrum", "wait 7");
        s.Failed(1, 9, "PICTURE8");
    }

    [Fact]
    public void Stage11TheFlagDownAndTheFanTurnedClears()
    {
        using var s = new Stage(11, 10).Do("tap Stage11Manager.TapPole", "wait 1.6", "tap Stage11Manager.TapFan",
            "tap Stage11Manager.TapPoint", "wait 6");
        s.Cleared(4, 11, 5, "PICTURE11");
    }

    [Fact]
    public void Stage12TheRacketAfterTheBookClearsAndTellsTenjinOnlyTheFirstTime()
    {
        string[] clear = { "tap Stage12Manager.TapBook", OK, "drag Item1 drop1", "tap Stage12Manager.TapTennis1",
            "tap Stage12Manager.TapTennis2", "wait 6" };
        using var s = new Stage(12, 11).Do(clear).Do(Retry, "wait 1.1").Do(clear);
        s.Cleared(1, 12, 0, "PICTURE12", "PICTURE13", "ITEM7");
        Assert.Equal(1, s.Count("tenjin event stage12_clear"));
    }
}
