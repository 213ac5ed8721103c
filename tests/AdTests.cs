/// <summary>The ads through AdManager: the hint panel's rewarded videos and the interstitial.</summary>
public class AdTests
{
    [Fact]
    public void AWatchedHintVideoShowsTheHintSavesItAndUnlocksTheAnswerButton()
    {
        using var p = Play.Played(2);
        p.Do("tap UIManager.TapHintBtn");
        Assert.Contains("(no taps)", p.Line("viewAnswerBtn"));
        // The watched line must be printed by the tap or within the 4 simulated seconds after it.
        Assert.Contains("ad rewarded video watched", p.Do("tap HintManager.TapViweHintBtn", "wait 4"));
        Assert.Contains("text \"Blend in with the group.", p.Line("hintText"));
        Assert.Contains("(taps)", p.Line("viewAnswerBtn"));
        // The saved key carries the stage number, 2 here, and holds 1 once the hint was earned.
        Assert.Equal(1, p.Pref("VIEW_HINT2"));
    }

    [Fact]
    public void AVideoThatCouldNotLoadGivesTheCantLoadError()
    {
        using var p = Play.Played(3);
        // Going offline right after the tap makes the video fail to load within the next 2
        // seconds, so no hint is saved.
        p.Do("tap UIManager.TapHintBtn", "tap HintManager.TapViweHintBtn", "offline", "wait 2");
        Assert.NotNull(p.Line("errorPanel"));
        Assert.Contains("could not be loaded", p.Line("errorText"));
        p.Do("tap HintManager.TapErrorPanelOK");
        Assert.Null(p.Line("errorPanel"));
        Assert.Equal(0, p.Pref("VIEW_HINT3"));
    }

    [Fact]
    public void AVideoEndingAfterItsStageWasReloadedRewardsNoPanel()
    {
        using var p = Play.Played(3);
        // The panel is cancelled and the stage reloaded while the video still runs, so when it
        // ends within the 4 seconds nothing is saved.
        p.Do("tap UIManager.TapHintBtn", "tap HintManager.TapViweHintBtn", "tap HintManager.TapHintCanselBtn",
            "tap UIManager.TapMenuBtn", "tap UIManager.TapRetryBtn", "wait 4");
        Assert.Equal(0, p.Pref("VIEW_HINT3"));
    }

    [Fact]
    public void TheThirdClearShowsAnInterstitialBeforeTheButtons()
    {
        using var p = new Play(saved: ("FirstOpen", 1));
        p.Stage("1");
        for (int i = 0; i < 2; i++)
            Assert.DoesNotContain("interstitial shown", p.Do("tap Stage1Manager.TapStatue", "wait 10", "tap UIManager.TapRetryBtn", "wait 1.1"));
        // After two clears with retries, the third clear prints the interstitial, and the retry
        // button only appears a second after that.
        Assert.Contains("ad interstitial shown", p.Do("tap Stage1Manager.TapStatue", "wait 8.2"));
        Assert.Null(p.Line("retryBtn2"));
        p.Do("wait 1");
        Assert.NotNull(p.Line("retryBtn2"));
    }
}
