// The playable characters (myPrefabs/Swordsman, Monk, Dwarf), the player controller and the
// player light, as their prefab files hold them. A fighter is built by Fighter(), which the enemy
// prefabs use too: tagged and on its layer, a Rigidbody of mass 3 (an attack's force is an
// impulse: attack4's (8, 14.5) lifts it a metre), a MeshRenderer and the Sprite Factory
// sprite, whose named colliders are children ("body" the solid body, "hit" where it is struck,
// "fallingBody" its feet, and one per attack, on while the animation of that attack plays) and
// whose locators are child transforms. The sprite's held poses loop; other animations play once.
using System.Collections.Generic;
using CharController;
using SpriteFactory;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Prefabs
	{
		static readonly string[] HeldPoses = { "stand", "walking", "run", "falling", "hitfly", "down", "rescue" };

		[Prefab("myPrefabs/Swordsman")]
		static GameObject Swordsman()
		{
			return Player<swordsman>("Swordsman", "attack1 attack2 attack3 attack4 dodge-attack jump-attack1 jump-attack2 "
				+ "sp-attack1-1 sp-attack1-2 sp-attack2-1 sp-attack2-2 sp-attack2-3 sp-attack2-4 sp-attack3-1 sp-attack3-2 sp-attack3-3 sp-attack3-3b");
		}

		[Prefab("myPrefabs/Monk")]
		static GameObject Monk()
		{
			return Player<monk>("Monk", "attack1 attack2 attack3 attack4 attack5 dodge-attack jump-attack1 jump-attack2 "
				+ "sp-attack1 sp-attack2-1 sp-attack2-2 sp-attack2-3 sp-attack2-4 sp-attack3-1 sp-attack3-1b sp-attack3-2");
		}

		[Prefab("myPrefabs/Dwarf")]
		static GameObject Dwarf()
		{
			return Player<dwarf>("Dwarf", "attack1 attack2 attack3 attack4 counter dodge-attack jump-attack1 jump-attack2 "
				+ "sp-attack1-1 sp-attack2-1 sp-attack2-2 sp-attack2-3 sp-attack2-4 sp-attack3-1 sp-attack3-2 sp-attack3-3 sp-attack3-4");
		}

		/// <summary>A playable character: the fighter with its class, sounds and effects.</summary>
		static GameObject Player<T>(string name, string attacks) where T : player
		{
			GameObject g = Fighter(name, "player", "player", attacks.Split(' '), "runDust", "throwItem", "blockflash", "GunFire1");
			T p = g.With<T>();
			p.defaultFaceDirection = ImageFaceDirection.DirectionLeft;
			p.animator = g.GetComponent<SpriteFactory.Sprite>();
			Sounds(p, 20);
			ThrowPoses(g);
			CombatParts(g);
			return g;
		}

		/// <summary>
		/// A fighter's object as the scripts look it up. An attack collider sits in front of the
		/// body (the sprite faces left until flipped) and is on while the animation of its name
		/// plays; a special's part "sp-attack2-3" plays within "sp-attack2".
		/// </summary>
		public static GameObject Fighter(string name, string tag, string layer, IEnumerable<string> attacks, params string[] locators)
		{
			GameObject g = Obj(name);
			g.tag = tag;
			g.layer = LayerMask.NameToLayer(layer);
			g.With<Rigidbody>(r => { r.freezeRotation = true; r.mass = 3f; });
			g.With<MeshRenderer>();
			SpriteFactory.Sprite sprite = g.With<SpriteFactory.Sprite>();
			foreach (string pose in HeldPoses) sprite.animations.Add(new SpriteFactory.Sprite.Clip { name = pose, loop = true });
			SpriteBox(g, "body", 0, 0, 0.8f, 2f, false);
			SpriteBox(g, "hit", 0, 0, 0.8f, 2f, true);
			SpriteBox(g, "fallingBody", 0, -0.9f, 0.8f, 0.2f, true);
			foreach (string attack in attacks)
			{
				string[] parts = attack.Split('-');
				string animation = parts.Length == 3 && attack.StartsWith("sp-") ? parts[0] + "-" + parts[1] : attack;
				SpriteBox(g, attack, -1f, 0, 1.4f, 1.6f, true, animation);
			}
			foreach (string locator in locators) sprite.locators.Add(Obj(locator, g).At(0, -0.9f, 0).transform);
			return g;
		}

		static void SpriteBox(GameObject fighter, string name, float x, float y, float w, float h, bool trigger, params string[] animations)
		{
			GameObject g = Obj(name, fighter);
			g.layer = fighter.layer;
			g.transform.localPosition = new Vector3(x, y, 0);
			g.With<BoxCollider>(b => { b.size = new Vector3(w, h, 1.2f); b.isTrigger = trigger; });
			g.With<SpriteCollider>(c => c.animations = animations);
		}

		/// <summary>The fighter's sound clips and particle effects, indexed by its attack data.</summary>
		public static void Sounds(MainControl c, int count)
		{
			c.audioClip = new AudioClip[count];
			c.particleEffects = new GameObject[8];
			for (int i = 0; i < count; i++) c.audioClip[i] = Resources.Load<AudioClip>("Sound/" + c.name + i);
			GameObject fx = Obj("effect");
			fx.With<ParticleSystem>();
			for (int i = 0; i < c.particleEffects.Length; i++) c.particleEffects[i] = fx;
		}

		[Prefab("myPrefabs/playerController")]
		static GameObject PlayerController()
		{
			GameObject g = Obj("playerController");
			g.With<playerController>();
			return g;
		}

		[Prefab("myPrefabs/CharLight")]
		static GameObject CharLight()
		{
			GameObject g = Obj("CharLight");
			g.With<Light>();
			return g;
		}
	}
}
