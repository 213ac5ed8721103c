/// <summary>Stages 13 to 23 played through the player from StageSelect: each clear, and the fails
/// that rest on a stage's own rule.</summary>
public class Stages13To23Tests
{
    [Fact]
    public void Stage13TheHairSendsTheBossAwayOnceTheViewPansRight()
    {
        using var p = Play.Played(13, "TapHair, OK, drag Item1 drop2");
        // The hair dropped on drop2 stays in space1; drop1 takes it, and the door is tapped only
        // after the view pans right.
        Assert.Contains("[space1]", p.Line("Item1"));
        p.Do("drag Item1 drop1", "tap UIManager.TapRightBtn", "wait 0.5", "tap Stage13Manager.TapDoor", "wait 2");
        // Cleared checks clear image 5, CLEAR raised to 13, result sound 2 and the two keys, then
        // disposes the Play.
        p.Cleared(5, 13, 2, "PICTURE14", "ITEM8");
    }

    [Fact]
    public void Stage14TheBananaBehindTheHurdleTripsTheBoss() =>
        Play.Played(14, "TapHurdles, OK, TapBento, OK, drag Item2 drop2, wait 2, TapBanana, OK, drag Item1 drop1, drag Item3 drop1, TapStand, wait 7")
            .Cleared(2, 14, 1, "PICTURE15", "ITEM9", "ITEM10");

    [Fact]
    public void Stage15ThePaperFromTheLeftLocker() =>
        Play.Played(15, "TapLocker_L, TapPaper, OK, TapLocker_L, drag Item1 drop1, wait 4").Cleared(6, 15, 2, "PICTURE16");

    /// <summary>
    /// The window is tapped on either side of the rope's drop on drop3.
    /// </summary>
    [Fact]
    public void Stage16TheRopeThroughTheOpenWindowAndTheTankOnTheToilet() =>
        Play.Played(16, "TapTank2, OK, drag Item1 drop1, OK, drag Item2 drop2, TapRope1, OK, TapWindow, drag Item3 drop3, TapWindow, wait 5")
            .Cleared(7, 16, 3, "PICTURE17");

    /// <summary>
    /// The flask goes to drop3 before either chemical, and the 1.2-second wait separates the two
    /// drops on drop2.
    /// </summary>
    [Fact]
    public void Stage17TwoChemicalsIntoTheFlaskOnTheDesk() =>
        Play.Played(17, "TapFlask, OK, drag Item3 drop3, TapChamical1, OK, drag Item1 drop2, wait 1.2, TapChamical2, OK, drag Item2 drop2, wait 8")
            .Cleared(8, 17, 5, "PICTURE19", "ITEM11");

    /// <summary>
    /// A fail leaves CLEAR at the 16 that Played saved, yet it still sets PICTURE18.
    /// </summary>
    [Fact]
    public void Stage17AChemicalIntoTheBeakerFails() =>
        Play.Played(17, "TapChamical1, OK, drag Item1 drop1, wait 3").Failed(7, 16, "PICTURE18");

    [Fact]
    public void Stage18TheCatsOnTheBoardThenTheBellThenTheDoor() =>
        Play.Played(18, "TapCats, OK, drag Item1 drop1, TapBell, wait 2, TapDoor, wait 2").Cleared(1, 18, 0, "PICTURE20", "ITEM12");

    [Fact]
    public void Stage19TakesItsItemsOnlyInOrder()
    {
        using var p = Play.Played(19, "TapFoot, OK, drag Item2 drop1, TapHead, OK, TapTools, TapOta, OK, drag Item3 drop1, drag Item1 drop1");
        // Items dropped out of order all stay on the bar.
        foreach (string item in new[] { "Item1", "Item2", "Item3" }) Assert.NotNull(p.Line(item));
        // Item2 and then Item3 onto drop1 clear the stage; Item1 is not needed.
        p.Do("drag Item2 drop1", "drag Item3 drop1", "wait 8");
        p.Cleared(1, 19, 0, "PICTURE23", "ITEM13");
    }

    [Fact]
    public void Stage20TheColoursAndTheChalkThenThePoint() =>
        Play.Played(20, "TapColors, OK, TapChalk, OK, drag Item1 drop1, drag Item2 drop1, TapPoint, wait 5").Cleared(9, 20, 5, "PICTURE25", "ITEM14", "ITEM15");

    [Fact]
    public void Stage21ThePulledTurnipOnTheSeesaw() =>
        Play.Played(21, "TapMans1, wait 6, TapKabu, OK, drag Item1 drop1, wait 5").Cleared(10, 21, 2, "PICTURE26", "ITEM16");

    [Fact]
    public void Stage22TheThreeBeltsMergeIntoOneForTheWindow()
    {
        using var p = Play.Played(22, "TapPants yanA, OK, TapPants yanB, OK, TapPants ota, OK, OK");
        // After the three pants and their dialogs, the last OK leaves one merged Item5 in space1,
        // and Item2 is gone.
        Assert.Contains("[space1]", p.Line("Item5"));
        Assert.Null(p.Line("Item2"));
        // The window is tapped before and after the belt goes to drop1.
        p.Do("tap Stage22Manager.TapWindow", "drag Item5 drop1", "tap Stage22Manager.TapWindow", "wait 2");
        p.Cleared(11, 22, 0, "PICTURE28", "ITEM17");
    }

    /// <summary>
    /// Two right-and-left looks come before the coin goes to drop4, and one more comes after it.
    /// </summary>
    [Fact]
    public void Stage23TheCoinToTheOtaAfterTwoLooksBackThenOneMore() =>
        Play.Played(23, "UIManager.TapRightBtn, wait 0.5, UIManager.TapLeftBtn, wait 0.5, UIManager.TapRightBtn, wait 0.5, UIManager.TapLeftBtn, wait 0.5, "
            + "drag Item1 drop4, wait 5, UIManager.TapRightBtn, wait 0.5, UIManager.TapLeftBtn, wait 8").Cleared(1, 23, 0, "PICTURE29", "ITEM19");

    /// <summary>
    /// Each row gives the steps, the fail image and any keys set, such as ITEM18 from the drop on
    /// drop3; CLEAR stays at 22 in every row.
    /// </summary>
    [Theory]
    [InlineData("drag Item1 drop2, wait 5", 1)]
    [InlineData("drag Item1 drop3, wait 1.2, OK, wait 2", 8, "ITEM18")]
    [InlineData("UIManager.TapRightBtn, wait 0.5, UIManager.TapLeftBtn, wait 0.5, UIManager.TapRightBtn, wait 0.5, UIManager.TapLeftBtn, wait 0.5, "
        + "drag Item1 drop1, wait 1.2, TapBear, wait 5", 11)]
    public void Stage23TheCoinToAStoreFails(string steps, int image, params string[] keys) =>
        Play.Played(23, steps).Failed(image, 22, keys);
}
