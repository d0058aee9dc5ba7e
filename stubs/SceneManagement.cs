// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): it keeps which scenes are
// loaded, in order. A scene is only its name; the engine's scenes are not written.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Additive
	}

	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static readonly List<Scene> loaded = new List<Scene>();
		static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

		public static int sceneCount
		{
			get { return loaded.Count; }
		}

		public static Scene GetSceneAt(int index)
		{
			return loaded[index];
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			loaded.Add(new Scene { name = sceneName });
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation operation = new AsyncOperation(sceneName);
			loading.Add(operation);
			return operation;
		}

		// One step a frame for the first load in line: it reaches progress 0.9, waits there while
		// allowSceneActivation is false, then its scene is loaded and it is done.
		internal static void Advance()
		{
			if (loading.Count == 0)
			{
				return;
			}

			AsyncOperation operation = loading[0];

			if (operation.progress < 0.9f)
			{
				operation.progress = 0.9f;
			}
			else if (operation.allowSceneActivation)
			{
				LoadScene(operation.sceneName, LoadSceneMode.Additive);
				operation.progress = 1f;
				operation.isDone = true;
				loading.RemoveAt(0);
			}
		}

		internal static void Clear()
		{
			loaded.Clear();
			loading.Clear();
		}
	}
}
