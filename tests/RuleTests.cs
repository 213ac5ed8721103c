/*
 * Calls ItemlistManager and AudioManager directly inside a started game, then checks the tags and
 * x positions of the bar items and the music and sound lines that the player prints.
 */
using UnityEngine;

/// <summary>The rules the stages rest on: the item bar and the music.</summary>
public class RuleTests
{
    [Fact]
    public void AnItemTakesTheLeftmostFreeSlotAndKeepsItsPlaceWhenTheBarIsFull()
    {
        using var p = new Play(saved: ("FirstOpen", 1));
        p.Stage("1");
        var bar = Play.Find<ItemlistManager>("UIManager");
        bar.DisplayItem(2);
        bar.DisplayItem(1);
        GameObject item1 = GameObject.Find("Item1"), item2 = GameObject.Find("Item2");
        // Slots run from space1 at x -272 in steps of 136, so Item1, shown after Item2, lands in
        // space2 at -136.
        Assert.Equal(("space2", -136f), (item1.tag, item1.transform.localPosition.x));

        // Freeing Item2's slot lets Item3 take space1, the leftmost free slot.
        bar.SpaceUpdate(item2.tag);
        bar.DisplayItem(3);
        Assert.Equal(("space1", -272f), (GameObject.Find("Item3").tag, GameObject.Find("Item3").transform.localPosition.x));

        bar.DisplayItem(4);
        bar.DisplayItem(5);
        bar.DisplayItem(2);
        Assert.Equal("space5", item2.tag);
        // Item2, whose slot was freed, goes to space5, the free one; Item1 keeps space2 once the
        // bar is full.
        bar.DisplayItem(1);
        Assert.Equal(("space2", -136f), (item1.tag, item1.transform.localPosition.x));
    }

    [Fact]
    public void MusicChangesByNameAndSoundsAreMutedWhilePaused()
    {
        using var p = new Play();
        var audio = AudioManager.instance;
        int mark = p.Output.Length;
        audio.ChangeBGM("st24");
        audio.ChangeBGM("unknown");
        // An unknown name leaves st24 as the loading BGM.
        Assert.Equal("st24", AudioManager.loadingBGM);
        Assert.Contains("music BGM_st24", p.Output[mark..]);

        audio.SoundPause(1);
        mark = p.Output.Length;
        Assert.Equal(0, AudioManager.audioSource.volume);
        audio.SoundSE("SYSTEM", 1);
        // SoundPause(1) sets the volume to 0, and sound effects print nothing until SoundPause(0)
        // restores the volume to 1.
        Assert.DoesNotContain("sound", p.Output[mark..]);

        audio.SoundPause(0);
        mark = p.Output.Length;
        audio.SoundSE("STAGE", 37);
        Assert.Equal(1, AudioManager.audioSource.volume);
        Assert.Contains("sound stageSE_37", p.Output[mark..]);
    }
}
