// Stand-in for Unity's player loop: it is not Unity, only what lets the game's scripts run.
// Keeps the live objects, sends the MonoBehaviour messages by name, runs coroutines and
// Invoke, copies objects for Instantiate, destroys at frame end, loads scenes through builders
// registered by name and builds prefabs for Resources.Load. One frame is 1/60 s; OnGUI is sent
// once a frame, after LateUpdate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances game time by this fixed amount however long it really takes,
		/// whereas Unity's frame time follows real time.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		static readonly List<GameObject> live = new List<GameObject>();
		static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int assetDepth, loadDepth;
		static readonly List<Component> awaitingAwake = new List<Component>();
		static string pendingScene;
		static float fixedAccumulator;

		public static int frameCount { get; private set; }
		public static bool inFixedStep { get; private set; }
		public static bool quitRequested { get; private set; }
		public static string currentScene { get; private set; } = "";
		/// <summary>The folder of Application.persistentDataPath, set by the start.</summary>
		public static string dataPath;
		/// <summary>Where Resources.Load finds its text assets.</summary>
		public static string resourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>Raised once per fixed step after FixedUpdate: the physics step.</summary>
		public static event Action<float> FixedStep;

		// ---- registries the start fills ----
		public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; if (!sceneOrder.Contains(name)) sceneOrder.Add(name); }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }
		public static bool HasScene(string name) { return sceneBuilders.ContainsKey(name); }
		public static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }
		public static string SceneName(int index) { return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null; }
		public static IEnumerable<string> PrefabPaths { get { return prefabBuilders.Keys; } }

		/// <summary>The prefab asset registered under path, built once; null when none is.</summary>
		public static GameObject Prefab(string path)
		{
			GameObject g;
			if (prefabs.TryGetValue(path, out g)) return g;
			Func<GameObject> build;
			if (!prefabBuilders.TryGetValue(path, out build)) return null;
			assetDepth++;
			try { g = build(); } finally { assetDepth--; }
			prefabs[path] = g;
			return g;
		}

		/// <summary>Runs build with objects kept unawakened (as a scene or prefab file holds them), then wakes them.</summary>
		public static void Build(Action build)
		{
			loadDepth++;
			try { build(); }
			finally { loadDepth--; }
			if (loadDepth == 0) WakePending();
		}

		// ---- objects ----
		internal static void Register(GameObject g)
		{
			if (assetDepth > 0) g.isAsset = true; else live.Add(g);
		}
		internal static IEnumerable<GameObject> LiveObjects() { return live.Where(g => !g.destroyed).ToArray(); }
		public static IEnumerable<GameObject> Roots() { return LiveObjects().Where(g => g.transform.parent == null); }

		internal static IEnumerable<Object> ActiveComponents(Type type)
		{
			foreach (GameObject g in LiveObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) { yield return g; continue; }
				foreach (Component c in g.components.ToArray())
					if (type.IsInstanceOfType(c) && c.IsAlive && (!(c is Behaviour) || ((Behaviour)c).enabled)) yield return c;
			}
		}

		internal static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool rooted = name.StartsWith("/");
			if (rooted) parts = parts.Skip(1).ToArray();
			foreach (GameObject g in LiveObjects())
			{
				if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
				Transform t = g.transform; bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.gameObject.name == parts[i]; }
				if (ok && (!rooted || t.parent == null)) return g;
			}
			return null;
		}

		/// <summary>The object at a path of names from a root of the open scene, inactive ones too.</summary>
		public static GameObject FindPath(string path)
		{
			string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Roots())
			{
				if (g.name != parts[0]) continue;
				if (parts.Length == 1) return g;
				Transform t = g.transform.Find(parts[1]);
				if (t != null) return t.gameObject;
			}
			return Find(path);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.go.isAsset || !(c is MonoBehaviour)) return;
			if (loadDepth > 0) { awaitingAwake.Add(c); return; }
			if (c.go.activeInHierarchy) Wake(c);
		}

		static void WakePending()
		{
			Component[] list = awaitingAwake.ToArray();
			awaitingAwake.Clear();
			foreach (Component c in list) if (c.IsAlive && c.go.activeInHierarchy && !c.awakened) Wake(c);
		}

		static void Wake(Component c)
		{
			c.awakened = true;
			Send(c, "Awake", null, false);
			MonoBehaviour m = (MonoBehaviour)c;
			if (m.enabled && m.IsAlive && m.go.activeInHierarchy) { m.enableCalled = true; Send(c, "OnEnable", null, false); }
			if (!toStart.Contains(m)) toStart.Add(m);
		}

		internal static void HierarchyActiveChanged(GameObject g, bool nowActive)
		{
			if (g.isAsset) return;
			foreach (Transform t in g.transform.Subtree(true))
				foreach (Component c in t.gameObject.components.ToArray())
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m == null || !m.IsAlive) continue;
					if (nowActive)
					{
						if (loadDepth > 0 && !m.awakened) continue;
						if (!m.awakened) Wake(m);
						else if (m.enabled && !m.enableCalled && m.go.activeInHierarchy) { m.enableCalled = true; Send(m, "OnEnable", null, false); }
					}
					else
					{
						if (m.enableCalled) { m.enableCalled = false; Send(m, "OnDisable", null, false); }
						StopCoroutines(m, co => true);
					}
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null || !m.awakened || !m.IsAlive || !m.go.activeInHierarchy) return;
			if (m.enabled && !m.enableCalled) { m.enableCalled = true; Send(m, "OnEnable", null, false); }
			else if (!m.enabled && m.enableCalled) { m.enableCalled = false; Send(m, "OnDisable", null, false); }
		}

		internal static void KeepOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (g != null) g.transform.root.gameObject.keepOnLoad = true;
		}

		// ---- messages ----
		static MethodInfo Method(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argCount) { found = mi; break; }
			if (found == null && argCount == 1) found = Method(type, name, 0);
			methods[key] = found;
			return found;
		}

		/// <summary>Calls the method of that name on c, as Unity sends a message; false when it has none.</summary>
		public static bool Send(Component c, string name, object arg, bool withArg)
		{
			MethodInfo mi = Method(c.GetType(), name, withArg ? 1 : 0);
			if (mi == null) return false;
			object[] args = mi.GetParameters().Length == 1 ? new[] { arg } : new object[0];
			object result = Call(c, mi, args);
			IEnumerator routine = result as IEnumerator;
			if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine, name);
			return true;
		}

		internal static object CallForResult(MonoBehaviour m, string name, object arg)
		{
			MethodInfo mi = Method(m.GetType(), name, arg != null ? 1 : 0);
			if (mi == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
			return Call(m, mi, mi.GetParameters().Length == 1 ? new[] { arg } : new object[0]);
		}

		static object Call(object target, MethodInfo mi, object[] args)
		{
			try { return mi.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { LogException(e); }
			return null;
		}

		public static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			Coroutine co = new Coroutine(owner, routine, methodName);
			if (!owner.IsAlive || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			co.Step();
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)owner && which(co)) co.done = true;
		}

		class InvokeEntry { public MonoBehaviour target; public string name; public float at, repeat; public bool cancelled; }

		internal static void AddInvoke(MonoBehaviour m, string name, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { target = m, name = name, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour m, string name)
		{
			foreach (InvokeEntry e in invokes) if (e.target == (object)m && (name == null || e.name == name)) e.cancelled = true;
		}
		internal static bool IsInvoking(MonoBehaviour m, string name)
		{
			return invokes.Any(e => !e.cancelled && e.target == (object)m && (name == null || e.name == name));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.cancelled || !e.target.IsAlive) { e.cancelled = true; continue; }
				if (Time.time + 1e-5f < e.at || !e.target.go.activeInHierarchy) continue;
				if (e.repeat > 0) e.at += e.repeat; else e.cancelled = true;
				if (!Send(e.target, e.name, null, false)) Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.name + " couldn't be called.");
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		static void RunCoroutines(Coroutine.Phase phase)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner.IsAlive || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (co.Ready(phase)) co.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object o, float delay) { toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay)); }

		/// <summary>True when the component or an object above it is to be destroyed this frame: Unity skips its Start.</summary>
		static bool DestroyPending(Component c)
		{
			foreach (KeyValuePair<Object, float> d in toDestroy)
			{
				if (d.Value > Time.time + 1e-5f) continue;
				if (d.Key == (Object)c) return true;
				GameObject g = d.Key as GameObject;
				if (g != null && c.transform.IsChildOf(g.transform)) return true;
			}
			return false;
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				if (g.activeInHierarchy) HierarchyActiveChanged(g, false);
				foreach (Transform t in g.transform.Subtree().Reverse().ToArray())
				{
					foreach (Component c in t.gameObject.components.ToArray())
						if (c is MonoBehaviour && c.awakened && !c.destroyed) Send(c, "OnDestroy", null, false);
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
				}
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				live.RemoveAll(x => x.destroyed);
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				// Destroying a Transform takes its whole object with it here; Unity refuses and
				// logs an error instead.
				if (comp is Transform) { DestroyNow(comp.go); return; }
				MonoBehaviour m = comp as MonoBehaviour;
				if (m != null && m.enableCalled) { m.enableCalled = false; Send(m, "OnDisable", null, false); }
				if (m != null && m.awakened) Send(m, "OnDestroy", null, false);
				comp.destroyed = true;
				comp.go.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in toDestroy.ToArray())
				if (d.Value <= Time.time + 1e-5f) { toDestroy.Remove(d); if (!ReferenceEquals(d.Key, null)) DestroyNow(d.Key); }
		}

		// ---- scenes ----
		static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
		internal static void RequestScene(string name) { pendingScene = name; }
		internal static void AddSceneLoad(AsyncOperation op) { op.startTime = Time.realtimeSinceStartup; sceneLoads.Add(op); }
		public static int SceneCount { get { return sceneOrder.Count; } }

		/// <summary>Destroys what is not kept, runs the scene's builder and wakes what it made.</summary>
		public static void LoadSceneNow(string name)
		{
			pendingScene = null;
			foreach (GameObject g in Roots().ToArray()) if (!g.keepOnLoad) DestroyNow(g);
			toDestroy.RemoveAll(d => d.Key.destroyed);
			currentScene = name;
			Time.levelLoadTime = Time.time;
			// Writes the scene name to standard output, which Unity does not do.
			Console.WriteLine("scene: " + name);
			Build(sceneBuilders[name]);
			SceneManager.RaiseLoaded(name);
		}

		// ---- the frame ----
		internal static void Quit() { quitRequested = true; }

		/// <summary>Starts what waits to start, and then what those Starts created, until none is left.</summary>
		static void RunStarts()
		{
			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour m in toStart.ToArray())
				{
					if (!m.IsAlive) { toStart.Remove(m); continue; }
					if (m.started || !m.enabled || !m.go.activeInHierarchy) continue;
					if (DestroyPending(m)) { toStart.Remove(m); continue; }
					m.started = true;
					toStart.Remove(m);
					any = true;
					Send(m, "Start", null, false);
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (GameObject g in LiveObjects())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m != null && m.started && m.enabled && m.IsAlive && m.go.activeInHierarchy) Send(m, message, null, false);
				}
			}
		}

		/// <summary>One frame of the player loop.</summary>
		public static void Frame()
		{
			Input.BeginFrame();
			fixedAccumulator += FrameTime * Time.timeScale;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
			{
				// As Unity's player loop does, scripts still waiting start before each fixed step.
				RunStarts();
				fixedAccumulator -= Time.fixedDeltaTime;
				inFixedStep = true;
				Time.fixedTime += Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				if (FixedStep != null) FixedStep(Time.fixedDeltaTime);
				RunCoroutines(Coroutine.Phase.Fixed);
				inFixedStep = false;
			}
			Time.Advance(FrameTime);
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			RunCoroutines(Coroutine.Phase.Update);
			Broadcast("LateUpdate");
			Broadcast("OnGUI");
			RunCoroutines(Coroutine.Phase.EndOfFrame);
			RunDestroys();
			frameCount++;
			foreach (AsyncOperation op in sceneLoads.ToArray())
				if (op.allowSceneActivation && Time.realtimeSinceStartup - op.startTime >= AsyncOperation.LoadTime - 1e-4f) { sceneLoads.Remove(op); op.loaded = true; pendingScene = op.scene; }
			if (pendingScene != null) LoadSceneNow(pendingScene);
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcGo == null) return Clone(original);
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy;
			loadDepth++;
			try
			{
				int saved = assetDepth; assetDepth = 0;
				try { copy = CopyTree(srcGo, map); } finally { assetDepth = saved; }
				foreach (KeyValuePair<object, object> pair in map.ToArray())
					if (pair.Key is Component) ObjectCopier.CopyFields(pair.Key, pair.Value, map);
				copy.name = srcGo.name + "(Clone)";
				if (parent != null) copy.transform.SetParent(parent, false);
				else if (srcGo.transform.parent != null)
				{
					copy.transform.position = srcGo.transform.position;
					copy.transform.rotation = srcGo.transform.rotation;
					copy.transform.localScale = srcGo.transform.lossyScale;
				}
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { loadDepth--; }
			if (loadDepth == 0) WakePending();
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name);
			if (src.transform.GetType() != typeof(Transform)) g.AddComponent(src.transform.GetType());
			map[src] = g;
			map[src.transform] = g.transform;
			g.tag = src.tag; g.layer = src.layer;
			if (!src.activeSelf) g.SetActive(false);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
				if (c is Behaviour && !((Behaviour)c).enabled) ((Behaviour)n).enabled = false;
				ComponentAdded(n);
			}
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}

		static Object Clone(Object original)
		{
			Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
			ObjectCopier.CopyFields(original, copy, new Dictionary<object, object>());
			copy.name = original.name + "(Clone)";
			return copy;
		}

		/// <summary>Makes a blank asset (audio, texture, font, ...) named after its path.</summary>
		public static Object Placeholder(Type type, string path)
		{
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = path.Substring(path.LastIndexOf('/') + 1);
			return o;
		}
	}
}
