// Stand-in for Unity's Time, Debug and Application: frames at a fixed 1/60 s, the log on the
// console, the data folder given to the start.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// This reads the simulated unscaled clock, which moves by a fixed step each frame, whereas
		/// Unity reports real elapsed time.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float fixedTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
		public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : Engine.FrameTime * scale; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		/// <summary>
		/// This returns deltaTime unsmoothed, unlike Unity.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static int frameCount { get { return Engine.frameCount; } }
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		/// <summary>
		/// This value is only stored and never clamps deltaTime here, whereas Unity caps a frame's
		/// deltaTime at it.
		/// </summary>
		public static float maximumDeltaTime { get; set; } = 0.333f;
		internal static void Advance(float dt) { time += dt * scale; unscaledTime += dt; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception e) { Engine.LogException(e); }
		public static void Break() { }
		public static void ClearDeveloperConsole() { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20,
		PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string persistentDataPath
		{
			get
			{
				if (string.IsNullOrEmpty(Engine.dataPath))
					Engine.dataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "beat-em-up");
				System.IO.Directory.CreateDirectory(Engine.dataPath);
				return Engine.dataPath;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
		public static string streamingAssetsPath { get { return System.IO.Path.Combine(dataPath, "StreamingAssets"); } }
		public static string version { get { return "1.0"; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
		public static void Quit() { Engine.Quit(); }
		/// <summary>
		/// This only logs the URL, whereas Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
	}

	public enum SystemLanguage { English = 10, Chinese = 6, Japanese = 22, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
}
