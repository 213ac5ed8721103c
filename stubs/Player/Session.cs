// The console player: starts the game at "Title" on the stand-in engine and does the engine's
// part for a user's commands (tap, drag, wait, show, online, offline, quit). See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public class Session
    {
        readonly SceneBuilder builder;
        readonly TextWriter output;

        public Session(string root, TextWriter output, string prefsFile)
        {
            builder = new SceneBuilder(root);
            this.output = output;
            Engine.PrefsFile = prefsFile;
        }

        /// <summary>The folder holding Assets/ and src/, looked for upwards from here.</summary>
        public static string FindRoot()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    if (Directory.Exists(Path.Combine(dir.FullName, "Assets")) && Directory.Exists(Path.Combine(dir.FullName, "src")))
                        return dir.FullName;
            throw new DirectoryNotFoundException("no Assets/ and src/ above " + Directory.GetCurrentDirectory());
        }

        /// <summary>Starts the game as a phone does: a fresh process that loads "Title".</summary>
        public void Start()
        {
            Engine.Out = output;
            Engine.Reset();
            AudioManager.pause = false;
            AudioManager.loadingBGM = "normal";
            AdManager.interstitialCount = 0;
            Engine.SceneBuilder = builder.Build;
            Engine.LoadNow("Title");
            Engine.Step();
        }

        /// <summary>Runs one command line; false once the user quits.</summary>
        public bool Command(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return true;
            switch (words[0])
            {
                case "quit": return false;
                case "wait" when words.Length == 2:
                    Engine.Run(double.Parse(words[1], CultureInfo.InvariantCulture));
                    return true;
                case "tap" when words.Length >= 2: Tap(words[1], words.Length > 2 ? words[2] : null); break;
                case "drag" when words.Length == 3: Drag(words[1], words[2]); return true;
                case "show": output.Write(Screen()); break;
                case "online": Engine.Online = true; break;
                case "offline": Engine.Online = false; break;
                default: output.WriteLine("unknown command: " + line.Trim()); return true;
            }
            Engine.Step();
            return true;
        }

        void Tap(string target, string argument)
        {
            string[] parts = target.Split('.');
            var script = parts.Length == 2 ? Engine.Objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).OfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == parts[0]) : null;
            if (script == null) { output.WriteLine("nothing on screen is " + parts[0]); return; }
            MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.Name.StartsWith("Tap") && m.GetParameters().Length == (argument == null ? 0 : 1));
            if (method == null) { output.WriteLine("no button calls " + target + (argument == null ? "" : " with an argument")); return; }
            // A button takes taps while it and the panels above it are shown, its EventTrigger or
            // Button is enabled, no block panel is shown, and the panel on top, if any, lets it through.
            GameObject cover = Cover();
            if (Blocked() || !builder.Buttons(script, parts[1], argument).Any(b => b && b.activeInHierarchy
                && ((Behaviour)b.GetComponent<EventTrigger>() ?? b.GetComponent<Button>())?.enabled != false && (cover == null || builder.Takes(cover, b))))
            { output.WriteLine("nothing on screen takes tap " + target + (argument == null ? "" : " " + argument)); return; }
            object[] args = argument == null ? new object[0]
                : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            Engine.Send(script, parts[1], args);
        }

        /// <summary>Drags the bar's item onto the collider tagged as given ("-": none) and lets go.</summary>
        void Drag(string itemName, string tag)
        {
            GameObject item = GameObject.Find(itemName);
            if (item == null || !item.name.StartsWith("Item")) { output.WriteLine("no " + itemName + " in the item bar"); Engine.Step(); return; }
            if (Cover() != null) { output.WriteLine("nothing on screen takes drag " + itemName); Engine.Step(); return; }
            var scripts = item.components.OfType<MonoBehaviour>().ToList();
            var e = new PointerEventData();
            foreach (var s in scripts.OfType<IBeginDragHandler>()) Engine.Send((MonoBehaviour)s, "OnBeginDrag", e);
            Input.mousePosition = new Vector3(360, 640, 0);
            foreach (var s in scripts.OfType<IDragHandler>()) Engine.Send((MonoBehaviour)s, "OnDrag", e);
            Collider2D collider = tag == "-" ? null : Collider(tag);
            if (collider != null) foreach (var s in scripts) Engine.Send(s, "OnTriggerEnter2D", collider);
            foreach (var s in scripts.OfType<IEndDragHandler>()) Engine.Send((MonoBehaviour)s, "OnEndDrag", e);
            Engine.Step();
            if (collider != null && item) foreach (var s in scripts) Engine.Send(s, "OnTriggerExit2D", collider);
            // A drop area made for the drag alone leaves the screen with it.
            if (collider != null && collider.gameObject.name == "drop area") collider.gameObject.SetActive(false);
        }

        /// <summary>Whether a block panel is shown: Prefabs/BlockPanel in a play stage, StageSelect's
        /// blockPanel during a slide.</summary>
        static bool Blocked() => Engine.Objects.Any(o => o.activeInHierarchy && o.name.Equals("BlockPanel", StringComparison.OrdinalIgnoreCase));

        /// <summary>The shown panel that covers the screen on top: the one shown last, or a panel
        /// shown inside it.</summary>
        GameObject Cover()
        {
            var shown = Engine.Objects.Where(o => o.activeInHierarchy && builder.Covers(o)).OrderBy(o => o.shownAt).ToList();
            GameObject top = shown.LastOrDefault();
            for (GameObject inner; (inner = shown.LastOrDefault(o => o != top && SceneBuilder.Inside(o, top))) != null; ) top = inner;
            return top;
        }

        /// <summary>The collider of the tag: a shown object's, else a drop area made for the drag, or
        /// none when the scene holds no drop area of that tag.</summary>
        Collider2D Collider(string tag)
        {
            GameObject target = Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
            if (target == null && !builder.Holds(tag)) return null;
            if (target == null) { target = new GameObject("drop area") { tag = tag }; }
            return target.GetComponent<Collider2D>() ?? target.AddComponent<Collider2D>();
        }

        /// <summary>The scene's name, its active objects with text, sprite and taps, the music, and
        /// the PlayerPrefs.</summary>
        public string Screen()
        {
            var s = new StringBuilder("screen " + Engine.ActiveScene.name + "\n");
            foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy && !o.persistent))
            {
                var line = new StringBuilder("  " + PathOf(o));
                if (o.tag != "Untagged") line.Append(" [" + o.tag + "]");
                if (o.transform.localPosition.x != 0 || o.transform.localPosition.y != 0) line.Append(" at " + o.transform.localPosition);
                if (o.GetComponent<Text>() is Text t) line.Append(" text \"" + t.text?.Replace("\n", "\\n") + "\"" + (t.fontSize != 14 ? " size " + t.fontSize : ""));
                if (o.GetComponent<Image>() is Image i)
                {
                    if (i.sprite != null) line.Append(" sprite " + i.sprite.name);
                    if (i.color.a < 1) line.Append(" alpha " + i.color.a.ToString("0.##", CultureInfo.InvariantCulture));
                }
                Behaviour button = (Behaviour)o.GetComponent<EventTrigger>() ?? o.GetComponent<Button>();
                if (button != null) line.Append(button.enabled ? " (taps)" : " (no taps)");
                s.Append(line).Append('\n');
            }
            AudioSource music = AudioManager.audioSource;
            if (music) s.Append($"  music {music.clip?.name} volume {music.volume.ToString("0.##", CultureInfo.InvariantCulture)}{(music.isPlaying ? "" : " stopped")}\n");
            s.Append("  prefs " + string.Join(" ", PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value)) + "\n");
            return s.ToString();
        }

        static string PathOf(GameObject o) => o.transform.parent == null ? o.name : PathOf(o.transform.parent.gameObject) + "/" + o.name;
    }
}
