// Items. The pickups under items/ (named as the stage's drops and an item's itemName call them):
// recovery balls and the life potion, used at once, and the weapons, scrolls and rings, kept in
// the inventory; the floating name label items/itemText. The thrown or cast forms AttackItem/NAME
// (NAME the item's ItemInfo.name): a player holds an inactive copy of each as a child and copies
// it when throwing; a form has a collider named after each of its attacks, which the hit path
// looks up. They sit on the player layer, as the thrower's own body is not their target.
// Scenes.Crate puts a breakable crate in a stage, which drops an item when broken.
using System.Collections.Generic;
using CharController;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
	public static partial class Prefabs
	{
		[Prefab("items/heal_s")] static GameObject HealS() { return Pickup<healBall_s>("heal_s", "Healing Orb S", ItemType.etcItem); }
		[Prefab("items/heal_m")] static GameObject HealM() { return Pickup<healBall_m>("heal_m", "Healing Orb M", ItemType.etcItem); }
		[Prefab("items/heal_l")] static GameObject HealL() { return Pickup<healBall_l>("heal_l", "Healing Orb L", ItemType.etcItem); }
		[Prefab("items/heal_ll")] static GameObject HealLL() { return Pickup<healBall_ll>("heal_ll", "Healing Orb XL", ItemType.etcItem); }
		[Prefab("items/sp_s")] static GameObject SpS() { return Pickup<spBall_s>("sp_s", "Spirit Orb S", ItemType.etcItem); }
		[Prefab("items/sp_m")] static GameObject SpM() { return Pickup<spBall_m>("sp_m", "Spirit Orb M", ItemType.etcItem); }
		[Prefab("items/sp_l")] static GameObject SpL() { return Pickup<spBall_l>("sp_l", "Spirit Orb L", ItemType.etcItem); }
		[Prefab("items/sp_ll")] static GameObject SpLL() { return Pickup<spBall_ll>("sp_ll", "Spirit Orb XL", ItemType.etcItem); }
		[Prefab("items/lpPotion")] static GameObject LpPotion() { return Pickup<lpPotion>("lpPotion", "Life Potion", ItemType.etcItem); }
		[Prefab("items/axe")] static GameObject Axe() { return Pickup<axeItem>("axe"); }
		[Prefab("items/dagger")] static GameObject Dagger() { return Pickup<daggerItem>("dagger"); }
		[Prefab("items/bomb")] static GameObject Bomb() { return Pickup<bombItem>("bomb"); }
		[Prefab("items/oil")] static GameObject Oil() { return Pickup<oilItem>("oil"); }
		[Prefab("items/FireBallScroll")] static GameObject FireBallScroll() { return Pickup<fireBallItem>("FireBallScroll"); }
		[Prefab("items/iceblastScroll")] static GameObject IceblastScroll() { return Pickup<iceblastScroll>("iceblastScroll"); }
		[Prefab("items/ThunderScroll")] static GameObject ThunderScroll() { return Pickup<thunderScroll>("ThunderScroll"); }
		[Prefab("items/windscroll")] static GameObject WindScroll() { return Pickup<windScroll>("windscroll"); }
		[Prefab("items/MeteorBook")] static GameObject MeteorBook() { return Pickup<meteorBook>("MeteorBook"); }
		[Prefab("items/ProtectionRing")] static GameObject ProtectionRing() { return Pickup<protectionRingItem>("ProtectionRing"); }
		[Prefab("items/HealRing")] static GameObject HealRing() { return Pickup<restoreRingItem>("HealRing"); }

		/// <summary>An item lying on the floor: it lands and rests, and an attack next to it picks it up.</summary>
		static GameObject Pickup<T>(string name, string displayName = null, ItemType type = ItemType.SINGLE) where T : itemBase
		{
			GameObject g = Obj(name);
			g.tag = "item";
			g.With<Rigidbody>(r => r.freezeRotation = true);
			g.With<BoxCollider>(b => b.size = new Vector3(0.6f, 0.6f, 0.6f));
			g.With<MeshRenderer>();
			g.With<AudioSource>(a => a.clip = Resources.Load<AudioClip>("Sound/getItem"));
			g.With<T>(i =>
			{
				i.isPickupItem = i.loadItemLabel = true;
				i.itemType = type;
				i.baseData = new ItemInfo { name = name, displayName = displayName, attackData = new List<AttackData>() };
				i.itemInfo = new CharacterData();
			});
			return g;
		}

		[Prefab("items/itemText")]
		static GameObject ItemText()
		{
			GameObject g = Obj("itemText");
			g.With<TextMeshPro>();
			g.With<spriteAssetChecker>();
			return g;
		}

		/// <summary>
		/// The player's poses for items, the held charge and the release that throws on its third
		/// frame, and the hand the item leaves from (in front, as the sprite faces left unflipped).
		/// </summary>
		static void ThrowPoses(GameObject fighter)
		{
			fighter.transform.Find("throwItem").localPosition = new Vector3(-0.5f, 0.3f, 0f);
			SpriteFactory.Sprite sprite = fighter.GetComponent<SpriteFactory.Sprite>();
			sprite.animations.Add(new SpriteFactory.Sprite.Clip { name = "throwItemCharge", loop = true });
			SpriteFactory.Sprite.Clip release = new SpriteFactory.Sprite.Clip { name = "throwItemRelease" };
			release.events.Add(new SpriteFactory.Sprite.FrameEvent { frameIndex = 2, eventString = "throwItem" });
			sprite.animations.Add(release);
		}

		[Prefab("AttackItem/axe")]
		static GameObject AxeThrown()
		{
			GameObject g = Thrown<flyingAttackObject>("axe", true);
			g.GetComponent<Rigidbody>().mass = 4f;
			Box(g, Vector3.one, true);
			return g;
		}

		[Prefab("AttackItem/dagger")]
		static GameObject DaggerThrown()
		{
			GameObject g = Thrown<dagger>("dagger", true);
			g.With<TrailRenderer>();
			g.GetComponent<dagger>().colliders = new[] { Hitbox(g, "dagger0", Vector3.one * 0.8f), Hitbox(g, "dagger1", Vector3.one * 0.8f) };
			return g;
		}

		[Prefab("AttackItem/bomb")]
		static GameObject BombThrown()
		{
			GameObject g = Thrown<bomb>("bomb", true);
			Box(g, Vector3.one * 0.3f, false);
			g.GetComponent<bomb>().explosionObj = Blast(g, "explosion", new Vector3(3f, 3f, 3f));
			return g;
		}

		/// <summary>The spilt oil catches fire where it lands; what stands in it burns.</summary>
		[Prefab("AttackItem/oilFire")]
		static GameObject OilThrown()
		{
			GameObject g = Thrown<bomb>("oilFire", true);
			Box(g, Vector3.one * 0.3f, false);
			GameObject fire = Blast(g, "fire", new Vector3(3f, 1f, 2f));
			GameObject burn = Buff<FireBurn>(fire, "FireBurn", 3f, null);
			burn.GetComponent<FireBurn>().lightObj = Obj("light", burn).With<Light>().gameObject;
			fire.GetComponent<flyingAttackObject>().buffObj = burn;
			g.GetComponent<bomb>().explosionObj = fire;
			return g;
		}

		/// <summary>The fire ball flies on; what it meets is caught in its explosion.</summary>
		[Prefab("AttackItem/FireBall")]
		static GameObject FireBallCast()
		{
			GameObject g = Thrown<magicProjectile>("FireBall", false);
			Box(g, Vector3.one, true);
			magicProjectile ball = g.GetComponent<magicProjectile>();
			ball.explosionObj = Blast(g, "Explosion", new Vector3(3f, 3f, 3f));
			ball.explosionAttackData = new AttackData("Explosion", 0.1f) { createObjectAttackType = ObjectAttackType.bomb, createObjectLifeTime = 1f, createObjectColliderDuration = 0.2f };
			return g;
		}

		/// <summary>The ice blast freezes what it touches, then every foe near it.</summary>
		[Prefab("AttackItem/iceblast")]
		static GameObject IceblastCast()
		{
			GameObject g = Thrown<buffItemBase>("iceblast", false);
			Box(g, new Vector3(3f, 3f, 3f), true);
			GameObject ice = Buff<frost>(g, "frost", 8f, null);
			ice.GetComponent<frost>().hitEffect = Obj("shatter", ice, false);
			g.GetComponent<buffItemBase>().buffObj = ice;
			return g;
		}

		/// <summary>Bolts strike from the sky one after another in front of the caster.</summary>
		[Prefab("AttackItem/Thunder")]
		static GameObject ThunderCast()
		{
			GameObject g = Thrown<thunderBolt>("Thunder", false);
			g.With<Rigidbody>(r => r.isKinematic = true);
			GameObject bolt = Hitbox(g, "Thunder0", new Vector3(1.2f, 22f, 2f));
			bolt.SetActive(false);
			Magic<magicWall>(bolt).prefab = bolt;
			g.GetComponent<thunderBolt>().childObj = bolt;
			return g;
		}

		/// <summary>A whirlwind, and more of them made one after another further on.</summary>
		[Prefab("AttackItem/whirlwind")]
		static GameObject WhirlwindCast()
		{
			GameObject g = Thrown<whirlwind>("whirlwind", false);
			Magic<flyingAttackObject>(Hitbox(g, "whirlwind0", new Vector3(1.5f, 3f, 2f)));
			GameObject more = Hitbox(g, "more", new Vector3(1.5f, 3f, 2f));
			more.SetActive(false);
			Magic<flyingAttackObject>(more).attackData = new AttackData { createObjectAttackType = ObjectAttackType.windMagic, createObjectLifeTime = 3f, createObjectColliderStart = 0.35f, createObjectColliderDuration = 0.35f };
			GameObject maker = Obj("whirlwindOffset", g);
			maker.With<SM_prefabGenerator>(m => { m.prefabs = new[] { more }; m.count = 4; m.interval = 0.15f; m.offset = new Vector3(1.5f, 0f, 0f); });
			return g;
		}

		/// <summary>A meteor falls where the book is read; its explosion hits around it.</summary>
		[Prefab("AttackItem/Meteor")]
		static GameObject MeteorCast()
		{
			GameObject g = Thrown<meteor>("Meteor", false);
			Magic<meteor>(g).prefab = g;
			Hitbox(g, "MeteorExplosion", new Vector3(6f, 4f, 4f)).With<attackTriggerHitReporter>();
			return g;
		}

		/// <summary>The ring's ward: defence and endurance for its wearer and the allies near.</summary>
		[Prefab("AttackItem/Protection")]
		static GameObject ProtectionCast()
		{
			return Ring("Protection", "ProtectionWard", b => { b.DEF = 10; b.MGR = 10; b.endure = 50; });
		}

		/// <summary>The ring's blessing: health restored each second.</summary>
		[Prefab("AttackItem/HealRing")]
		static GameObject HealRingCast()
		{
			return Ring("HealRing", "HealingBlessing", b => b.hpRestore = 3f);
		}

		/// <summary>A ring's cast: after a moment its buff goes for 30 s to every player and ally near.</summary>
		static GameObject Ring(string name, string buffName, System.Action<BuffBase> set)
		{
			GameObject g = Thrown<buffItemBase>(name, false);
			buffItemBase cast = g.GetComponent<buffItemBase>();
			cast.buffObj = Buff(g, buffName, 30f, set);
			cast.targetTags = new[] { "player", "allies" };
			cast.attackData = new AttackData("RestoreBase", 0.1f) { createObjectAttackType = ObjectAttackType.simple };
			return g;
		}

		/// <summary>An inactive buff object under parent with its own effect, lasting lifeTime.</summary>
		static GameObject Buff<T>(GameObject parent, string name, float lifeTime, System.Action<T> set) where T : BuffBase
		{
			GameObject g = Obj(name, parent, false);
			T buff = g.With<T>();
			buff.lifeTime = lifeTime;
			buff.effect = Obj("effect", g);
			buff.effect.With<ParticleSystem>();
			if (set != null) set(buff);
			return g;
		}

		/// <summary>A magic form's flying object with its effect, which shows while it hits.</summary>
		static T Magic<T>(GameObject g) where T : flyingAttackObject
		{
			T f = g.GetComponent<T>() ?? g.With<T>();
			f.attackData = f.attackData ?? new AttackData();
			f.targetTags = new[] { "enemy", "boss" };
			f.childObj = Obj("effect", g);
			f.childObj.With<ParticleSystem>();
			return f;
		}

		/// <summary>
		/// A thrown or cast form: inactive, on the player layer, with its icon for the item menu,
		/// its T (the attack data comes with the throw) and, when flying, a body that falls.
		/// </summary>
		static GameObject Thrown<T>(string name, bool flying) where T : MonoBehaviour
		{
			GameObject g = Obj(name, null, false);
			g.layer = LayerMask.NameToLayer("player");
			g.With<Image>();
			g.With<MeshRenderer>();
			g.With<AudioSource>();
			if (flying) g.With<Rigidbody>();
			flyingAttackObject f = g.With<T>() as flyingAttackObject;
			if (f != null) { f.attackData = new AttackData(); f.targetTags = new[] { "enemy", "boss" }; }
			return g;
		}

		/// <summary>A box collider on g.</summary>
		internal static void Box(GameObject g, Vector3 size, bool trigger)
		{
			g.With<BoxCollider>(b => { b.size = size; b.isTrigger = trigger; });
		}

		/// <summary>A trigger box named after an attack, under a thrown form.</summary>
		static GameObject Hitbox(GameObject parent, string name, Vector3 size)
		{
			GameObject g = Obj(name, parent);
			g.layer = parent.layer;
			Box(g, size, true);
			return g;
		}

		/// <summary>An inactive blast under a form: a trigger box that hits while its effect shows.</summary>
		static GameObject Blast(GameObject parent, string name, Vector3 size)
		{
			GameObject g = Hitbox(parent, name, size);
			g.SetActive(false);
			Magic<flyingAttackObject>(g);
			return g;
		}
	}

	public static partial class Scenes
	{
		/// <summary>
		/// A crate in the stage's group of breakable objects at x on the floor: struck where it
		/// stands ("hit") until its hp is gone, it breaks and drops drop.
		/// </summary>
		public static void Crate(string name, float x, float z, StageControl.DropItem drop)
		{
			GameObject group = GameObject.Find("BreakableObjects") ?? Obj("BreakableObjects");
			GameObject g = Obj(name, group).At(x, 0.5f, z);
			g.tag = "breakable";
			g.With<Rigidbody>(r => r.freezeRotation = true);
			Prefabs.Box(g, Vector3.one, false);
			Prefabs.Box(Obj("hit", g), Vector3.one, true);
			g.With<AudioSource>(a => a.clip = Resources.Load<AudioClip>("Sound/break"));
			g.With<BreakableObject>();
			g.With<breakableItems>(b =>
			{
				b.SpawnItem = drop;
				b.qty = 1;
				b.dropItemList = new List<breakableItemsInfo>();
				b.characterData = new CharacterControl { maxHp = 5f, name = name };
			});
		}
	}
}
