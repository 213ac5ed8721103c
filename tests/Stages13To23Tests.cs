/// <summary>Stages 13 to 23 played through the player from StageSelect: each clear, and the fails
/// that rest on a stage's own rule.</summary>
public class Stages13To23Tests
{
    /// <summary>Enters stage n (CLEAR n-1) and plays the steps: "TapX arg" taps the stage's manager,
    /// "OK" the dialog's OK, "UIManager.X" the screen's buttons; drag and wait as they are.</summary>
    static Play Played(int n, string steps)
    {
        var p = new Play(saved: new[] { ("FirstOpen", 1), ("CLEAR", n - 1) });
        p.Stage(n.ToString());
        p.Do(steps.Split(", ").Select(s => s == "OK" ? "tap UIManager.TapOKbtn"
            : s.StartsWith("UIManager.") ? "tap " + s
            : s.StartsWith("Tap") ? $"tap Stage{n}Manager.{s}" : s).ToArray());
        return p;
    }

    /// <summary>Checks the result screen, CLEAR and the keys, then ends the game.</summary>
    static void Ends(Play p, string panel, string image, int clear, params string[] keys)
    {
        using var _ = p;
        Assert.NotNull(p.Line(panel));
        Assert.Contains("sprite " + image, p.Line(panel == "clearPanel" ? "clearImage" : "outImage"));
        Assert.Equal(clear, p.Pref("CLEAR"));
        foreach (string key in keys) Assert.Equal(1, p.Pref(key));
    }

    static void Cleared(Play p, int n, int image, params string[] keys) => Ends(p, "clearPanel", "clearImg_" + image, n, keys);

    [Fact]
    public void Stage13TheHairSendsTheBossAwayOnceTheViewPansRight()
    {
        using var p = Played(13, "TapHair, OK, drag Item1 drop2");
        Assert.Contains("[space1]", p.Line("Item1"));
        p.Do("drag Item1 drop1", "tap UIManager.TapRightBtn", "wait 0.5", "tap Stage13Manager.TapDoor", "wait 2");
        Cleared(p, 13, 5, "PICTURE14", "ITEM8");
    }

    [Fact]
    public void Stage14TheBananaBehindTheHurdleTripsTheBoss() =>
        Cleared(Played(14, "TapHurdles, OK, TapBento, OK, drag Item2 drop2, wait 2, TapBanana, OK, drag Item1 drop1, drag Item3 drop1, TapStand, wait 7"),
            14, 2, "PICTURE15", "ITEM9", "ITEM10");

    [Fact]
    public void Stage15ThePaperFromTheLeftLocker() =>
        Cleared(Played(15, "TapLocker_L, TapPaper, OK, drag Item1 drop1, wait 4"), 15, 6, "PICTURE16");

    [Fact]
    public void Stage16TheRopeThroughTheOpenWindowAndTheTankOnTheToilet() =>
        Cleared(Played(16, "TapTank2, OK, drag Item1 drop1, OK, drag Item2 drop2, TapRope1, OK, TapWindow, drag Item3 drop3, TapWindow, wait 5"),
            16, 7, "PICTURE17");

    [Fact]
    public void Stage17TwoChemicalsIntoTheFlaskOnTheDesk() =>
        Cleared(Played(17, "TapFlask, OK, drag Item3 drop3, TapChamical1, OK, drag Item1 drop2, wait 1.2, TapChamical2, OK, drag Item2 drop2, wait 8"),
            17, 8, "PICTURE19", "ITEM11");

    [Fact]
    public void Stage17AChemicalIntoTheBeakerFails() =>
        Ends(Played(17, "TapChamical1, OK, drag Item1 drop1, wait 3"), "outPanel", "outImg_7", 16, "PICTURE18");

    [Fact]
    public void Stage18TheCatsOnTheBoardThenTheBellThenTheDoor() =>
        Cleared(Played(18, "TapCats, OK, drag Item1 drop1, TapBell, wait 2, TapDoor, wait 2"), 18, 1, "PICTURE20", "ITEM12");

    [Fact]
    public void Stage19TakesItsItemsOnlyInOrder()
    {
        using var p = Played(19, "TapFoot, OK, drag Item2 drop1, TapHead, OK, TapTools, TapOta, OK, drag Item3 drop1, drag Item1 drop1");
        foreach (string item in new[] { "Item1", "Item2", "Item3" }) Assert.NotNull(p.Line(item));
        p.Do("drag Item2 drop1", "drag Item3 drop1", "wait 8");
        Cleared(p, 19, 1, "PICTURE23", "ITEM13");
    }

    [Fact]
    public void Stage20TheColoursAndTheChalkThenThePoint() =>
        Cleared(Played(20, "TapColors, OK, TapChalk, OK, drag Item1 drop1, drag Item2 drop1, TapPoint, wait 5"), 20, 9, "PICTURE25", "ITEM14", "ITEM15");

    [Fact]
    public void Stage21ThePulledTurnipOnTheSeesaw() =>
        Cleared(Played(21, "TapMans1, wait 6, TapKabu, OK, drag Item1 drop1, wait 5"), 21, 10, "PICTURE26", "ITEM16");

    [Fact]
    public void Stage22TheThreeBeltsMergeIntoOneForTheWindow()
    {
        using var p = Played(22, "TapPants yanA, OK, TapPants yanB, OK, TapPants ota, OK, OK");
        Assert.Contains("[space1]", p.Line("Item5"));
        Assert.Null(p.Line("Item2"));
        p.Do("tap Stage22Manager.TapWindow", "drag Item5 drop1", "tap Stage22Manager.TapWindow", "wait 2");
        Cleared(p, 22, 11, "PICTURE28", "ITEM17");
    }

    [Fact]
    public void Stage23TheCoinToTheOtaAfterTwoLooksBackThenOneMore() =>
        Cleared(Played(23, "UIManager.TapRightBtn, wait 0.5, UIManager.TapLeftBtn, wait 0.5, UIManager.TapRightBtn, wait 0.5, UIManager.TapLeftBtn, wait 0.5, "
            + "drag Item1 drop4, wait 5, UIManager.TapRightBtn, wait 0.5, UIManager.TapLeftBtn, wait 8"), 23, 1, "PICTURE29", "ITEM19");

    [Theory]
    [InlineData("drag Item1 drop2, wait 5", "outImg_1")]
    [InlineData("drag Item1 drop3, wait 1.2, OK, wait 2", "outImg_8", "ITEM18")]
    [InlineData("UIManager.TapRightBtn, wait 0.5, UIManager.TapLeftBtn, wait 0.5, UIManager.TapRightBtn, wait 0.5, UIManager.TapLeftBtn, wait 0.5, "
        + "drag Item1 drop1, wait 1.2, TapBear, wait 5", "outImg_11")]
    public void Stage23TheCoinToAStoreFails(string steps, string image, params string[] keys) =>
        Ends(Played(23, steps), "outPanel", image, 22, keys);
}
