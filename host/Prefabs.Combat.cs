// What the playable characters' moves look up on their own object beyond the fighter's body:
// the "reversal" collider a reversal needs, the objects their specials copy from a child of that
// name (the Swordsman's slashes sp1-slash1 and sp1-slash2, effects the Sprite Factory draws; the
// Dwarf's bomb spbomb, which explodes on the floor into its explosion) and the Dwarf's shield
// collider "block", on while it blocks (a pose held as long as the block is), when its "hit"
// collider is off.
using CharController;
using SpriteFactory;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>Adds the named character's combat parts to its fighter object.</summary>
		static void CombatParts(GameObject g)
		{
			SpriteBox(g, "reversal", -0.6f, 0, 1.2f, 2f, true, "reversal");
			if (g.name == "Swordsman")
			{
				SlashEffect(g, "sp1-slash1");
				SlashEffect(g, "sp1-slash2");
			}
			if (g.name == "Dwarf")
			{
				g.GetComponent<SpriteFactory.Sprite>().animations.Add(new SpriteFactory.Sprite.Clip { name = "block", loop = true });
				g.transform.Find("hit").GetComponent<SpriteCollider>().exceptAnimations = new[] { "block", "blockhit" };
				SpriteBox(g, "block", -0.3f, 0, 0.6f, 2f, true, "block", "blockhit");
				Bomb(g);
			}
		}

		/// <summary>A template (off) for an effect sprite an attack creates; its attack data is the default a prefab holds.</summary>
		static void SlashEffect(GameObject g, string name)
		{
			GameObject slash = Obj(name, g, false);
			slash.With<SpriteFactory.Sprite>();
			slash.With<flyingAttackObject>(f => f.attackData = new AttackData());
		}

		/// <summary>
		/// The Dwarf's bomb (off): a small falling body that, touching the floor, sets off its
		/// explosion, a trigger box whose flying attack object reports what it strikes while its
		/// effect is shown.
		/// </summary>
		static void Bomb(GameObject g)
		{
			GameObject shell = Obj("spbomb", g, false);
			shell.With<Rigidbody>();
			shell.With<BoxCollider>(b => b.size = new Vector3(0.3f, 0.3f, 0.3f));
			GameObject explosion = Obj("explosion", shell, false);
			explosion.With<BoxCollider>(b => { b.size = new Vector3(3f, 2.5f, 2f); b.isTrigger = true; });
			explosion.With<flyingAttackObject>(f => { f.attackData = new AttackData(); f.childObj = Obj("effect", explosion); });
			shell.With<bomb>(b => { b.attackData = new AttackData(); b.explosionObj = explosion; });
		}
	}
}
