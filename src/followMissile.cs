/*
 * Launches after warmUpTime. For the air follow type it aims at the target, or at lockPosition
 * when there is none, scatters the aim point horizontally and sets a fixed-speed velocity. On
 * first touching the floor it stops, disables its box colliders and plays a sound. After
 * childActiveDelay it swaps parentObj for childObj and hands over attackData.
 */
using UnityEngine;
using System.Collections;
using SpriteFactory;

public class followMissile : flyingAttackObject
{
	public float speed = 20.0f;
	public followType FollowType;
	public Vector3 randomOffset = Vector3.zero;
	public float warmUpTime;
	public float startAngle;
	public float randomDistant;
	public float childActiveDelay;
	public AudioClip launchSound;
	public float launchSoudnVol = 1.0f;
	public AudioClip hitObjectSound;
	public float hitObjectSoundVol = 1.0f;
	bool _objectHasHit;
	public bool updateTargetPositionWhenStart;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(startFollowTargetAfter(warmUpTime));
	}
	

	
	// Update is called once per frame
	void Update ()
	{

	}
	
	IEnumerator startFollowTargetAfter(float t){
		
		if(t > 0){
			yield return new WaitForSeconds(t);
		}

		if(this.launchSound != null){
			AudioSource.PlayClipAtPoint(launchSound,transform.position,this.launchSoudnVol);
		}
		if (this.FollowType == followType.air) {
			float g = Physics.gravity.magnitude;   // g = 9.81f
			
			
			
			float theta = attackData.createObjectForce.y * Mathf.Deg2Rad;
			
			{

				// Overwritten from attackData at each launch. For example, a target at (5, 0, 3)
				// with range 1 gives an aim point with x in [4, 6], z in [2, 4] and the same y.
				randomDistant = attackData.createObjectRandomEndRange;

				Vector3 targetPosition;

				if(target != null){
					targetPosition = target.transform.position;
				}
				else{
					targetPosition = this.lockPosition;
				}



				float x = Random.Range(targetPosition.x-randomDistant,targetPosition.x + randomDistant);
				float y = targetPosition.y;
				float z = Random.Range(targetPosition.z-randomDistant,targetPosition.z + randomDistant);
				
				

				
				targetPosition = new Vector3(x,y,z);

				Vector3 vector = targetPosition - this.transform.position;
				
				// The magnitude is always speed, whatever the distance; only the direction comes
				// from the aim point.
				this.GetComponent<Rigidbody>().velocity = vector.normalized * speed;
			}

		}
		
		
	}

 
	IEnumerator activeChildWithDelay(){
		yield return new WaitForSeconds(this.childActiveDelay);
		
		// Spin and rotation are cleared before the swap.
		this.GetComponent<Rigidbody>().angularVelocity = new Vector3 (0, 0, 0);
		this.GetComponent<Rigidbody>().rotation = Quaternion.Euler (new Vector3 (0, 0, 0));

		
		if(this.parentObj != null){
			this.parentObj.SetActive(false);
		}
		
		if(childObj != null){
			// attackData is assigned before SetActive so the child's OnEnable can read it.
			this.childObj.GetComponent<flyingAttackObject>().attackData = this.attackData;
			this.childObj.SetActive(true);
		}
	}
	
	
	
	void OnCollisionEnter(Collision col) {
		// _objectHasHit makes this run only once per missile.
		if(col.gameObject.tag == "floor" && !_objectHasHit){
			Debug.Log(this.name + " has enter floor.");
			_objectHasHit = true;
			
			BoxCollider[] cols = gameObject.GetComponents<BoxCollider>();
			foreach (var item in cols) {
				item.enabled = false;
			}
			
			rotateByVelocity = false;
			
			this.GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, 0);
			this.GetComponent<Rigidbody>().isKinematic = true;
			
			
			
			if(this.hitObjectSound != null){
				AudioSource.PlayClipAtPoint(hitObjectSound,transform.position,this.hitObjectSoundVol);
			}
			
			
			StartCoroutine(activeChildWithDelay());
			
			
		}
		
	}
}
