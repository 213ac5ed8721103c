// The player's part of the engine: builds each scene the scripts load by name, by a few rules,
// in place of Unity's scene files (which are not written). See README.md, "The player".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TapjoyUnity.Internal;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public class SceneBuilder
    {
        readonly string root;
        readonly List<GameObject> built = new List<GameObject>();
        readonly Queue<MonoBehaviour> toFill = new Queue<MonoBehaviour>();
        /// <summary>The scripts filled, with their values files, for the panels that hold their fields.</summary>
        readonly List<(MonoBehaviour script, Dictionary<string, string> values)> filled = new List<(MonoBehaviour, Dictionary<string, string>)>();
        /// <summary>Each script's source, read once, for the rules that look at what it calls.</summary>
        readonly Dictionary<Type, string> sources = new Dictionary<Type, string>();
        /// <summary>Each script's values file, read once, for its scenes and its taps.</summary>
        readonly Dictionary<string, Dictionary<string, string>> valueFiles = new Dictionary<string, Dictionary<string, string>>();
        bool finaleBoard;

        public SceneBuilder(string root)
        {
            this.root = root;
        }

        public static bool IsPlayStage(string scene) =>
            Regex.IsMatch(scene, @"^Stage([1-9]|1[0-9]|2[0-3]|24[abc])$");

        public void Build(string scene)
        {
            built.Clear();
            filled.Clear();
            finaleBoard = scene.StartsWith("Stage24") && IsPlayStage(scene);
            Type manager = GameType(scene + "Manager") ?? throw new ArgumentException("no scene " + scene);
            if (scene == "Title")
            {
                Script(typeof(ResourcesManager));
                Script(typeof(AudioManager)).gameObject.AddComponent<AudioSource>();
                Script(typeof(AdManager));
                Add(NewObject("Tapjoy"), typeof(TapjoyUnityInit));
            }
            if (IsPlayStage(scene))
            {
                Add(NewObject("StageManager"), manager);
                GameObject ui = NewObject("UIManager");
                Add(ui, typeof(UIManager));
                Add(ui, typeof(ItemlistManager));
                Script(typeof(StageNoManager));
                GameObject block = NewObject("BlockPanel", NewObject("Prefabs"));
                block.SetActive(false);
                NewObject("Background").AddComponent<Image>();
                NewObject("Main Camera").AddComponent<Camera>();
                for (int k = 1; k <= 5; k++)
                {
                    // Each bar item stands in its own slot until the bar places it (Stage24b's board stays there).
                    GameObject item = NewObject("Item" + k);
                    item.tag = "space" + k;
                    item.transform.localPosition = new Vector3(136 * k - 408, 50, 0);
                    item.AddComponent<Image>();
                    Type drag = GameType(DragScript(scene, k));
                    if (drag != null) Add(item, drag);
                }
            }
            else
            {
                Script(manager);
            }
            while (toFill.Count > 0) Fill(toFill.Dequeue());
            // "panel holds = a | b": the panel's fields' objects go into it, so they show only with it.
            foreach (var (script, values) in filled)
                foreach (var holds in values.Where(p => p.Key.EndsWith(" holds")))
                {
                    GameObject panel = ObjectOf(Field(script, holds.Key.Substring(0, holds.Key.Length - 6)));
                    foreach (string name in holds.Value.Split(" | "))
                        ObjectOf(Field(script, name))?.transform.SetParent(panel.transform);
                }
        }

        /// <summary>The objects that carry a Tap method of the script: those its values file names in
        /// "TapX = field | field", else the field named after it (TapNextBtn: nextBtn), else the
        /// script's own object. An array's element is the argument's, by "field arguments = a | b"
        /// or by index.</summary>
        public List<GameObject> Buttons(MonoBehaviour script, string method, string argument)
        {
            Dictionary<string, string> values = Values(script.GetType().Name);
            string own = char.ToLowerInvariant(method[3]) + method.Substring(4);
            if (!values.TryGetValue(method, out string names) && FieldInfo(script, own) == null) return new List<GameObject> { script.gameObject };
            var buttons = new List<GameObject>();
            foreach (string name in (names ?? own).Split(" | "))
            {
                object value = Field(script, name);
                if (value is Array array)
                {
                    int index = values.TryGetValue(name + " arguments", out string arguments)
                        ? Array.IndexOf(arguments.Split(" | "), argument) : int.Parse(argument ?? "-1");
                    value = index >= 0 && index < array.Length ? array.GetValue(index) : null;
                }
                buttons.Add(ObjectOf(value));
            }
            return buttons;
        }

        /// <summary>Whether a shown object covers the screen: a panel by its name, unless a values file
        /// names it in "panels that don't cover = a | b".</summary>
        public bool Covers(GameObject o) =>
            o.name.Contains("Panel") && !Named(o, "panels that don't cover");

        /// <summary>Whether a button takes taps over the covering panel: it is inside the panel, or the
        /// panel's "panel lets through = a | b" line names it.</summary>
        public bool Takes(GameObject panel, GameObject button) =>
            Inside(button, panel) || Named(button, panel.name + " lets through");

        /// <summary>Whether the object is the panel or stands inside it.</summary>
        public static bool Inside(GameObject o, GameObject panel)
        {
            for (Transform t = o.transform; t != null; t = t.parent)
                if (t.gameObject == panel) return true;
            return false;
        }

        /// <summary>Whether the scene holds a drop area of the tag: any tag, unless a values file
        /// lists its own in "drop areas = a | b".</summary>
        public bool Holds(string tag) =>
            filled.All(f => !f.values.TryGetValue("drop areas", out string tags) || tags.Split(" | ").Contains(tag));

        /// <summary>Whether a values file's line names the object among its script's fields.</summary>
        bool Named(GameObject o, string line) =>
            filled.Any(f => f.values.TryGetValue(line, out string names) && names.Split(" | ").Any(n => ObjectOf(Field(f.script, n)) == o));

        static FieldInfo FieldInfo(MonoBehaviour script, string name) =>
            script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);

        /// <summary>The script's field, or another script's in the scene ("StageNoManager.loadStageNo").</summary>
        object Field(MonoBehaviour script, string name)
        {
            int dot = name.IndexOf('.');
            if (dot > 0)
            {
                Type type = GameType(name.Substring(0, dot));
                script = (MonoBehaviour)built.Select(o => GetComponent(o, type)).First(c => c != null);
                name = name.Substring(dot + 1);
            }
            return FieldInfo(script, name)?.GetValue(script);
        }

        static GameObject ObjectOf(object value) => value as GameObject ?? (value as Component)?.gameObject;

        /// <summary>The bar's drag script of item k: STn_Itemk; the finale's boards use ST24's.</summary>
        static string DragScript(string scene, int k)
        {
            if (scene == "Stage24a" || scene == "Stage24b") return k == 1 ? "ST24_Item1" : null;
            if (scene == "Stage24c") return k == 1 ? "ST24_Item2" : null;
            return "ST" + scene.Substring(5) + "_Item" + k;
        }

        static Type GameType(string name) => name == null ? null : typeof(UIManager).Assembly.GetType(name);

        MonoBehaviour Script(Type type) => Add(NewObject(type.Name), type);

        GameObject NewObject(string name, GameObject parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform);
            built.Add(go);
            return go;
        }

        MonoBehaviour Add(GameObject go, Type type)
        {
            var c = (MonoBehaviour)AddComponent(go, type);
            toFill.Enqueue(c);
            return c;
        }

        static Component AddComponent(GameObject go, Type type) =>
            (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);

        static Component GetComponent(GameObject go, Type type) =>
            (Component)typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(go, null);

        /// <summary>Fills a script's inspector fields: from Assets/ScriptName.txt, else the scene
        /// object of the field's name, the scene's script of the field's type, or a new object.</summary>
        void Fill(MonoBehaviour mb)
        {
            Type type = mb.GetType();
            Dictionary<string, string> values = Values(type.Name);
            filled.Add((mb, values));
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.GetCustomAttribute<HideInInspector>() != null) continue;
                    if (mb is HintManager && finaleBoard && NoHintButton.Contains(f.Name)) continue;
                    object value = values.TryGetValue(f.Name, out string text) ? Parse(f, text, values) : FindOrMake(type, f, mb.gameObject, values);
                    if (value != null) f.SetValue(mb, value);
                }
            if (mb is UIManager ui) Add(ui.hintPanel, typeof(HintManager));
        }

        /// <summary>The finale boards' hint panel has no hint button or hint (HintManager leaves these
        /// alone in stage 24), so its answer button takes taps from the start.</summary>
        static readonly string[] NoHintButton = { "viewHintBtn", "viewHintBtn_Img", "hintIndex", "hintText" };

        /// <summary>A new object made for a field sits under the script's object, so a hidden
        /// panel hides what its script holds.</summary>
        object FindOrMake(Type owner, FieldInfo f, GameObject holder, Dictionary<string, string> values)
        {
            Type ft = f.FieldType;
            if (ft == typeof(Sprite)) return new Sprite(f.Name);
            if (ft == typeof(Font)) return new Font(f.Name);
            if (ft == typeof(AudioClip)) return new AudioClip(f.Name);
            GameObject named = built.FirstOrDefault(o => string.Equals(o.name, f.Name, StringComparison.OrdinalIgnoreCase));
            if (ft == typeof(GameObject))
            {
                if (named != null) return named;
                GameObject go = NewObject(f.Name, holder);
                // "shown = a | b": on screen at the start all the same (hidden and shown again, or tapped first).
                go.SetActive(!ShownLater(owner, f.Name) || (values.TryGetValue("shown", out string shown) && shown.Split(" | ").Contains(f.Name)));
                // A button the script reaches through GetComponent<Button>() carries one; one the
                // script enables later starts disabled (the hint panel's answer button).
                if (Uses(owner, f.Name, @"GetComponent<Button>\(\)"))
                    go.AddComponent<Button>().enabled = finaleBoard || !Uses(owner, f.Name, @"GetComponent<Button>\(\)\s*\.\s*enabled\s*=\s*true");
                return go;
            }
            if (!typeof(Component).IsAssignableFrom(ft)) return null;
            if (typeof(Transform).IsAssignableFrom(ft))
            {
                // A panel's RectTransform (fadeRect: fadePanel's), with the Image that alpha fades.
                GameObject panel = named ?? built.FirstOrDefault(o => f.Name.EndsWith("Rect") && o.name == f.Name.Substring(0, f.Name.Length - 4) + "Panel")
                    ?? NewObject(f.Name, holder);
                if (panel.GetComponent<Image>() == null) panel.AddComponent<Image>();
                return panel.transform;
            }
            if (named != null) return GetComponent(named, ft) ?? AddComponent(named, ft);
            if (ft.Assembly == typeof(UIManager).Assembly)
            {
                Component same = built.Select(o => GetComponent(o, ft)).FirstOrDefault(c => c != null);
                if (same != null) return same;
                return Add(NewObject(f.Name, holder), ft);
            }
            return AddComponent(NewObject(f.Name, holder), ft);
        }

        /// <summary>An object that the owner's script shows later starts hidden.</summary>
        bool ShownLater(Type owner, string field) => Uses(owner, field, @"SetActive\s*\(\s*true\s*\)");

        /// <summary>Whether the owner's script has "field.call" in its source.</summary>
        bool Uses(Type owner, string field, string call)
        {
            if (!sources.TryGetValue(owner, out string source))
            {
                string file = Directory.EnumerateFiles(Path.Combine(root, "src"), owner.Name + ".cs", SearchOption.AllDirectories).FirstOrDefault();
                sources[owner] = source = file == null ? "" : File.ReadAllText(file);
            }
            return Regex.IsMatch(source, @"\b" + Regex.Escape(field) + @"\s*\.\s*" + call);
        }

        object Parse(FieldInfo f, string text, Dictionary<string, string> values)
        {
            Type ft = f.FieldType;
            if (!ft.IsArray) return One(ft, text);
            Type et = ft.GetElementType();
            string[] parts = text.StartsWith("#")
                ? Enumerable.Range(0, int.Parse(text.Substring(1))).Select(i => f.Name + "_" + i).ToArray()
                : text.Split(" | ");
            Array array = Array.CreateInstance(et, parts.Length);
            for (int i = 0; i < parts.Length; i++)
                array.SetValue(et == typeof(Image) ? Button(f.Name, parts[i]) : One(et, parts[i]), i);
            foreach (var tagged in values.Where(p => p.Key.StartsWith(f.Name + "#")))
            {
                string tag = tagged.Key.Substring(f.Name.Length + 1);
                foreach (string index in tagged.Value.Split(" | "))
                {
                    var image = (Image)array.GetValue(int.Parse(index));
                    image.gameObject.tag = tag;
                    if (tag == "haveHintKey") NewObject("HintKey", image.gameObject).SetActive(false);
                }
            }
            return array;
        }

        /// <summary>A stage button or thumbnail: an Image with an EventTrigger; stage buttons hold
        /// their "OK" mark.</summary>
        Image Button(string field, string name)
        {
            GameObject go = NewObject(name);
            go.AddComponent<EventTrigger>();
            if (field == "stageBtns") NewObject("OK", go).SetActive(false);
            return go.AddComponent<Image>();
        }

        object One(Type t, string text)
        {
            if (t == typeof(string)) return text.Replace("\\n", "\n");
            if (t == typeof(Sprite)) return new Sprite(text);
            if (t == typeof(Font)) return new Font(text);
            if (t == typeof(AudioClip)) return new AudioClip(text);
            if (t == typeof(TextAsset)) return new TextAsset(text, File.ReadAllText(Path.Combine(root, "Assets", text)));
            return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }

        /// <summary>Assets/ScriptName.txt: "field = value" or "field = a | b | c" lines.</summary>
        Dictionary<string, string> Values(string script)
        {
            if (valueFiles.TryGetValue(script, out var read)) return read;
            var values = valueFiles[script] = new Dictionary<string, string>();
            string file = Path.Combine(root, "Assets", script + ".txt");
            if (!File.Exists(file)) return values;
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.StartsWith("#") || !line.Contains(" = ")) continue;
                int eq = line.IndexOf(" = ", StringComparison.Ordinal);
                values[line.Substring(0, eq).Trim()] = line.Substring(eq + 3);
            }
            return values;
        }
    }
}
