/// <summary>The menus: the stage select grid and its panels, the picture album, the item library.</summary>
public class MenuTests
{
    /// <summary>A later run, from Title into StageSelect with the given progress.</summary>
    static Play Menu(string lang = "en_US.UTF-8", params (string, int)[] saved)
    {
        // FirstOpen is always appended, so the start button leads to StageSelect rather than the
        // opening; the caller's own keys are written before it.
        var p = new Play(lang, saved.Append(("FirstOpen", 1)).ToArray());
        p.Do("wait 2", "tap TitleManager.TapStartBtn", "wait 1");
        return p;
    }

    [Fact]
    public void TheGridOpensStagesByClearAndSlidesBetweenItsFourPages()
    {
        using (var six = Menu(saved: ("CLEAR", 6)))
            Assert.Contains("at (360, 0, 0)", six.Line("stageBtnPanel"));
        using var p = Menu(saved: ("CLEAR", 4));
        Assert.Equal(("  stageBtns_4 (taps)", "  stageBtns_5 (no taps)"), (p.Line("stageBtns_4"), p.Line("stageBtns_5")));
        // With CLEAR 4, stageBtns_4 takes taps but stageBtns_5 doesn't, and the OK marks stop at
        // stageBtns_3.
        Assert.Equal((true, false), (p.Line("stageBtns_3/OK") != null, p.Line("stageBtns_4/OK") != null));
        Assert.Contains("at (1080, 0, 0)", p.Line("stageBtnPanel"));
        Assert.Equal((true, false), (p.Line("pageNoText").EndsWith("\"1 / 4\""), p.Line("leftBtn") != null));
        string right = "tap StageSelectManager.TapRightBtn";
        // Each slide is followed by 0.3 seconds because a tap during a slide is refused; three
        // slides take page 1 to page 4, where the right arrow is hidden.
        p.Do(right, "wait 0.3", right, "wait 0.3", right, "wait 0.3");
        Assert.Equal((true, false), (p.Line("pageNoText").EndsWith("\"4 / 4\""), p.Line("rightBtn") != null));
        p.Do("tap StageSelectManager.TapLeftBtn", "wait 0.3");
        Assert.Contains("at (-360, 0, 0)", p.Line("stageBtnPanel"));
        Assert.Equal((true, true), (p.Line("pageNoText").EndsWith("\"3 / 4\""), p.Line("rightBtn") != null));
        // Stage 5 opens with CLEAR 4, while TapSelectNo 6 is refused in the next test.
        Assert.Contains("scene Stage5", p.Do("tap StageSelectManager.TapSelectNo 5"));
    }

    [Fact]
    public void ALockedStageAHiddenArrowABlockOrCoveringPanelAndAWrongDropRefuseTheirInput()
    {
        using var p = Menu(saved: ("CLEAR", 4));
        Assert.True(p.Refuses("tap StageSelectManager.TapSelectNo 6"));
        // Page 1 hides the left arrow, so its tap is refused.
        Assert.True(p.Refuses("tap StageSelectManager.TapLeftBtn"));
        p.Do("tap StageSelectManager.TapRightBtn");
        // The second right tap comes while the first slide is still running and is refused; after
        // the wait the panel has moved exactly one page.
        Assert.True(p.Refuses("tap StageSelectManager.TapRightBtn"));
        p.Do("wait 0.3");
        Assert.Equal(("  StageSelectManager/stageBtnPanel at (360, 0, 0)", true), (p.Line("stageBtnPanel"), p.Line("pageNoText").EndsWith("\"2 / 4\"")));
        Assert.StartsWith("screen StageSelect", p.Screen);

        // The fail screen covers the stage: its taps stop, and the menu alone leads on.
        using (var four = Play.Played(4, "TapTrash R, TapBanana, OK, drag Item1 drop1, wait 1, TapTabaco, OK, wait 6"))
        {
            Assert.True(four.Refuses("tap Stage4Manager.TapChair"));
            // Stage 4 ended in a fail, so no pickup dialog is left and CLEAR stays at the 3 that
            // Played saved.
            Assert.Equal((null, 3), (four.Line("dialogPanel"), four.Pref("CLEAR")));
            Assert.Contains("scene StageSelect", four.Do("tap UIManager.TapMenuBtn", "tap UIManager.TapOtherStageBtn"));
        }
        // Stage24a holds no drop2: the board goes back to its slot.
        using var board = new Play("en_US.UTF-8", ("FirstOpen", 1), ("CLEAR", 23));
        board.Stage("0");
        // Do accepts the drop itself, so the check is on its outcome: the board returns to space1
        // and the scene stays Stage24a.
        board.Do("wait 45", "tap Stage24aManager.TapBoard", "tap UIManager.TapOKbtn", "drag Item1 drop2");
        Assert.Equal(("  Item1 [space1] at (-272, 50, 0)", true), (board.Line("Item1"), board.Screen.StartsWith("screen Stage24a")));
    }

