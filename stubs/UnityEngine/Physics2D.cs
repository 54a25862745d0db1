// Stand-in for Unity's 2D physics, as far as the game's 2D missile uses it: a Rigidbody2D moved by
// its velocity and gravity each fixed step, and a circle query over the 2D colliders' positions.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	/// <summary>
	/// 59: Only each collider's position is tested, not its shape, unlike Unity.
	/// </summary>
	public enum ForceMode2D { Force, Impulse }

	public class Collider2D : Component
	{
		static readonly List<Collider2D> all = new List<Collider2D>();
		public Collider2D() { all.Add(this); }
		public bool enabled { get; set; } = true;
		internal static IEnumerable<Collider2D> Live()
		{
			all.RemoveAll(c => c.destroyed || (c.gameObject != null && c.gameObject.destroyed));
			return all.Where(c => c.enabled && c.IsAlive && c.gameObject.activeInHierarchy).ToArray();
		}
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Rigidbody2D : Component
	{
		static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		static Rigidbody2D() { Engine.FixedStep += Step; }
		public Rigidbody2D() { bodies.Add(this); }
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (!isKinematic) velocity += mode == ForceMode2D.Impulse ? force / mass : force * (Time.fixedDeltaTime / mass);
		}
		static void Step(float dt)
		{
			bodies.RemoveAll(r => r.destroyed || (r.gameObject != null && r.gameObject.destroyed));
			foreach (Rigidbody2D r in bodies.ToArray())
			{
				// Kinematic bodies stay still even with a velocity; Unity moves them by it.
				if (r.isKinematic || !r.IsAlive || !r.gameObject.activeInHierarchy) continue;
				r.velocity += (Vector2)Physics.gravity * (r.gravityScale * dt);
				r.transform.position += (Vector3)(r.velocity * dt);
			}
		}
	}

	public static class Physics2D
	{
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			return Collider2D.Live().Where(c => Vector2.Distance(c.transform.position, point) <= radius).ToArray();
		}
	}
}
