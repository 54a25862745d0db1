// Stand-in for Unity's rendering and audio components and assets: they keep their fields and
// draw or play nothing. A camera maps points with its transform and projection; an audio source
// plays for its clip's length, and a dump shows its volume.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum TransparencySortMode { Default, Perspective, Orthographic }

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Unlike Unity, which returns null for a shader name it cannot find, this stub returns a
		/// new Shader for any name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	/// <summary>A material keeps the colours and offsets set on it by property name.</summary>
	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name; mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors); offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		/// <summary>
		/// True only for names already set through SetColor or SetTextureOffset, unlike Unity,
		/// which checks the shader's properties.
		/// </summary>
		public bool HasProperty(string name) { return colors.ContainsKey(name) || offsets.ContainsKey(name); }
		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : (name == "_Color" ? Color.white : Color.clear); }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
	}

	/// <summary>Per-renderer values that override its material's, kept by name.</summary>
	public class MaterialPropertyBlock
	{
		internal Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetColor(string name, Color value) { values[name] = value; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
	}

	public class Font : Object { }

	public class Renderer : Component
	{
		bool isEnabled = true;
		Material mat;
		Dictionary<string, object> block = new Dictionary<string, object>();
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		/// <summary>
		/// Unlike Unity, where material returns the renderer's own copy of the shared material,
		/// this stub returns the same object for material and sharedMaterial, so a change through
		/// either affects both. The materials setter keeps only the first entry.
		/// </summary>
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
		/// <summary>True when it is on and its position is in the view of an enabled camera.</summary>
		public bool isVisible
		{
			// Unlike Unity, which looks at the renderer's bounds, this stub tests only the
			// transform's position, and only against enabled cameras.
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return false;
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
				{
					Vector3 v = c.WorldToViewportPoint(transform.position);
					if (v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1) return true;
				}
				return false;
			}
		}
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool receiveShadows { get; set; } = true;
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
		public void GetPropertyBlock(MaterialPropertyBlock properties) { properties.values = new Dictionary<string, object>(block); }
		public void SetPropertyBlock(MaterialPropertyBlock properties) { block = new Dictionary<string, object>(properties.values); }
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public Sprite sprite { get; set; }
	}
	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	public class Projector : Behaviour
	{
		public Material material { get; set; }
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
		public int cullingMask { get; set; } = -1;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera")) { Camera c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; } return null; } }
		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public int cullingMask { get; set; } = -1;
		public float depth { get; set; }
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public TransparencySortMode transparencySortMode { get; set; }

		/// <summary>Half the view's height at that distance in front of the camera.</summary>
		float HalfHeight(float depth) { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * depth; }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z);
			if (Math.Abs(h) < 1e-9f) h = 1e-9f;
			return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z);
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z)); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}
	}

	public class AudioListener : Behaviour { }

	/// <summary>A clip's length is its samples over its frequency; a blank clip has none.</summary>
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; } = 44100;
		public int channels { get; private set; } = 1;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	/// <summary>Plays nothing; it counts as playing for its clip's length (forever when looping).</summary>
	public class AudioSource : Behaviour, IDescribed
	{
		bool playing;
		float startedAt;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		float Elapsed { get { return Time.unscaledTime - startedAt; } }
		public bool isPlaying { get { return playing && clip != null && (loop || Elapsed < clip.length); } }
		public void Play() { playing = true; startedAt = Time.unscaledTime; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Unlike Unity, PlayOneShot and PlayClipAtPoint have empty bodies, so they play nothing
		/// and leave isPlaying unchanged.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
		public string Describe() { return volume.ToString("0.###"); }
	}

	/// <summary>Draws nothing; it keeps whether it is playing or paused.</summary>
	public class ParticleSystem : Component
	{
		bool playing = true, paused;
		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		IEnumerable<ParticleSystem> Targets(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play(bool withChildren = true) { foreach (ParticleSystem p in Targets(withChildren)) { p.playing = true; p.paused = false; } }
		public void Pause(bool withChildren = true) { foreach (ParticleSystem p in Targets(withChildren)) p.paused = p.playing; }
		public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Targets(withChildren)) { p.playing = false; p.paused = false; } }
	}

	/// <summary>The legacy emitter: Emit shows nothing.</summary>
	public class ParticleEmitter : Component
	{
		public void Emit() { }
	}

	/// <summary>Keeps the triggers set on it until an animation would consume them; plays nothing.</summary>
	public class Animator : Behaviour
	{
		readonly HashSet<string> triggers = new HashSet<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		static readonly int[,] modes = { { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1366, 768 }, { 1600, 900 }, { 1920, 1080 }, { 2560, 1440 } };
		/// <summary>
		/// Unlike Unity, which reports the real window, the size is fixed at 1920 x 1080 until
		/// SetResolution changes it. The resolutions list is also fixed rather than read from the
		/// display.
		/// </summary>
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen { get; set; } = true;
		/// <summary>The display's modes (a common set of sizes at 60 Hz).</summary>
		public static Resolution[] resolutions
		{
			get
			{
				Resolution[] list = new Resolution[modes.GetLength(0)];
				for (int i = 0; i < list.Length; i++) list[i] = new Resolution { width = modes[i, 0], height = modes[i, 1], refreshRate = 60 };
				return list;
			}
		}
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	/// <summary>The project's quality levels, as its settings menu names them.</summary>
	public static class QualitySettings
	{
		/// <summary>
		/// Unlike Unity, which reads the project's quality settings, this stub uses a fixed list
		/// with a starting level of 4; out-of-range indexes are clamped.
		/// </summary>
		static readonly string[] levels = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra", "UltraHigh", "X1", "X1-2", "X1-3" };
		static int level = 4;
		public static string[] names { get { return (string[])levels.Clone(); } }
		public static int masterTextureLimit { get; set; }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = Mathf.Clamp(index, 0, levels.Length - 1); }
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
		/// <summary>
		/// Unlike Unity, which gives the hardware model, this stub returns the OS platform and the
		/// processor architecture.
		/// </summary>
		public static string deviceModel { get { return Environment.OSVersion.Platform + " " + System.Runtime.InteropServices.RuntimeInformation.OSArchitecture; } }
	}

	/// <summary>Immediate-mode GUI: draws nothing.</summary>
	public static class GUI
	{
		public static void Label(Rect position, string text) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
