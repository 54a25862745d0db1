using UnityEngine;
using System.Collections;

// detect the collision or trigger within a while  
public class ExplosionTrigger : MonoBehaviour 
{
	/// <summary>
	/// Seconds the colliders stay enabled after each activation.
	/// </summary>
	public float ColliderLifeTime = 0.2f;			// how long the collider works
	Quaternion _defaultRotation;				// defaultRotation;
	public bool resetRotation = true;			// reset object to default rotation
	bool _firstActive = true;

  #region Mono Funcs
  void OnEnable()
	{
		// Captured on every enable, so the reset below restores the rotation held at that moment.
		_defaultRotation = transform.rotation;
		StartCoroutine(startColliderLifeCycle());
	}
	#endregion

	// in the collider lifetime, the object is active;
	// out of collider lifetime, the object is disable;
	IEnumerator startColliderLifeCycle()
	{
		activeAllCollider();
		// The first enable skips the shake and rotation reset; later re-enables of a pooled
		// explosion shake the camera.
		if (!_firstActive)
		{
			CharController.MainControl.shakeCam("Bomb");
			if (resetRotation)
			{
				transform.rotation = _defaultRotation;
			}
		}

		_firstActive = false;
		yield return new WaitForSeconds(ColliderLifeTime);
		disableAllCollider();
	}

	// active the all colliders 
	public void activeAllCollider()
	{
		foreach (Collider col in GetComponents<Collider>())
		{
			col.enabled = true;
		}
		// In children only triggers are toggled, which leaves solid child colliders as they are.
		// Colliders on this object are found again here too.
		foreach (Collider _col in GetComponentsInChildren<Collider>())
		{
			if (_col.isTrigger)
				_col.enabled = true;
		}
	}

	// disable the all colliders 
	public void disableAllCollider()
	{
		foreach (Collider col in GetComponents<Collider>())
		{
			col.enabled = false;
		}
		foreach (Collider _col in GetComponentsInChildren<Collider>())
		{
			if (_col.isTrigger)
				_col.enabled = false;
		}
	}
}
