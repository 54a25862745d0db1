// Stand-in for the homing-missile asset's generic base SmartMissile<TRigidbody, TVector>, which
// the game's SmartMissile2D / SmartMissile3D fill in. Each fixed step, a missile without a target
// (or whose target is gone or out of m_searchRange) looks for one with findNewTarget (targets
// strictly closer than m_targetDistance, which starts at m_searchRange); while it has one it
// steers with goToTarget. Unity's AnimationCurve is not in the engine stand-in yet, so the
// distance influence is a plain linear curve (see DistanceCurve).
using System;
using UnityEngine;

public abstract class SmartMissile<TRigidbody, TVector> : MonoBehaviour where TRigidbody : Component where TVector : struct
{
	/// <summary>A linear curve from `start` at 0 to `end` at 1, clamped: what Evaluate gives the steering.</summary>
	[Serializable]
	public class DistanceCurve
	{
		public float start = 0f, end = 1f;
		public float Evaluate(float time) { return Mathf.Lerp(start, end, time); }
	}

	protected TRigidbody m_rigidbody;
	public float m_searchRange = 10f;
	public float m_searchAngle = 90f;
	public float m_guidanceIntensity = 1f;
	public string m_targetTag = "Untagged";
	public TVector m_targetOffset;
	public DistanceCurve m_distanceInfluence = new DistanceCurve();
	protected float m_targetDistance;
	protected Transform m_target;
	protected TVector m_direction;

	protected abstract Transform findNewTarget();
	protected abstract bool isWithinRange(Vector3 Coordinates);
	protected abstract void goToTarget();

	void FixedUpdate()
	{
		if (m_target != null && Vector3.Distance(m_target.position, transform.position) > m_searchRange) m_target = null;
		if (m_target == null)
		{
			m_targetDistance = m_searchRange;
			m_target = findNewTarget();
		}
		if (m_target != null) goToTarget();
	}
}
