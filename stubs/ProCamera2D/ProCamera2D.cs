// Stand-in for ProCamera2D (the camera follow asset): ProCamera2D follows its targets,
// ProCamera2DNumericBoundaries bounds it, ProCamera2DShake shakes it and
// ProCamera2DTransitionsFX fades the view in and out. Nothing is drawn.
// Each LateUpdate the camera moves its x (FollowHorizontal) and y (FollowVertical) a fraction
// (FollowSpeed per second) toward the targets' centre (y plus OffsetY), each target weighted by
// its influence, then keeps y inside the numeric boundaries of its object when it has them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	[Serializable]
	public class CameraTarget
	{
		public Transform TargetTransform;
		public float TargetInfluenceH = 1f;
		public float TargetInfluenceV = 1f;
	}

	public class ProCamera2D : MonoBehaviour
	{
		public List<CameraTarget> CameraTargets = new List<CameraTarget>();
		public bool FollowHorizontal = true;
		public bool FollowVertical = true;
		public float OffsetY;
		public float FollowSpeed = 5f;

		public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH, float targetInfluenceV, float duration)
		{
			CameraTarget t = new CameraTarget { TargetTransform = targetTransform, TargetInfluenceH = targetInfluenceH, TargetInfluenceV = targetInfluenceV };
			CameraTargets.Add(t);
			return t;
		}

		public void RemoveCameraTarget(Transform targetTransform) { CameraTargets.RemoveAll(t => t.TargetTransform == targetTransform); }

		/// <summary>Puts the camera at its goal at once.</summary>
		public void Reset() { Follow(1f); }

		void LateUpdate() { Follow(Mathf.Clamp01(FollowSpeed * Time.deltaTime)); }

		void Follow(float fraction)
		{
			float x = 0f, y = 0f, wx = 0f, wy = 0f;
			foreach (CameraTarget t in CameraTargets)
			{
				if (t.TargetTransform == null) continue;
				Vector3 p = t.TargetTransform.position;
				x += p.x * t.TargetInfluenceH; wx += t.TargetInfluenceH;
				y += p.y * t.TargetInfluenceV; wy += t.TargetInfluenceV;
			}
			Vector3 pos = transform.position;
			if (FollowHorizontal && wx > 0f) pos.x = Mathf.Lerp(pos.x, x / wx, fraction);
			if (FollowVertical && wy > 0f) pos.y = Mathf.Lerp(pos.y, y / wy + OffsetY, fraction);
			ProCamera2DNumericBoundaries bounds = GetComponent<ProCamera2DNumericBoundaries>();
			if (bounds != null && bounds.enabled) pos.y = Mathf.Clamp(pos.y, bounds.BottomBoundary, bounds.TopBoundary);
			transform.position = pos;
		}
	}

	public class ProCamera2DNumericBoundaries : MonoBehaviour
	{
		public float TopBoundary = 10f;
		public float BottomBoundary = -10f;
	}

	/// <summary>Shakes the camera's rotation about z for ShakeTime seconds, fading out, then puts back the original rotation.</summary>
	public class ProCamera2DShake : MonoBehaviour
	{
		public static ProCamera2DShake Instance { get; private set; }
		public float ShakeTime = 0.3f;
		public float ShakeAngle = 2f;
		public string lastPreset;
		Quaternion original = Quaternion.identity;
		float left;

		void Awake() { Instance = this; original = transform.localRotation; }
		void OnDestroy() { if (Instance == this) Instance = null; }

		public void setOriginalRotation(Quaternion rotation) { original = rotation; }

		public void Shake(string presetName)
		{
			lastPreset = presetName;
			left = ShakeTime;
		}

		void LateUpdate()
		{
			if (left <= 0f) return;
			left -= Time.deltaTime;
			float angle = left > 0f ? ShakeAngle * (left / ShakeTime) * Mathf.Sin(left * 60f) : 0f;
			transform.localRotation = original * Quaternion.Euler(0f, 0f, angle);
		}
	}

	/// <summary>Fades the view: Cover goes from 1 (covered) to 0 on enter and from 0 to 1 on exit, over the duration.</summary>
	public class ProCamera2DTransitionsFX : MonoBehaviour
	{
		public float DurationEnter = 0.5f;
		public float DurationExit = 0.5f;
		public float Cover;
		float from, to, duration, elapsed = -1f;

		public void TransitionEnter() { Begin(1f, 0f, DurationEnter); }
		public void TransitionExit() { Begin(Cover, 1f, DurationExit); }

		void Begin(float a, float b, float d) { from = a; to = b; duration = d; elapsed = 0f; Cover = a; }

		void Update()
		{
			if (elapsed < 0f) return;
			elapsed += Time.deltaTime;
			Cover = duration > 0f ? Mathf.Lerp(from, to, elapsed / duration) : to;
			if (elapsed >= duration) elapsed = -1f;
		}
	}
}
