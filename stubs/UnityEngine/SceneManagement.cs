// Stand-in for UnityEngine.SceneManagement: a scene is a builder the start registers by name;
// loading happens at the end of the frame, as in Unity; an async load takes half a second.
using System;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get { return Engine.SceneIndex(name); } }
		public bool isLoaded { get { return name == Engine.currentScene; } }
		public bool IsValid() { return !string.IsNullOrEmpty(name); }
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		/// <summary>
		/// Fixed at one, where Unity counts every loaded scene.
		/// </summary>
		public static int sceneCount { get { return 1; } }
		public static int sceneCountInBuildSettings { get { return Engine.SceneCount; } }
		public static Scene GetActiveScene() { return new Scene { name = Engine.currentScene }; }
		public static void LoadScene(int index) { LoadScene(Engine.SceneName(index) ?? "#" + index); }
		public static void LoadScene(int index, LoadSceneMode mode) { LoadScene(index); }
		/// <summary>
		/// The mode is ignored: an additive load here replaces the scene as a single load does.
		/// </summary>
		public static void LoadScene(string name, LoadSceneMode mode) { LoadScene(name); }
		public static void LoadScene(string name)
		{
			if (!Engine.HasScene(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded."); return; }
			Engine.RequestScene(name);
		}
		public static AsyncOperation LoadSceneAsync(string name) { return LoadSceneAsync(name, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int index) { return LoadSceneAsync(Engine.SceneName(index) ?? "#" + index); }
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			if (Engine.HasScene(name)) Engine.AddSceneLoad(op); else LoadScene(name);
			return op;
		}
		internal static void RaiseLoaded(string name)
		{
			if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
		}
	}
}
