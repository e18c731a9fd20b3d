/*
 * On the first Awake only, guarded by a static flag, this installs the Android API binding and
 * bridges Unity's SceneManager into UnityDependency, so its handlers are registered once. Scene
 * change, load and unload events are forwarded as SceneCompat wrappers. Scene count, active-scene
 * and index lookups and JSON serialization are supplied as delegates.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TapjoyUnity.Internal.UnityCompat;

namespace TapjoyUnity.Internal
{
	public sealed class TapjoyUnityInit : MonoBehaviour
	{
		private static bool initialized = false;

		void Awake()
		{
			if (!initialized)
			{
				initialized = true;

				ApiBindingAndroid.Install();

				SceneManager.activeSceneChanged += (oldScene, newScene) => {
					UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
				};
				SceneManager.sceneLoaded += (scene, mode) => {
					UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
				};
				SceneManager.sceneUnloaded += (scene) => {
					UnityDependency.OnSceneUnloaded(Wrap(scene));
				};
				UnityDependency.sceneCount = () => SceneManager.sceneCount;
				UnityDependency.GetActiveScene = () => Wrap(SceneManager.GetActiveScene());
				UnityDependency.GetSceneAt = (int index) => Wrap(SceneManager.GetSceneAt(index));
				UnityDependency.ToJson = JsonUtility.ToJson;
			}
		}

		/// <summary>
		/// Copies validity, build index, name and path into a SceneCompat along with the Scene
		/// itself.
		/// </summary>
		private static SceneCompat Wrap(Scene scene)
		{
			return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
		}
	}
}
