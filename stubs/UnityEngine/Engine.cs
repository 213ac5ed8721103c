// The stand-in engine's frame loop (not part of Unity's API): scene loading, the script
// lifecycle (Awake, Start, Update, FixedUpdate), coroutines, Invoke and deferred Destroy, all in
// simulated time. The console player drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        public const double FrameTime = 0.02;

        /// <summary>Where the printed events go.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>Builds the objects of the named scene; set by the player.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>The file PlayerPrefs are kept in.</summary>
        public static string PrefsFile = "PlayerPrefs.txt";
        public static bool Online = true;
        /// <summary>Errors thrown by scripts, as Unity logs them and goes on.</summary>
        public static readonly List<string> Errors = new List<string>();

        public static long Frame { get; private set; }
        public static double Time => Frame * FrameTime;
        public static Scene ActiveScene { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int sceneHandle;
        internal static bool building;
        internal static long shows;

        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<string> sceneNames = new List<string>();
        static string pendingLoad;

        class Routine
        {
            public MonoBehaviour owner;
            public GameObject target;
            public IEnumerator body;
            public Action action;
            public double until;
            public long afterFrame;
        }

        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        public static void Print(string line) => Out.WriteLine(line);

        /// <summary>Drops every object, routine and pending load: a fresh start.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList()) DestroyNow(o);
            routines.Clear();
            pendingDestroy.Clear();
            Errors.Clear();
            pendingLoad = null;
            Frame = 0;
            Online = true;
            Input.mousePosition = default;
            PlayerPrefs.Reload();
        }

        public static void LoadScene(string name) => pendingLoad = name;

        /// <summary>Runs one frame: Start, FixedUpdate, Update, tweens, coroutines, then the end of
        /// the frame (destroys and a scene load).</summary>
        public static void Step()
        {
            Frame++;
            StartPending();
            foreach (var mb in Live().Where(b => b.started).ToList())
                if (mb.gameObject.activeInHierarchy) Send(mb, "FixedUpdate");
            foreach (var mb in Live().Where(b => b.started).ToList())
                if (mb.gameObject.activeInHierarchy) Send(mb, "Update");
            foreach (var r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                if ((r.owner is not null && (r.owner.destroyed || r.owner.gameObject.destroyed)) || (r.target is not null && r.target.destroyed))
                { routines.Remove(r); continue; }
                if (Time + 1e-6 < r.until || Frame <= r.afterFrame) continue;
                if (r.action != null) { routines.Remove(r); Guard(r.action); }
                else Resume(r);
            }
            EndOfFrame();
        }

        static void StartPending()
        {
            foreach (var mb in Live().Where(b => b.awoken && !b.started).ToList())
            {
                if (mb.started || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                Send(mb, "Start");
            }
        }

        public static void Run(double seconds)
        {
            long frames = (long)Math.Round(seconds / FrameTime);
            for (long i = 0; i < frames; i++) Step();
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToList().Where(o => !o.destroyed)
                .SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => !b.destroyed && b.enabled);

        static void EndOfFrame()
        {
            foreach (var o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            if (pendingLoad == null) return;
            string name = pendingLoad;
            pendingLoad = null;
            var old = ActiveScene;
            foreach (var o in objects.Where(o => !o.persistent && !o.destroyed).ToList()) DestroyNow(o);
            if (old.IsValid()) SceneManager.RaiseUnloaded(old);
            if (!sceneNames.Contains(name)) sceneNames.Add(name);
            sceneHandle++;
            ActiveScene = new Scene(name, sceneNames.IndexOf(name));
            Print("scene " + name);
            building = true;
            try { SceneBuilder?.Invoke(name); }
            finally { building = false; }
            foreach (var o in objects.Where(o => o.scene == sceneHandle && o.activeInHierarchy).ToList()) Activated(o);
            SceneManager.RaiseLoaded(ActiveScene, old);
            // Start runs before the new scene's first frame, so no input can come before it.
            StartPending();
        }

        /// <summary>Loads a scene at once, as the engine does with the first scene.</summary>
        public static void LoadNow(string name)
        {
            pendingLoad = name;
            EndOfFrame();
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.SetParent(null);
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>An object just became active: its scripts and its children's get Awake.</summary>
        internal static void Activated(GameObject go)
        {
            if (building) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken) Awake(mb);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Activated(child.gameObject);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Send(mb, "Awake");
        }

        /// <summary>Runs a routine each frame while its target object lives (tweens, ads).</summary>
        public static void StartRoutine(GameObject target, IEnumerator body) =>
            StartCoroutine(null, body, target);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, GameObject target = null)
        {
            var r = new Routine { owner = owner, body = body, target = target };
            routines.Add(r);
            Resume(r);
            return new Coroutine();
        }

        static void Resume(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (!more) { routines.Remove(r); return; }
            r.until = r.body.Current is WaitForSeconds w ? Time + w.seconds : 0;
            r.afterFrame = Frame;
        }

        /// <summary>Calls an action after a delay in simulated time; with an owner, only while the
        /// owner lives.</summary>
        public static void After(double seconds, MonoBehaviour owner, Action action) =>
            routines.Add(new Routine { owner = owner, action = action, until = Time + seconds, afterFrame = seconds > 0 ? -1 : Frame });

        /// <summary>Calls a script's message (private too) by name, if it has one.</summary>
        public static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            for (var t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, args.Select(a => a.GetType()).ToArray(), null);
                if (m == null) continue;
                Guard(() => m.Invoke(mb, args));
                return;
            }
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                string line = e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
                Errors.Add(line);
                Print("error " + line);
            }
        }
    }
}
