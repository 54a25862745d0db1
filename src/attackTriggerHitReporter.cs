/*
 * Passes trigger hits on this collider to the flyingAttackObject on the root object.
 */
using UnityEngine;

public class attackTriggerHitReporter : MonoBehaviour {

	void OnTriggerEnter( Collider c )
	{
		if(c!=null)
		{
			transform.root.GetComponent<flyingAttackObject>().OnTriggerEnter(c);
		}
	}
}
