// Stand-in for Sprite Factory's sprite colliders (SpriteCollider with its CollisionData,
// ColliderInfo, CollisionType) and its SpriteCamera component.
// A sprite collider is a child object of the sprite holding a BoxCollider and a SpriteCollider;
// its name is the collider's name (put its offset in the child's position, FlipX mirrors that).
// It is on while one of its `animations` plays (always when the list is empty) and none of its
// `exceptAnimations` plays; its BoxCollider is enabled only while it is on. Each fixed step, an
// on collider that starts to overlap an enabled BoxCollider outside its sprite (an off sprite
// collider does not count) sends "OnTriggerEnterSprite" with a CollisionData to the sprite's
// object, once per overlap.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpriteFactory
{
	public enum CollisionType { Base, TagHit }

	public class SpriteCollider : Component
	{
		public class CollisionData
		{
			public string spriteColliderName;
			public int frameIndex;
			public string spriteTag;
			public string otherColliderName;
			public object objectValue;
			public CollisionType collisionType;
			public bool isExit;

			public CollisionData(string spriteColliderName, int frameIndex, string spriteTag, string otherColliderName,
				object objectValue, CollisionType collisionType, bool isExit)
			{
				this.spriteColliderName = spriteColliderName;
				this.frameIndex = frameIndex;
				this.spriteTag = spriteTag;
				this.otherColliderName = otherColliderName;
				this.objectValue = objectValue;
				this.collisionType = collisionType;
				this.isExit = isExit;
			}

			/// <summary>The object of the collider (or object) that was touched.</summary>
			public GameObject otherColliderGameObject
			{
				get { return objectValue is Component ? ((Component)objectValue).gameObject : objectValue as GameObject; }
			}
		}

		public string[] animations = new string[0];
		public string[] exceptAnimations = new string[0];
		[NonSerialized] List<Collider> touching = new List<Collider>();

		internal bool isOn
		{
			get
			{
				Sprite s = GetComponentInParent<Sprite>();
				if (s == null || !s.isActiveAndEnabled || !gameObject.activeInHierarchy) return false;
				return (animations.Length == 0 || Array.Exists(animations, s.IsAnimationPlaying)) && !Array.Exists(exceptAnimations, s.IsAnimationPlaying);
			}
		}

		internal void Touch(Sprite sprite, List<BoxCollider> boxes)
		{
			BoxCollider mine = GetComponent<BoxCollider>();
			if (mine == null || !mine.enabled) { touching.Clear(); return; }
			Bounds b = mine.bounds;
			List<Collider> now = boxes.FindAll(o => !o.transform.IsChildOf(sprite.transform) && o.bounds.Intersects(b)).ConvertAll(o => (Collider)o);
			foreach (Collider o in now)
				if (!touching.Contains(o))
					sprite.gameObject.SendMessage("OnTriggerEnterSprite",
						new CollisionData(name, sprite.currentFrameIndex, sprite.tag, o.name, o, CollisionType.Base, false),
						SendMessageOptions.DontRequireReceiver);
			touching = now;
		}
	}

	/// <summary>What Sprite.GetCollider returns: the named collider's state when asked.</summary>
	public class ColliderInfo
	{
		public readonly string name;
		public readonly Collider collider3D;
		public readonly bool enabled;
		public ColliderInfo(SpriteCollider c) { name = c.name; collider3D = c.GetComponent<Collider>(); enabled = c.isOn; }
	}

	/// <summary>The camera component the sprites are drawn with; nothing is drawn here.</summary>
	public class SpriteCamera : MonoBehaviour { }
}