    [Fact]
    public void ThePanelsOpenTheLibrariesTheAppsTheSoundAndThePolicy()
    {
        using (var ja = Menu("ja_JP.UTF-8"))
        {
            ja.Do("tap StageSelectManager.TapSetBtn", "tap StageSelectManager.TapInfoBtn");
            Assert.StartsWith("  StageSelectManager/policyPanel/policyText text \"本ゲーム", ja.Line("policyText"));
            // Under ja_JP the policy line carries no size, while the English one below ends with
            // size 65.
            Assert.DoesNotContain(" size ", ja.Line("policyText"));
        }
        using var p = Menu(saved: new[] { ("PIC_NEW", 1), ("ITEM_NEW", 1) });
        // With PIC_NEW saved as 1 the picNew marker shows; visiting each library and returning
        // sets its key to 0 and hides its marker.
        Assert.NotNull(p.Line("picNew"));
        Assert.Contains("scene PictureLibrary", p.Do("tap StageSelectManager.TapAlbumBtn", "wait 0.3"));
        p.Do("tap PictureLibraryManager.TapReturnBtn");
        Assert.Equal((0, null), (p.Pref("PIC_NEW"), p.Line("picNew")));
        Assert.Contains("scene ItemLibrary", p.Do("tap StageSelectManager.TapItemBtn", "wait 0.3"));
        p.Do("tap ItemLibraryManager.TapReturnBtn");
        Assert.Equal((0, null), (p.Pref("ITEM_NEW"), p.Line("itemNew")));

        p.Do("tap StageSelectManager.TapAppsBtn");
        Assert.Contains("Check out our other games!", p.Line("appsSuggestText"));
        // The HP and Follow buttons each print a URL followed by an analytics action, while the
        // review button prints only its URL.
        string apps = p.Do("tap StageSelectManager.TapHpBtn", "tap StageSelectManager.TapFollowBtn", "tap StageSelectManager.TapReviewBtn");
        Assert.Contains("url https://studio.example/\nanalytics userAction Playing=HP\nurl https://social.example/", apps);
        Assert.Contains("analytics userAction Playing=Twitter\nurl https://play.example/", apps);
        p.Do("tap StageSelectManager.TapAppsCancel", "tap StageSelectManager.TapSetBtn", "tap StageSelectManager.TapSoundBtn");
        Assert.Equal((null, "  StageSelectManager/setPanel/soundBtn sprite soundOff"), (p.Line("appsPanel"), p.Line("soundBtn")));
        // Turning sound off swaps the button sprite and stops BGM at volume 1.
        Assert.Contains("music BGM volume 1 stopped", p.Screen);
        // Closing and reopening the settings prints nothing, so the mute holds until the sound
        // button is tapped again, which restarts BGM.
        Assert.Equal("", p.Do("tap StageSelectManager.TapSetCancel", "tap StageSelectManager.TapSetBtn"));
        Assert.Contains("music BGM", p.Do("tap StageSelectManager.TapSoundBtn"));
        Assert.Contains("sprite soundOn", p.Line("soundBtn"));
        p.Do("tap StageSelectManager.TapInfoBtn");
        Assert.StartsWith("  StageSelectManager/policyPanel/policyText text \"This game", p.Line("policyText"));
        Assert.EndsWith(" size 65", p.Line("policyText"));
        p.Do("tap StageSelectManager.TapPolicyOkBtn");
        // The policy's OK also closes the settings panel beneath it.
        Assert.Equal((null, null), (p.Line("policyPanel"), p.Line("setPanel")));
    }

