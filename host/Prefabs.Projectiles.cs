// What the AI classes throw, shoot and cast: templates kept off under the fighter, found by name
// when an attack creates its object (MainControl.CreateObjAfter copies one, gives it the attack
// data and turns it on). Each carries the script its attack type reads and the collider it hits
// with; one thrown or falling gets a Rigidbody; an explosion or strike is its own template child.
// What flies off is narrow, so it leaves its caster's hands without touching the caster's own hit
// box (a touch there would end one that dies on its first hit).
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>The attack object's script with the blank attack data a prefab's serialized field holds until an attack gives its own.</summary>
		static T Fly<T>(GameObject g, System.Action<T> set = null) where T : flyingAttackObject
		{
			return g.With<T>(f => { f.attackData = new CharController.AttackData(); if (set != null) set(f); });
		}

		static GameObject Template(GameObject owner, string name, float w, float h, float d, bool trigger = true)
		{
			GameObject g = Obj(name, owner, false);
			g.With<BoxCollider>(b => { b.size = new Vector3(w, h, d); b.isTrigger = trigger; });
			return g;
		}

		/// <summary>An arrow, bullet or missile: thrown with a force, gone on its first hit when its attack says so.</summary>
		static void Arrow(GameObject owner, string name)
		{
			GameObject g = Template(owner, name, 0.1f, 0.2f, 0.6f);
			g.With<Rigidbody>();
			Fly<flyingAttackObject>(g);
		}

		/// <summary>A missile: thrown up, then flying at its target; where it lands on the floor it burns out.</summary>
		static void Missile(GameObject owner, string name)
		{
			GameObject g = Template(owner, name, 0.15f, 0.3f, 0.6f, false);
			g.With<Rigidbody>();
			GameObject fire = Obj("fire", g, false);
			Fly<flyingAttackObject>(fire);
			Fly<followMissile>(g, m => { m.speed = 12f; m.warmUpTime = 0.4f; m.childObj = fire; });
		}

		/// <summary>A bomb: it falls, and on the floor its explosion (a template of its own) goes off for a moment.</summary>
		static GameObject Bomber(GameObject owner, string name)
		{
			GameObject g = Template(owner, name, 0.3f, 0.3f, 0.3f, false);
			g.With<Rigidbody>();
			GameObject blast = Template(g, "explosion", 2.5f, 2f, 2f);
			Fly<flyingAttackObject>(blast, f => f.childObj = Obj("fire", blast));
			g.With<bomb>(b => b.explosionObj = blast);
			return owner;
		}

		/// <summary>A bolt of magic moving straight on by its attack's force.</summary>
		static void Bolt(GameObject owner, string name)
		{
			Fly<flyingAttackObject>(Template(owner, name, 0.15f, 0.4f, 0.6f));
		}

		/// <summary>A magic ball flying straight on, bursting where it hits.</summary>
		static void MagicBall(GameObject owner, string name)
		{
			GameObject g = Template(owner, name, 0.15f, 0.4f, 0.6f);
			GameObject burst = Obj("burst", g, false);
			Fly<flyingAttackObject>(burst);
			Fly<magicProjectile>(g, m => m.explosionObj = burst);
		}

		/// <summary>A spell that stays where it is cast (or moves by its force) and hurts what stands in it.</summary>
		static void Field(GameObject owner, string name)
		{
			Fly<flyingAttackObject>(Template(owner, name, 2f, 1.5f, 1.2f));
		}

		/// <summary>The summoning marker: thrown up, and where it lands on the floor the summons come.</summary>
		static void SummonMarker(GameObject owner, string name)
		{
			GameObject g = Template(owner, name, 0.4f, 0.4f, 0.4f, false);
			g.With<Rigidbody>();
			Fly<summonPoint>(g, s => { s.summonEffect = Obj("effect", g, false); s.summonOffset = new Vector3(0, 1f, 0); });
		}

		/// <summary>The black hole: on the floor in the middle of the view, pulling targets in while its collider is on.</summary>
		static void BlackHole(GameObject owner, string name)
		{
			Fly<blackHole>(Template(owner, name, 3f, 2f, 2f), b => { b.radius = 6f; b.power = 2f; b.targetTags = new[] { "player", "allies" }; });
		}

		/// <summary>A meteor: it lights up where it is cast, then strikes for its collider's time.</summary>
		static void Meteor(GameObject owner, string name)
		{
			GameObject g = Template(owner, name, 2.5f, 3f, 2f);
			Fly<meteor>(g, m => { m.prefab = g; m.childObj = Obj("fireball", g, false); m.startTime = 0.5f; m.endTime = 1f; });
		}

		/// <summary>The thunderstorm: a row of strikes falling at a random point of the stage's attack area.</summary>
		static void Thunder(GameObject owner, string name)
		{
			GameObject g = Obj(name, owner, false);
			g.With<Rigidbody>(r => r.isKinematic = true);
			GameObject strike = Template(g, "strike", 1f, 24f, 1f);
			Fly<magicWall>(strike, m => { m.prefab = strike; m.childObj = Obj("bolt", strike, false); m.endTime = 0.5f; m.deactiveOnly = false; });
			Fly<thunderBolt>(g, t => t.childObj = strike);
		}
	}
}
