// Stand-in for Sprite Factory's animated sprite (SpriteFactory.Sprite): named animations, frame
// events, pause, flip, locators and the sprite's named colliders. Nothing is drawn.
// The rule for time: an animation has a number of frames (listed in `animations`; a name not
// listed gets defaultFrameCount frames) shown at frameRate frames per second of game time, times
// playbackSpeed. When its last frame is done it stops (IsAnimationPlaying turns false) unless it
// loops, and the default animation plays again; listed animations loop by their flag, the default
// animation always loops.
// Play(name) leaves an animation that is already playing running; Play(name, true) restarts it.
// Starting an animation ends a pause.
// Each frame that starts sends "OnSpriteFrameStart" with its FrameEvent (listed per animation) to
// the sprite's object. Locators are the child transforms in `locators`; colliders are the
// children carrying a SpriteCollider (see SpriteCollider.cs). FlipX mirrors both along x.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace SpriteFactory
{
	public class Sprite : MonoBehaviour
	{
		[Serializable]
		public class FrameEvent
		{
			public int frameIndex;
			public string eventString;
			public string animationName;
		}

		[Serializable]
		public class Clip
		{
			public string name;
			public int frameCount = 6;
			public bool loop;
			public List<FrameEvent> events = new List<FrameEvent>();
		}

		/// <summary>The sprite's material: its colour and the name of its material set.</summary>
		[Serializable]
		public class MaterialSet
		{
			public string name = "";
			public Color color = Color.white;
			public Color GetColor(string property) { return color; }
			public void SetColor(string property, Color value) { color = value; }
			public void ChangeMaterialSet(string setName) { name = setName; }
		}

		public List<Clip> animations = new List<Clip>();
		public string defaultAnimation = "stand";
		public int defaultFrameCount = 6;
		public float frameRate = 12f;
		public float playbackSpeed = 1f;
		public List<Transform> locators = new List<Transform>();
		public MaterialSet spriteMaterial = new MaterialSet();

		int clipIndex = -1, frame, plays;
		bool playing, paused, frameSent, flipped;
		float clock, pauseLeft;

		public string currentAnimation { get { return clipIndex < 0 ? "" : animations[clipIndex].name; } }
		public int currentAnimationIndex { get { return clipIndex; } }
		public int currentFrameIndex { get { return frame; } }
		public bool isPaused { get { return paused; } }
		public bool isFlippedX { get { return flipped; } }
		public bool isActive { get { return isActiveAndEnabled; } }
		public bool isVisible { get { return isActiveAndEnabled; } }

		public void Play(string name) { Play(name, false); }
		public void Play(string name, bool restart)
		{
			if (!restart && IsAnimationPlaying(name)) return;
			PlayAtFrame(name, 0);
		}
		public void PlayDefaultAnimation() { Play(defaultAnimation); }
		public void PlayAtFrame(string name, int frameIndex)
		{
			clipIndex = animations.FindIndex(c => c.name == name);
			if (clipIndex < 0)
			{
				animations.Add(new Clip { name = name, frameCount = defaultFrameCount, loop = name == defaultAnimation });
				clipIndex = animations.Count - 1;
			}
			frame = Mathf.Clamp(frameIndex, 0, animations[clipIndex].frameCount - 1);
			playing = true;
			paused = false;
			pauseLeft = 0f;
			frameSent = false;
			clock = 0f;
			plays++;
		}
		public bool IsAnimationPlaying(string name) { return playing && currentAnimation == name; }
		public int[] GetAnimationFrameCounts() { return animations.ConvertAll(c => c.frameCount).ToArray(); }

		public void Pause() { paused = true; pauseLeft = float.PositiveInfinity; }
		public void Pause(float seconds) { paused = true; pauseLeft = seconds; }
		public void Unpause() { paused = false; pauseLeft = 0f; }

		public void FlipX()
		{
			flipped = !flipped;
			foreach (SpriteCollider c in Colliders()) Mirror(c.transform);
			foreach (Transform t in locators) if (t != null) Mirror(t);
		}
		static void Mirror(Transform t) { Vector3 p = t.localPosition; t.localPosition = new Vector3(-p.x, p.y, p.z); }

		public Transform GetLocator(string name) { return locators.Find(t => t != null && t.name == name); }
		public ColliderInfo GetCollider(string name)
		{
			SpriteCollider c = Colliders().Find(x => x.name == name);
			return c == null ? null : new ColliderInfo(c);
		}
		public void ChangeMaterialSet(string setName) { spriteMaterial.ChangeMaterialSet(setName); }

		/// <summary>The sprite colliders under this sprite (not those of a sprite below it).</summary>
		internal List<SpriteCollider> Colliders()
		{
			List<SpriteCollider> list = new List<SpriteCollider>();
			foreach (SpriteCollider c in GetComponentsInChildren<SpriteCollider>(true))
				if (c.GetComponentInParent<Sprite>() == this) list.Add(c);
			return list;
		}

		void Start() { if (clipIndex < 0) PlayDefaultAnimation(); }

		void Update()
		{
			if (paused && (pauseLeft -= Time.deltaTime) <= 0f) Unpause();
			if (!playing || paused) return;
			int run = plays;
			if (!frameSent) { frameSent = true; SendFrame(); if (run != plays) return; }
			clock += Time.deltaTime * frameRate * playbackSpeed;
			while (playing && clock >= 1f)
			{
				clock -= 1f;
				Clip clip = animations[clipIndex];
				if (frame + 1 < clip.frameCount) frame++;
				else if (clip.loop) frame = 0;
				else { playing = false; if (clip.name != defaultAnimation) PlayDefaultAnimation(); break; }
				SendFrame();
				if (run != plays) return;
			}
		}

		void SendFrame()
		{
			Clip clip = animations[clipIndex];
			foreach (FrameEvent e in clip.events.ToArray())
				if (e.frameIndex == frame)
				{
					e.animationName = clip.name;
					gameObject.SendMessage("OnSpriteFrameStart", e, SendMessageOptions.DontRequireReceiver);
				}
		}

		// ---- the colliders' touch test, once per fixed step for every enabled sprite ----
		static readonly List<Sprite> enabledSprites = new List<Sprite>();
		static Sprite() { Engine.FixedStep += Step; }
		void OnEnable() { if (!enabledSprites.Contains(this)) enabledSprites.Add(this); }
		void OnDisable() { enabledSprites.Remove(this); }

		static void Step(float dt)
		{
			if (enabledSprites.Count == 0) return;
			foreach (Sprite s in enabledSprites.ToArray())
				foreach (SpriteCollider c in s.Colliders())
				{
					BoxCollider b = c.GetComponent<BoxCollider>();
					if (b != null) b.enabled = c.isOn;
				}
			List<BoxCollider> boxes = new List<BoxCollider>(FindObjectsOfType<BoxCollider>());
			boxes.RemoveAll(b => !b.enabled);
			foreach (Sprite s in enabledSprites.ToArray())
				if (s.isActiveAndEnabled)
					foreach (SpriteCollider c in s.Colliders()) c.Touch(s, boxes);
		}
	}
}
