/*
 * On the first Awake of any instance, installs the Android API binding and connects Unity's
 * SceneManager to UnityDependency. Scene activation, load and unload events are forwarded, and the
 * scene count, scene lookups and JsonUtility.ToJson are supplied as delegates. Scenes are passed
 * as SceneCompat values built by Wrap. The static flag keeps later instances from adding the
 * handlers a second time.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using SceneCompat = TapjoyUnity.Internal.UnityCompat.SceneCompat;

namespace TapjoyUnity.Internal
{
   public sealed class TapjoyUnityInit : MonoBehaviour
   {
      /// <summary>
      /// Static, so it is shared by every instance across scene loads. Nothing resets it, so the
      /// handlers are subscribed once.
      /// </summary>
      static bool initialized = false;

      void Awake()
      {
         if (!initialized) {
            initialized = true;

            // Dependency injection.
            ApiBindingAndroid.Install();
            SceneManager.activeSceneChanged += new UnityAction<Scene, Scene>((oldScene, newScene) =>
            {
               UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
            });
            SceneManager.sceneLoaded += new UnityAction<Scene, LoadSceneMode>((scene, mode) =>
            {
               // The LoadSceneMode enum is passed on as its integer value.
               UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
            });
            SceneManager.sceneUnloaded += new UnityAction<Scene>((scene) =>
            {
               UnityDependency.OnSceneUnloaded(Wrap(scene));
            });
            // A lambda, so each call reads the current scene count instead of the count at install
            // time.
            UnityDependency.sceneCount = () => SceneManager.sceneCount;
            UnityDependency.GetActiveScene = () =>
            {
               return Wrap(SceneManager.GetActiveScene());
            };
            UnityDependency.GetSceneAt = (int index) =>
            {
               return Wrap(SceneManager.GetSceneAt(index));
            };
            UnityDependency.ToJson = JsonUtility.ToJson;
         }
      }

      /// <summary>
      /// Passes the scene together with its validity, build index, name and path as read when Wrap
      /// is called.
      /// </summary>
      static SceneCompat Wrap(Scene scene) {
         return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
      }
   }
}
