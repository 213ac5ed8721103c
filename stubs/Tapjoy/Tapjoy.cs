// Stand-in for the Tapjoy SDK internals that src/TapjoyUnity/ uses (an offerwall service that is
// not rebuilt): the callbacks base class, the Android binding's Install, and UnityDependency,
// which prints the scene changes it is told of.
using System;
using StandIn;
using SceneCompat = TapjoyUnity.Internal.UnityCompat.SceneCompat;

namespace TapjoyUnity
{
    public abstract class TapjoyRuntimeCallbacks
    {
        public virtual string GetFyberUserId() => null;
    }
}

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        public static void Install() => Engine.Print("tapjoy installed");
    }

    public static class UnityCompat
    {
        public class SceneCompat
        {
            public readonly object scene;
            public readonly bool valid;
            public readonly int buildIndex;
            public readonly string name;
            public readonly string path;

            public SceneCompat(object scene, bool valid, int buildIndex, string name, string path)
            {
                this.scene = scene; this.valid = valid; this.buildIndex = buildIndex; this.name = name; this.path = path;
            }
        }
    }

    public static class UnityDependency
    {
        public static Func<int> sceneCount;
        public static Func<SceneCompat> GetActiveScene;
        public static Func<int, SceneCompat> GetSceneAt;
        public static Func<object, string> ToJson;

        public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene) =>
            Engine.Print("tapjoy active scene " + oldScene.name + " -> " + newScene.name);

        public static void OnSceneLoaded(SceneCompat scene, int mode) => Engine.Print("tapjoy scene loaded " + scene.name);

        public static void OnSceneUnloaded(SceneCompat scene) => Engine.Print("tapjoy scene unloaded " + scene.name);
    }
}
