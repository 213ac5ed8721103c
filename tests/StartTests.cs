/*
 * Starts the game at Title from a fresh prefs file and follows the start button: on a first run it
 * leads through the opening into a cleared Stage1, and once FirstOpen is saved it goes straight to
 * StageSelect, with the logo following LANG.
 */
using UnityEngine;

public class StartTests
{
    [Fact]
    public void FirstRunGoesFromTitleThroughTheOpeningToAClearedStage1()
    {
        using var p = new Play();
        Assert.Contains("sprite logo_en", p.Line("titleLogo"));
        Assert.Contains("tenjin connect", p.Output);

        string start = p.Do("wait 2", "tap TitleManager.TapStartBtn", "wait 1");
        Assert.Contains("analytics userAction Playing=Start", start);
        Assert.Contains("scene Opening", start);
        Assert.Null(p.Line("nextBtn"));
        p.Do("wait 21");
        // The opening's next button is absent at first and appears after 21 seconds.
        Assert.NotNull(p.Line("nextBtn"));

        Assert.Contains("scene Stage1", p.Do("tap OpeningManager.TapNextBtn"));
        Assert.Equal(1, p.Pref("FirstOpen"));
        Assert.Contains("text \"STAGE 1\"", p.Line("inStageNo"));

        p.Do("wait 1", "tap Stage1Manager.TapStatue", "wait 10");
        Assert.Contains("sprite clearImg_1", p.Line("clearImage"));
        Assert.NotNull(p.Line("retryBtn2"));
        Assert.Equal(1, p.Pref("CLEAR"));
    }

    [Fact]
    public void ALaterRunGoesToStageSelect()
    {
        using var p = new Play("ja_JP.UTF-8", ("FirstOpen", 1));
        Assert.Contains("sprite logo_ja", p.Line("titleLogo"));
        string start = p.Do("wait 2", "tap TitleManager.TapStartBtn", "wait 1");
        Assert.Contains("scene StageSelect", start);
        // Unlike the first run, this run prints no Start analytics action.
        Assert.DoesNotContain("Playing=Start", start);
    }
}
