// Stand-in for Unity's SceneManager and AsyncOperation: a load's progress rises to 0.9 over the
// next frames, then Host replaces the loaded scene with the named one and the load is done.
namespace UnityEngine
{
	public class AsyncOperation
	{
		internal string sceneName;

		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// An unknown scene is logged as an error and gives null, as in Unity.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			if (!Host.HasScene(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			AsyncOperation operation = new AsyncOperation { sceneName = sceneName };
			Host.loads.Add(operation);
			return operation;
		}
	}
}