    [Fact]
    public void TheAlbumShowsPhotosByPictureKeysAndHintKeysOnLockedOnes()
    {
        using var p = Menu(saved: new[] { ("PICTURE0", 1), ("PICTURE1", 1), ("PICTURE2", 1) });
        p.Do("tap StageSelectManager.TapAlbumBtn", "wait 0.3");
        // PICTURE0 to PICTURE2 unlock thumbnails 0 to 2, and thumbnail 3 shows noGet and takes no
        // taps; a locked thumbnail such as 4 carries a HintKey and an unlocked one such as 1
        // doesn't.
        Assert.Equal(("  thumbnails_2 (taps)", "  thumbnails_3 sprite noGet (no taps)"), (p.Line("thumbnails_2"), p.Line("thumbnails_3")));
        Assert.Equal((null, "  thumbnails_4/HintKey"), (p.Line("thumbnails_1/HintKey"), p.Line("thumbnails_4/HintKey")));
        p.Do("tap PictureLibraryManager.TapThumbnail 1");
        Assert.EndsWith("text \"Stage 4: caught with the cigarettes by the gorilla.\"", p.Line("pictureStatusText"));
        Assert.EndsWith("sprite pictures_1", p.Line("pictureImage"));
        p.Do("tap PictureLibraryManager.TapOkBtn", "tap PictureLibraryManager.TapHintKey 2");
        // OK closes the photo dialog, and the hint key opens the hint panel rather than a dialog.
        Assert.Null(p.Line("dialogPanel"));
        Assert.Contains("text \"ST6 put out a fire that is not there.\"", p.Line("hintLogText"));
        // Going offline makes viewing the hint fail with an error panel; its OK and the hint
        // panel's cancel then close both panels.
        p.Do("offline", "tap PictureLibraryManager.TapViewHintBtn");
        Assert.Contains("No internet connection.", p.Line("errorText"));
        p.Do("tap PictureLibraryManager.TapErrorPanelOK", "tap PictureLibraryManager.TapCancelBtn");
        Assert.Equal((null, null), (p.Line("errorPanel"), p.Line("hintPanel")));
        Assert.Contains("scene StageSelect", p.Do("tap PictureLibraryManager.TapReturnBtn"));
    }

    [Fact]
    public void TheItemLibraryShowsItemsByItemKeysWithTheirDialog()
    {
        using var p = Menu(saved: new[] { ("ITEM0", 1), ("ITEM1", 1), ("ITEM2", 1) });
        p.Do("tap StageSelectManager.TapItemBtn", "wait 0.3");
        Assert.Equal(("  thumbnails_2 (taps)", "  thumbnails_3 sprite noGet (no taps)"), (p.Line("thumbnails_2"), p.Line("thumbnails_3")));
        p.Do("tap ItemLibraryManager.TapThumbnail 2");
        Assert.EndsWith("text \"Cigarettes\"", p.Line("itemNameText"));
        Assert.EndsWith("text \"Found in stage 4. Picking them up brings the gorilla running.\"", p.Line("itemStatusText"));
        // Thumbnail 2 shows sprite dialogItem_4, so the dialog sprite's number isn't the thumbnail
        // index.
        Assert.EndsWith("sprite dialogItem_4", p.Line("itemImage"));
        p.Do("tap ItemLibraryManager.TapOkBtn");
        Assert.Null(p.Line("dialogPanel"));
        Assert.Contains("scene StageSelect", p.Do("tap ItemLibraryManager.TapReturnBtn"));
    }
}
