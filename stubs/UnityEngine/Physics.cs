// Stand-in for Unity's physics (colliders, Rigidbody, Physics): axis-aligned boxes, plain
// velocity and gravity, trigger and collision messages each fixed step, a rigidbody pushed out of
// static colliders, and ray, sweep and sphere queries against the same boxes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

	public class Collider : Component
	{
		bool isEnabled = true;
		public Collider() { PhysicsWorld.Add(this); }
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>The world-space box this collider covers.</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		/// <summary>True when it takes part in physics now.</summary>
		internal bool Live { get { return isEnabled && IsAlive && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// Rotation is ignored: the scaled box is laid on the world axes. Unity's bounds
				// enclose the rotated box, so a turned collider reports a different box here.
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * (2 * r));
			}
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 size = Vector3.one * (2 * radius);
				// Rotation is ignored as in BoxCollider, and each axis is scaled on its own. Unity
				// scales the radius by the larger scale of the two cross axes.
				size[direction] = Math.Max(height, 2 * radius);
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
			}
		}
	}

	public class Rigidbody : Component
	{
		internal Vector3? moveTo;
		public Rigidbody() { PhysicsWorld.Add(this); }
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public bool freezeRotation { get; set; }
		public float mass { get; set; } = 1f;
		/// <summary>
		/// This value is stored only. The step moves a body a whole step and then pushes it out of
		/// what it overlaps, so a fast body can pass through a thin collider in any mode.
		/// </summary>
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += Change(force, mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
		/// <summary>
		/// Torque changes angular velocity by torque times the fixed step, with no mass or inertia.
		/// Unity scales it by the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += Change(torque, ForceMode.Force); }
		Vector3 Change(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.Force) return f * (Time.fixedDeltaTime / mass);
			if (mode == ForceMode.Acceleration) return f * Time.fixedDeltaTime;
			return mode == ForceMode.Impulse ? f / mass : f;
		}
		/// <summary>
		/// Empty here: bodies never sleep in this stub, so there is nothing to wake.
		/// </summary>
		public void WakeUp() { }
		/// <summary>Moves the body there at the next physics step.</summary>
		public void MovePosition(Vector3 to) { moveTo = to; }

		/// <summary>Sweeps this body's boxes along direction; colliders already touched at the start are not hit.</summary>
		public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			if (direction.sqrMagnitude < 1e-12f) return false;
			direction = direction.normalized;
			bool found = false;
			foreach (Collider own in PhysicsWorld.Colliders(this))
			{
				if (own.isTrigger) continue;
				Bounds b = own.bounds;
				foreach (Collider c in PhysicsWorld.Query(Physics.DefaultRaycastLayers))
				{
					if (c.attachedRigidbody == this) continue;
					Bounds o = c.bounds;
					if (PhysicsWorld.Overlap(b, o, 0f) != null) continue;
					Bounds grown = new Bounds(o.center, o.size + b.size - Vector3.one * 2e-4f);
					RaycastHit h;
					if (PhysicsWorld.Cast(b.center, direction, maxDistance, c, grown, out h) && (!found || h.distance < hitInfo.distance))
					{
						h.point = h.point - Vector3.Scale(h.normal, b.extents);
						hitInfo = h; found = true;
					}
				}
			}
			return found;
		}
	}

	/// <summary>A collision as the OnCollision messages pass it: the other side of the contact.</summary>
	public class Collision
	{
		/// <summary>
		/// Only the other side's collider is kept. Unity's Collision also gives contact points,
		/// impulse and relative velocity, which this stub lacks.
		/// </summary>
		public Collider collider { get; internal set; }
		// As in Unity: the other side's rigidbody object where it has one, else its collider's.
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	/// <summary>Layer names as the project's tag manager lists them: Unity's built-in ones, then the game's.</summary>
	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"player", "enemies", "allies", "boss", "obstacle", "playerObject" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string name) { return string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(names, name); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
		public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { PhysicsWorld.IgnoreLayers(layer1, layer2, ignore); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { PhysicsWorld.IgnorePair(a, b, ignore); }

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin, ray.direction, float.PositiveInfinity); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (direction.sqrMagnitude < 1e-12f) return hits.ToArray();
			direction = direction.normalized;
			foreach (Collider c in PhysicsWorld.Query(layerMask))
			{
				RaycastHit h;
				if (PhysicsWorld.Cast(origin, direction, maxDistance, c, c.bounds, out h)) hits.Add(h);
			}
			return hits.ToArray();
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
			hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Length > 0;
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			return PhysicsWorld.Query(layerMask).Where(c => (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
		}
	}

	/// <summary>The stand-in's physics step, hung on the engine's fixed step.</summary>
	static class PhysicsWorld
	{
		const float Friction = 0.6f;
		static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static readonly HashSet<int> ignoredLayers = new HashSet<int>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> ignoredPairs = new HashSet<KeyValuePair<Collider, Collider>>();
		static Dictionary<KeyValuePair<Collider, Collider>, bool> touching = new Dictionary<KeyValuePair<Collider, Collider>, bool>();

		static PhysicsWorld() { Engine.FixedStep += Step; }
		internal static void Add(Collider c) { colliders.Add(c); }
		internal static void Add(Rigidbody r) { bodies.Add(r); }
		internal static void IgnoreLayers(int a, int b, bool ignore)
		{
			int key = Math.Min(a, b) * 32 + Math.Max(a, b);
			if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
		}
		internal static void IgnorePair(Collider a, Collider b, bool ignore)
		{
			if (ignore) ignoredPairs.Add(Pair(a, b)); else ignoredPairs.Remove(Pair(a, b));
		}
		static KeyValuePair<Collider, Collider> Pair(Collider a, Collider b)
		{
			return a.GetInstanceID() < b.GetInstanceID() ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a);
		}
		static bool Ignored(Collider a, Collider b)
		{
			int la = a.gameObject.layer, lb = b.gameObject.layer;
			return ignoredLayers.Contains(Math.Min(la, lb) * 32 + Math.Max(la, lb)) || ignoredPairs.Contains(Pair(a, b));
		}

		static List<Collider> Live()
		{
			colliders.RemoveAll(c => c.destroyed || (c.gameObject != null && c.gameObject.destroyed));
			return colliders.Where(c => c.gameObject != null && c.Live).ToList();
		}
		internal static IEnumerable<Collider> Query(int layerMask) { return Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0); }
		internal static IEnumerable<Collider> Colliders(Rigidbody r) { return Live().Where(c => c.attachedRigidbody == r); }

		/// <summary>How far a and b overlap on each axis (grown by slack), or null when apart.</summary>
		internal static Vector3? Overlap(Bounds a, Bounds b, float slack)
		{
			Vector3 d = new Vector3();
			for (int i = 0; i < 3; i++)
			{
				d[i] = Math.Min(a.max[i], b.max[i]) - Math.Max(a.min[i], b.min[i]);
				if (d[i] + slack <= 0) return null;
			}
			return d;
		}

		/// <summary>A ray against a box (slab test); a ray starting inside the box misses it.</summary>
		internal static bool Cast(Vector3 origin, Vector3 dir, float maxDistance, Collider c, Bounds box, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-9f)
				{
					if (origin[i] <= box.min[i] || origin[i] >= box.max[i]) return false;
					continue;
				}
				float t1 = (box.min[i] - origin[i]) / dir[i], t2 = (box.max[i] - origin[i]) / dir[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > enter) { enter = t1; axis = i; }
				exit = Math.Min(exit, t2);
			}
			if (enter < 0 || enter > exit || enter > maxDistance) return false;
			Vector3 normal = Vector3.zero;
			normal[axis] = -Math.Sign(dir[axis]);
			hit = new RaycastHit { point = origin + dir * enter, normal = normal, distance = enter, collider = c };
			return true;
		}

		static void Step(float dt)
		{
			foreach (Rigidbody r in bodies.ToArray())
			{
				if (r.destroyed || (r.gameObject != null && r.gameObject.destroyed)) { bodies.Remove(r); continue; }
				if (r.gameObject == null || !r.IsAlive || !r.gameObject.activeInHierarchy) continue;
				if (r.moveTo.HasValue) { r.position = r.moveTo.Value; r.moveTo = null; }
				if (r.isKinematic) continue;
				// Angular velocity is never damped here, where Unity's default angularDrag of 0.05
				// slows it each step.
				if (r.useGravity) r.velocity += Physics.gravity * dt;
				Vector3 moved = r.velocity * dt;
				r.position += moved;
				if (!r.freezeRotation && r.angularVelocity.sqrMagnitude > 1e-12f)
					r.rotation = Quaternion.AngleAxis(r.angularVelocity.magnitude * dt * Mathf.Rad2Deg, r.angularVelocity) * r.rotation;
				PushOut(r, moved, dt);
			}
			Contacts();
		}

		/// <summary>Keeps a moving body out of the solid colliders without a rigidbody (the stage's floor and walls).</summary>
		static void PushOut(Rigidbody r, Vector3 moved, float dt)
		{
			List<Collider> all = Live();
			foreach (Collider own in all.Where(c => !c.isTrigger && c.attachedRigidbody == r).ToArray())
				foreach (Collider wall in all)
				{
					// Only colliders without a rigidbody push a body back. A moving body therefore
					// passes through other rigidbodies, kinematic ones included, which Unity would
					// keep apart.
					if (wall.isTrigger || wall.attachedRigidbody != null || Ignored(own, wall)) continue;
					Bounds a = own.bounds, b = wall.bounds;
					Vector3? overlap = Overlap(a, b, 0f);
					if (overlap == null) continue;
					// The axis it came in along (it was apart on that axis before this step), else the shallowest.
					Bounds before = new Bounds(a.center - moved, a.size);
					int axis = -1;
					for (int i = 0; i < 3; i++)
					{
						bool wasApart = before.max[i] <= b.min[i] || before.min[i] >= b.max[i];
						if (wasApart && (axis < 0 || overlap.Value[i] < overlap.Value[axis])) axis = i;
					}
					if (axis < 0) for (int i = 0; i < 3; i++) if (axis < 0 || overlap.Value[i] < overlap.Value[axis]) axis = i;
					float side = a.center[axis] < b.center[axis] ? -1f : 1f;
					Vector3 push = Vector3.zero;
					push[axis] = side * overlap.Value[axis];
					r.position += push;
					Vector3 v = r.velocity;
					if (v[axis] * side < 0) v[axis] = 0;
					if (axis == 1 && side > 0)
					{
						// Resting on top: friction slows the sliding.
						Vector3 flat = new Vector3(v.x, 0, v.z);
						float speed = flat.magnitude, slow = Friction * Math.Abs(Physics.gravity.y) * dt;
						flat = speed <= slow ? Vector3.zero : flat * ((speed - slow) / speed);
						v = new Vector3(flat.x, v.y, flat.z);
					}
					r.velocity = v;
				}
		}

		/// <summary>Finds the touching pairs and sends Enter, Stay and Exit as Unity does.</summary>
		static void Contacts()
		{
			List<Collider> all = Live();
			Bounds[] box = all.Select(c => c.bounds).ToArray();
			Rigidbody[] body = all.Select(c => c.attachedRigidbody).ToArray();
			Dictionary<KeyValuePair<Collider, Collider>, bool> now = new Dictionary<KeyValuePair<Collider, Collider>, bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = body[i], rb = body[j];
					if ((ra == null && rb == null) || (ra != null && ra == rb) || Overlap(box[i], box[j], 1e-3f) == null || Ignored(a, b)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Solid contacts need a body that physics moves, as in Unity.
					if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
					now[Pair(a, b)] = trigger;
				}
			Dictionary<KeyValuePair<Collider, Collider>, bool> before = touching;
			touching = now;
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, bool> p in now)
			{
				bool trigger = p.Value, was;
				string phase = before.TryGetValue(p.Key, out was) && was == trigger ? "Stay" : "Enter";
				Notify(p.Key.Key, p.Key.Value, trigger, phase);
			}
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, bool> p in before)
				if (!now.ContainsKey(p.Key) && p.Key.Key.Live && p.Key.Value.Live)
					Notify(p.Key.Key, p.Key.Value, p.Value, "Exit");
		}

		static void Notify(Collider a, Collider b, bool trigger, string phase)
		{
			Tell(a, b, trigger, phase);
			Tell(b, a, trigger, phase);
		}

		/// <summary>Sends the message to self's object and to its rigidbody's object when that is another.</summary>
		static void Tell(Collider self, Collider other, bool trigger, string phase)
		{
			object arg = trigger ? (object)other : new Collision { collider = other };
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			Rigidbody body = self.attachedRigidbody;
			foreach (GameObject g in new[] { self.gameObject, body != null && body.gameObject != self.gameObject ? body.gameObject : null })
			{
				if (g == null || !g.activeInHierarchy) continue;
				foreach (Component m in g.GetComponents<MonoBehaviour>()) if (m.IsAlive) Engine.Send(m, message, arg, true);
			}
		}
	}
}
