// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition, TweenScale, TweenTransform):
// while enabled, a tween moves its factor towards 1 (forward) or 0 (reverse) each frame by the
// frame's time over its duration (unscaled time when ignoreTimeScale), applies the value between
// from and to, and at the end disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor, direction = 1f;

	void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		factor = Mathf.Clamp01(factor + direction * (duration > 0f ? dt / duration : 1f));
		Sample(factor);
		if ((direction > 0f && factor >= 1f) || (direction < 0f && factor <= 0f))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void Sample(float f);

	public void Play() { Play(true); }
	public void Play(bool forward) { direction = forward ? 1f : -1f; enabled = true; }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	/// <summary>Plays back the other way from where it is (forward when at the start).</summary>
	public void Toggle() { direction = factor > 0f ? -direction : 1f; enabled = true; }

	/// <summary>The tween of type T on go (added when missing), restarted from the beginning.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.factor = 0f;
		tween.direction = 1f;
		tween.enabled = true;
		return tween;
	}
}

/// <summary>Fades the widget or panel on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Sample(float f)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, f);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public bool worldSpace;
	protected override void Sample(float f)
	{
		Vector3 p = Vector3.Lerp(from, to, f);
		if (worldSpace) transform.position = p; else transform.localPosition = p;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	/// <summary>Scales go from its present scale to scale over duration seconds.</summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

/// <summary>Moves, turns and scales its object from one transform's place to another's.</summary>
public class TweenTransform : UITweener
{
	public Transform from, to;
	protected override void Sample(float f)
	{
		if (from == null || to == null) return;
		transform.position = Vector3.Lerp(from.position, to.position, f);
		transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, f);
		transform.localScale = Vector3.Lerp(from.localScale, to.localScale, f);
	}
}
