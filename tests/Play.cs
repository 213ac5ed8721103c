using System.Text.RegularExpressions;
using Player;
using StandIn;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A game started through the player, with its own fresh PlayerPrefs file.</summary>
public sealed class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    readonly Session session;

    public Play(string lang = "en_US.UTF-8", params (string key, int value)[] saved)
    {
        Environment.SetEnvironmentVariable("LANG", lang);
        File.WriteAllLines(prefs, saved.Select(p => p.key + "=" + p.value));
        session = new Session(Session.FindRoot(), output, prefs);
        session.Start();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string c in commands) session.Command(c);
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
        string printed = output.ToString().Substring(from);
        Assert.DoesNotMatch(Refusal, printed);
        return printed;
    }

    /// <summary>What the player prints when the screen takes no such tap or drag.</summary>
    const string Refusal = "(?m)^(nothing on screen|no button calls)";

    /// <summary>Whether the screen refuses the command, so that nothing runs.</summary>
    public bool Refuses(string command)
    {
        int from = output.GetStringBuilder().Length;
        session.Command(command);
        return Regex.IsMatch(output.ToString().Substring(from), Refusal);
    }

    public string Screen => session.Screen();

    /// <summary>All that was printed since the start.</summary>
    public string Output => output.ToString();

    /// <summary>From Title (FirstOpen saved) through StageSelect into stage n, loaded.</summary>
    public string Stage(string n) =>
        Do("wait 2", "tap TitleManager.TapStartBtn", "wait 1", "tap StageSelectManager.TapSelectNo " + n, "wait 1.1");

    public int Pref(string key) => PlayerPrefs.GetInt(key);

    /// <summary>The line of an active object in the screen, or null.</summary>
    public string Line(string name) =>
        Screen.Split('\n').FirstOrDefault(l => Regex.IsMatch(l, @"^  (\S+/)?" + Regex.Escape(name) + @"(\s|$)"));

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>Enters stage n (CLEAR saved, n-1 unless given) and plays the steps: "TapX arg" taps
    /// the stage's manager, "OK" the dialog's OK, "UIManager.X" the screen's buttons; drag and wait
    /// as they are.</summary>
    public static Play Played(int n, string steps = "", int? clear = null)
    {
        var p = new Play(saved: new[] { ("FirstOpen", 1), ("CLEAR", clear ?? n - 1) });
        p.Stage(n.ToString());
        p.Do(steps.Split(", ").Select(s => s == "OK" ? "tap UIManager.TapOKbtn"
            : s.StartsWith("UIManager.") ? "tap " + s
            : s.StartsWith("Tap") ? $"tap Stage{n}Manager.{s}" : s).ToArray());
        return p;
    }

    /// <summary>The clear screen with clearImg_image, CLEAR now clear, the result sound printed and
    /// each key set; then ends the game.</summary>
    public void Cleared(int image, int clear, int resultSE, params string[] keys)
    {
        Ends("clear", image, clear, keys);
        Assert.Contains("sound resultSE_" + resultSE, Output);
    }

    public void Failed(int image, int clear, params string[] keys) => Ends("out", image, clear, keys);

    void Ends(string result, int image, int clear, string[] keys)
    {
        using var _ = this;
        Assert.NotNull(Line(result + "Panel"));
        Assert.Contains($"sprite {result}Img_{image}", Line(result + "Image"));
        Assert.Equal(clear, Pref("CLEAR"));
        foreach (string key in keys) Assert.Equal(1, Pref(key));
    }

    public void Dispose() => File.Delete(prefs);
}
