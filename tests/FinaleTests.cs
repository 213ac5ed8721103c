/// <summary>The finale: Stage0 and Stage24 into Stage24a, on through 24b and 24c to the Ending, and its exit.</summary>
public class FinaleTests
{
    /// <summary>A player with CLEAR 23 through Stage0 and the Stage24 cutscene into Stage24a, its boss in place.</summary>
    static Play IntoStage24a()
    {
        var p = new Play("en_US.UTF-8", ("FirstOpen", 1), ("CLEAR", 23));
        p.Stage("0");
        // Stage0 is entered from the grid like any stage; the 45-second wait lets the Stage0 and
        // Stage24 sequences run out so that Stage24a is on screen.
        p.Do("wait 45");
        return p;
    }

    /// <summary>
    /// The board is picked up, its dialog closed and dropped on drop1, which moves the game to
    /// Stage24b within the 15-second wait, with the board back in space1.
    /// </summary>
    static readonly string[] Board = { "tap Stage24aManager.TapBoard", "tap UIManager.TapOKbtn", "drag Item1 drop1", "wait 15" };
    /// <summary>
    /// Kept apart from Board so the Stage24b screen can be checked between them; drop2 leads on to
    /// Stage24c, where the light is taken and Item1 goes to drop1.
    /// </summary>
    static readonly string[] BoardAgainAndLight = { "drag Item1 drop2", "wait 15", "tap Stage24cManager.TapLight", "tap UIManager.TapOKbtn", "drag Item1 drop1" };

    [Fact]
    public void TheBoardAndTheLightCarryThePlayerFromStage24aToTheEnding()
    {
        using var p = IntoStage24a();
        p.Do("tap Stage24aManager.TapDaisya", "wait 4");
        Assert.Contains("sprite outImg_12", p.Line("outImage"));
        Assert.Matches("music BGM_st24\n(.*\n)*scene Stage24a\n", p.Do("tap UIManager.TapRetryBtn", "wait 5"));
        p.Do(Board);
        Assert.StartsWith("screen Stage24b", p.Screen);
        Assert.Contains("Item1 [space1] at (-272, 50, 0)", p.Line("Item1"));
        p.Do(BoardAgainAndLight);
        // The split wait catches BGM_st24 at a volume of 0.6 and one more digit at 8.5 seconds, a
        // second before the Ending scene and BGM_end arrive.
        p.Do("wait 8.5");
        Assert.Matches(@"music BGM_st24 volume 0\.6\d", p.Screen);
        Assert.Matches("scene Ending\n(.*\n)*music BGM_end\n", p.Do("wait 1"));
    }

    [Fact]
    public void TheEndingsExitUnlocksTheLastRewardsOnceAndItsPanelsLeadBackToStageSelect()
    {
        using var p = IntoStage24a();
        // Replays the finale from Stage24a, waits 40 seconds into the Ending and taps its exit, so
        // the same steps can run again later.
        string Exit() => p.Do(Board.Concat(BoardAgainAndLight).Append("wait 40").Append("tap EndingManager.TapExitBtn").ToArray());
        string first = Exit();
        Assert.Contains("analytics userAction Playing=End", first);
        Assert.Contains("tenjin event all_clear", first);
        Assert.NotNull(p.Line("appsPanel"));
        Assert.Equal(new[] { 24, 1, 1, 1, 1 }, new[] { "CLEAR", "ITEM_NEW", "ITEM22", "PICTURE30", "PICTURE31" }.Select(p.Pref));
        Assert.Matches("url https://studio.example/\nanalytics userAction Playing=HP\nurl https://twitter.com/.*\nanalytics userAction Playing=Twitter\n",
            p.Do("tap EndingManager.TapHpBtn", "tap EndingManager.TapFollowBtn"));
        Assert.Contains("ad promotion shown", p.Do("tap EndingManager.TapAppsExit", "wait 0.3"));
        Assert.Null(p.Line("appsPanel"));
        Assert.NotNull(p.Line("reviewPanel"));
        Assert.Contains("url https://play.example/", p.Do("tap EndingManager.TapYesBtn"));
        Assert.Matches("ad banner shown\nmusic BGM\n(.*\n)*scene StageSelect\n", p.Do("tap EndingManager.TapNoBtn"));
        // The finale played again unlocks the rewards again, without the first clear's event.
        p.Do("tap StageSelectManager.TapSelectNo 0", "wait 46.1");
        string second = Exit();
        Assert.DoesNotContain("Playing=End", second);
        Assert.Contains("tenjin event all_clear", second);
    }
}
