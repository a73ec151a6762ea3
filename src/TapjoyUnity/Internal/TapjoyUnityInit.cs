/*
 * The first instance's Awake installs the Android API binding and wires Unity scene events and
 * scene queries into UnityDependency. Scenes are passed on as SceneCompat snapshots. The static
 * flag stops later instances from adding the handlers again.
 */
namespace TapjoyUnity.Internal {
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityCompat;

    public sealed class TapjoyUnityInit : MonoBehaviour {

        private static bool initialized = false;

        private void Awake() {
            if (!initialized) {
                // The flag is set before the handlers are attached, so a second Awake skips all
                // registration.
                initialized = true;

                ApiBindingAndroid.Install();

                SceneManager.activeSceneChanged += (oldScene, newScene) =>
                {
                    UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
                };

                SceneManager.sceneLoaded += (scene, mode) =>
                {
                    UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
                };

                SceneManager.sceneUnloaded += (scene) =>
                {
                    UnityDependency.OnSceneUnloaded(Wrap(scene));
                };

                UnityDependency.sceneCount = () => SceneManager.sceneCount;
                UnityDependency.GetActiveScene = () => Wrap(SceneManager.GetActiveScene());
                UnityDependency.GetSceneAt = index => Wrap(SceneManager.GetSceneAt(index));
                // Hands JsonUtility.ToJson over as a delegate.
                UnityDependency.ToJson = JsonUtility.ToJson;
            }
        }

        private static SceneCompat Wrap(Scene scene) {
            // Copies the scene's validity, build index, name and path at the time of the call.
            return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
        }
    }
}
