// The enemies, bosses and allies (myPrefabs/NAME, as stage data and summons name them), one per
// AI class, plus the debug scene's myPrefabs/enemy, ally and boss. Each is a Fighter() of its
// faction with its class: the attack colliders its attack data names (COLLIDER@ANIMATION when the
// collider is on during another animation than its own name), the locators it fires from, the
// objects it throws or casts as children found by name (templates, kept off), and frame events
// its class listens for (ANIMATION:FRAME:EVENT). Those whose class takes its attack range from a
// child "BaseAttackRange" get one reaching in front of them: a sword's reach, or a shooter's range.
using System.Collections.Generic;
using System.Linq;
using CharController;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Prefabs
	{
		const string Melee = "attack1 attack2 attack3 ";
		/// <summary>How far in front a sword reaches: the range box of a fighter that takes it from its child stays inside its attack collider's reach.</summary>
		const float Reach = 1.6f;
		/// <summary>How far in front a shooter shoots from: inside closestDistant (7.5), so it stands and shoots instead of wandering off.</summary>
		const float Shot = 6f;

		[Prefab("myPrefabs/soldier1")] static GameObject Soldier1() { return Enemy<soldier1AI>("soldier1", "attack1 attack2"); }
		[Prefab("myPrefabs/soldier2")] static GameObject Soldier2() { return Enemy<soldier2AI>("soldier2", Melee + "sp-attack1"); }
		[Prefab("myPrefabs/soldier2Elite")] static GameObject Soldier2Elite() { return Enemy<soldier2EliteAI>("soldier2Elite", Melee + "sp-attack1"); }
		[Prefab("myPrefabs/soldier3")] static GameObject Soldier3() { return Enemy<soldier3AI>("soldier3", Melee); }
		[Prefab("myPrefabs/soldierCaptain")] static GameObject SoldierCaptain() { return Enemy<soldierCaptainAI>("soldierCaptain", Melee + "sp-attack1"); }
		[Prefab("myPrefabs/shieldSoldier")] static GameObject ShieldSoldier() { return Enemy<shieldSoldierAI>("shieldSoldier", Melee + "sp-attack1 sp-attack1End", "runDust"); }
		[Prefab("myPrefabs/skeleton")] static GameObject Skeleton() { return Events(Enemy<skeletonAI>("skeleton", Melee + "dodge"), "attack1:5:dodge"); }
		[Prefab("myPrefabs/Skeleton1")] static GameObject Skeleton1() { return Enemy<skeleton1AI>("Skeleton1", Melee + "sp-attack1"); }
		[Prefab("myPrefabs/skeleton1Elite")] static GameObject Skeleton1Elite() { return Enemy<skeleton1EliteAI>("skeleton1Elite", Melee + "sp-attack1"); }
		[Prefab("myPrefabs/skeleton2")] static GameObject Skeleton2() { return Enemy<skeleton2AI>("skeleton2", Melee + "sp-attack1 sp-attack1End", "runDust"); }
		[Prefab("myPrefabs/redSkeleton")] static GameObject RedSkeleton() { return Events(Enemy<redSkeletonAI>("redSkeleton", Melee + "dodge"), "attack1:5:dodge"); }
		[Prefab("myPrefabs/zombie1")] static GameObject Zombie1() { return Enemy<zombie1AI>("zombie1", Melee + "sp-attack1"); }
		[Prefab("myPrefabs/zombieElite")] static GameObject ZombieElite() { return Enemy<zombieEliteAI>("zombieElite", Melee + "sp-attack1"); }
		[Prefab("myPrefabs/zombieDog")] static GameObject ZombieDog() { return Enemy<zombieDogAI>("zombieDog", Melee + "sp-attack1 sp-attack1-end"); }
		[Prefab("myPrefabs/ghost")] static GameObject Ghost() { return Enemy<ghostAI>("ghost", Melee + "sp-attack1"); }
		[Prefab("myPrefabs/assassin")] static GameObject Assassin() { return Enemy<assassinAI>("assassin", Melee + "sp-attack1 sp-attack1-end"); }
		[Prefab("myPrefabs/assassinElite")] static GameObject AssassinElite() { return Enemy<assassinEliteAI>("assassinElite", Melee + "sp-attack1 sp-attack1-end sp-attack2Start sp-attack2 sp-attack2End"); }
		[Prefab("myPrefabs/heretic")] static GameObject Heretic() { return Enemy<hereticAI>("heretic", Melee + "sp-attack1", "runDust"); }
		[Prefab("myPrefabs/darkMonk")] static GameObject DarkMonk() { return Enemy<darkMonkAI>("darkMonk", Melee + "attack4 sp-attack1 sp-attack2"); }
		[Prefab("myPrefabs/samurai")] static GameObject Samurai() { return Enemy<samuraiAI>("samurai", Melee + "sp-attack1 sp-attack2 sp-attack3"); }
		[Prefab("myPrefabs/knight")] static GameObject Knight() { return Enemy<knightAI>("knight", Melee + "run sp-attack1-1 sp-attack1-2 sp-attack3"); }
		[Prefab("myPrefabs/greatSwordsMan")] static GameObject GreatSwordsMan() { return Events(Enemy<greatSwordsManAI>("greatSwordsMan", Melee + "sp-attack1-1 sp-attack1-2 sp-attack1-3 sp-attack2"), "sp-attack1:5:SP1End"); }
		[Prefab("myPrefabs/ghoul")] static GameObject Ghoul() { return Ranged(Enemy<ghoulAI>("ghoul", Melee + "run jump sp-attack1-1 sp-attack1-2 sp-attack3"), Reach); }
		[Prefab("myPrefabs/butcher")] static GameObject Butcher() { return Enemy<butcher>("butcher", Melee + "sp-attack1-1 sp-attack1-2 sp-attack2 sp-attack2Bounce@sp-attack2End sp-attack3"); }
		[Prefab("myPrefabs/Demon")] static GameObject Demon() { return Ranged(Enemy<DemonAI>("Demon", Melee + "sp-attack1 sp-attack2Start sp-attack2 sp-attack2End"), Reach); }

		[Prefab("myPrefabs/Lord")]
		static GameObject Lord()
		{
			GameObject g = Ranged(Enemy<lordAI>("Lord", "attack1 attack3 sp-attack1 sp-attack2 sp-attack2End sp-attack3 sp-attack3End", "GunFire1"), Reach);
			Arrow(g, "bullet");
			return Events(g, "attack2:2:GunFire sp-attack3:3:SP3GunFire");
		}

		[Prefab("myPrefabs/archer")] static GameObject Archer() { return Ranged(Shooter<archerAI>("archer", "", "attack1"), Shot); }
		[Prefab("myPrefabs/skeleton3")] static GameObject Skeleton3() { return Ranged(Bomber(Shooter<skeleton3AI>("skeleton3", "sp-attack1", "attack1"), "bomb"), Shot); }
		[Prefab("myPrefabs/bombSoldier")] static GameObject BombSoldier() { return Bomber(Enemy<bombSoldierAI>("bombSoldier", ""), "bomb"); }

		[Prefab("myPrefabs/elf")]
		static GameObject Elf()
		{
			GameObject g = Ranged(Shooter<elfAI>("elf", Melee + "backflip sp-attack1a@sp-attack1 sp-attack1b@sp-attack1 sp-attack1c@sp-attack1 sp-attack2a@sp-attack2 sp-attack2b@sp-attack2 sp-attack2c@sp-attack2", "arrow", "sp2Release"), Shot);
			Arrow(g, "flameArrow");
			return g;
		}

		[Prefab("myPrefabs/sorceress")]
		static GameObject Sorceress()
		{
			GameObject g = Ranged(Enemy<sorceressAI>("sorceress", "", "magicEmit"), Shot);
			MagicBall(g, "attack1");
			Field(g, "sp-attack1");
			return g;
		}

		[Prefab("myPrefabs/hereticMage")] static GameObject HereticMage() { return Caster<hereticMageAI>("hereticMage"); }
		[Prefab("myPrefabs/hereticMageMaster")] static GameObject HereticMageMaster() { return Caster<hereticMageMasterAI>("hereticMageMaster"); }

		/// <summary>The warlock: missiles from magicEmit, the summoning marker, the fire ring, the black hole, meteors and the thunderstorm.</summary>
		[Prefab("myPrefabs/warlock")]
		static GameObject Warlock()
		{
			GameObject g = Enemy<warlockAI>("warlock", "", "magicEmit");
			Missile(g, "attack1");
			SummonMarker(g, "sp-attack1");
			Field(g, "FireRing");
			BlackHole(g, "BlackHole");
			Meteor(g, "Meteor");
			Thunder(g, "ThunderStorm");
			return Events(g, "attack1:2:moreMissile");
		}

		[Prefab("myPrefabs/alliesSoldier1")] static GameObject AlliesSoldier1() { return Ally<alliesSoldier1AI>("alliesSoldier1", "attack1 attack2"); }
		[Prefab("myPrefabs/alliesSoldier2")] static GameObject AlliesSoldier2() { return Ally<alliesSoldier2AI>("alliesSoldier2", Melee + "sp-attack1"); }

		[Prefab("myPrefabs/alliesArcher")]
		static GameObject AlliesArcher()
		{
			GameObject g = Ranged(Ally<alliesArcherAI>("alliesArcher", "", "arrowRelease"), Shot);
			Arrow(g, "attack1");
			return g;
		}

		/// <summary>
		/// The castle wall's archers, no fighter but a wall: the points "0" to "2" its stage hands
		/// it and the flaming arrow they loose; no sprite (its Start never looks one up, and its hits
		/// take no hit action without one), and it stands on the ground and never dodges (what its
		/// hits ask of the one who struck).
		/// </summary>
		[Prefab("myPrefabs/wallAttacker")]
		static GameObject WallAttacker()
		{
			GameObject g = Obj("wallAttacker");
			for (int i = 0; i < 3; i++) Obj(i.ToString(), g).At(i - 1f, 3f, 0);
			Arrow(g, "flameArrow");
			wallAttacker wall = g.With<wallAttacker>(w => { w.attackPoints = new List<GameObject>(); w.grounded = true; w.characterData.dodgeEnable = false; });
			Sounds(wall, 12);
			return g;
		}

		/// <summary>
		/// The debug scene's plain enemy, ally and boss. Nothing loads their level, so they carry
		/// their stats (their classes' initBaseData values) and their dodge off as their files do.
		/// </summary>
		[Prefab("myPrefabs/enemy")] static GameObject DebugEnemy() { return Stats(Enemy<enemyBaseAI>("enemy", Melee), 30, 8, 0, 5); }

		static GameObject Stats(GameObject g, int hp, int str, int def, int exp)
		{
			CharacterControl c = g.GetComponent<EnemyAI1>().characterData;
			c.level = 1;
			c.hp = c.maxHp = hp;
			c.STR = str;
			c.DEF = def;
			c.exp = exp;
			c.dodgeEnable = false;
			return g;
		}

		/// <summary>The debug ally carries its own status bar, which btnCreateAllies colours green.</summary>
		[Prefab("myPrefabs/ally")]
		static GameObject DebugAlly()
		{
			GameObject g = Stats(Ally<alliesBaseAI>("ally", Melee), 45, 8, 0, 5);
			GameObject bar = Obj("healthBar", g, false);
			bar.transform.localPosition = new Vector3(0, 1.3f, 0);
			GameObject canvas = Obj("canvasHealthBar", bar);
			foreach (string part in new[] { "hpbg", "damagePoint", "healthPoint" })
				Obj(part, canvas).With<RectTransform>(r => r.sizeDelta = new Vector2(1f, 0.1f)).gameObject.With<UnityEngine.UI.Image>();
			g.GetComponent<EnemyAI1>().healthBar = bar;
			return g;
		}

		/// <summary>The boss btnCreateBoss spawns: it sets four attacks on the prefab's data before the boss starts.</summary>
		[Prefab("myPrefabs/boss")]
		static GameObject DebugBoss()
		{
			GameObject g = Stats(Enemy<enemyEliteAI>("boss", Melee + "attack4"), 50, 9, 1, 8);
			foreach (string attack in (Melee + "attack4").Trim().Split(' ')) g.GetComponent<EnemyAI1>().characterData.attackDatas.Add(new AttackData { name = attack });
			return g;
		}

		/// <summary>
		/// An enemy of class T: the fighter on the enemies' layer, its sounds and effects, and the
		/// attack range box's reach for classes that size it from attackRange.
		/// </summary>
		static GameObject Enemy<T>(string name, string attacks, params string[] locators) where T : EnemyAI1
		{
			GameObject g = Fighter(name, "enemy", "enemies", new string[0], locators);
			// What is thrown or cast leaves from the hands, in front; the dust rises at the feet.
			foreach (Transform t in g.GetComponent<SpriteFactory.Sprite>().locators)
				if (t.name != "runDust") t.localPosition = new Vector3(-0.6f, 0.3f, 0);
			foreach (string attack in attacks.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = attack.Split('@');
				string[] words = parts[0].Split('-');
				string animation = parts.Length > 1 ? parts[1] : words.Length == 3 && words[2] != "end" ? words[0] + "-" + words[1] : parts[0];
				SpriteBox(g, parts[0], -1f, 0, 1.4f, 1.6f, true, animation);
			}
			T ai = g.With<T>();
			ai.spAttackRangeBoxs = new List<GameObject>();
			ai.attackRange = 2.3f;
			ai.attackRangeY = 1f;
			ai.attackRangeZ = 0.2f;
			Sounds(ai, 12);
			return g;
		}

		static GameObject Ally<T>(string name, string attacks, params string[] locators) where T : EnemyAI1
		{
			GameObject g = Enemy<T>(name, attacks, locators);
			g.tag = "allies";
			g.layer = LayerMask.NameToLayer("allies");
			return g;
		}

		/// <summary>An archer: its arrow loosed from arrowRelease (and the other locators it names).</summary>
		static GameObject Shooter<T>(string name, string attacks, string arrow, params string[] locators) where T : EnemyAI1
		{
			GameObject g = Enemy<T>(name, attacks, new[] { "arrowRelease" }.Concat(locators).ToArray());
			Arrow(g, arrow);
			return g;
		}

		static GameObject Caster<T>(string name) where T : EnemyAI1
		{
			GameObject g = Ranged(Enemy<T>(name, "sp-attack1", "magicEmit"), Shot);
			Bolt(g, "attack1");
			return Events(g, "sp-attack1:3:castSP1Buff");
		}

		/// <summary>
		/// The child "BaseAttackRange" a class takes its range from: a trigger reaching length in
		/// front of it (the side it faces before its first flip), reporting to its AI as the box the
		/// enemy makes in Start does.
		/// </summary>
		static GameObject Ranged(GameObject g, float length)
		{
			GameObject box = Obj("BaseAttackRange", g);
			box.transform.SetSiblingIndex(0);
			box.tag = "rangeDetector";
			box.transform.localPosition = new Vector3(-length / 2, 0, 0);
			box.With<enemyTriggerHitReporter>(r => { r.triggerName = "BaseAttackRange"; r.attackName = "attack1"; });
			box.With<Rigidbody>(r => r.isKinematic = true);
			box.With<BoxCollider>(b => { b.size = new Vector3(length, 2f, 0.3f); b.isTrigger = true; });
			return g;
		}

		/// <summary>Frame events: "ANIMATION:FRAME:EVENT" each, sent when that frame of the animation starts.</summary>
		static GameObject Events(GameObject g, string events)
		{
			SpriteFactory.Sprite sprite = g.GetComponent<SpriteFactory.Sprite>();
			foreach (string e in events.Split(' '))
			{
				string[] p = e.Split(':');
				SpriteFactory.Sprite.Clip clip = sprite.animations.Find(c => c.name == p[0]);
				if (clip == null) sprite.animations.Add(clip = new SpriteFactory.Sprite.Clip { name = p[0] });
				clip.events.Add(new SpriteFactory.Sprite.FrameEvent { frameIndex = int.Parse(p[1]), eventString = p[2] });
			}
			return g;
		}
	}
}
