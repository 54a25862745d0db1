/*
 * A flyingAttackObject that moves, each time it is enabled, to where the ray through the screen
 * centre meets the floor. While its collider is enabled, it pulls the root rigidbodies of targets
 * within radius.
 */
using UnityEngine;

public class blackHole : flyingAttackObject
{
	public float radius;
	public float power;
	public Vector3 createOffset;
	public Vector3 forceOffset;
	protected Transform thisTransform;
	private Collider _collider;
	private BoxCollider _boxCollider;

	// Use this for initialization
	public override void Start ()
	{
		thisTransform = transform;
		base.Start();
	}

	public override void OnEnable()
	{
		base.OnEnable();

		resetPosition();
		_collider = GetComponent<Collider>();
		_boxCollider = GetComponent<BoxCollider>();
		// The box collider's centre doubles as the pull point in FixedUpdate, so forceOffset sets
		// both.
		_boxCollider.center = forceOffset;
	}

	// Update is called once per frame
	public override void FixedUpdate ()
	{
		//碰撞時 吸引目標
		if(_collider.enabled)
		{
			Vector3 center = thisTransform.position; // calculate sphere position
			Collider[] hitColliders = Physics.OverlapSphere(center, radius); // get all colliders in this sphere
			foreach (Collider c in hitColliders)
			{
				if(c && c.transform != thisTransform && c.transform.root.GetComponent<Rigidbody>() && isTarget(c.transform.root.tag))
				{
					//途中可能把自己目標丟過去了奇怪的問題, 是因為跟分身物件碰撞啊
					Rigidbody hitRigidbody = c.transform.root.GetComponent<Rigidbody>();
					// The pull grows with distance. A target 3 units away with mass 2 and power 5
					// gets a force of 3 × 2 × 5 = 30, so every mass gets the same acceleration.
					Vector3 dist = ((transform.position + _boxCollider.center) - c.transform.position);	//中心為目標物件
					hitRigidbody.AddForce(dist * hitRigidbody.mass*power);
				}
			}
		}
	}

	private void resetPosition()
	{
		Vector3 cameraViewportPos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, Camera.main.nearClipPlane));	//螢幕中心為對準目標
		Ray playerRay = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));	//螢幕中心為對準目標
		RaycastHit[] hits = Physics.RaycastAll(playerRay);	//設定多個碰撞

		// Each floor hit overwrites the position. Because RaycastAll returns hits unsorted, the
		// last floor hit in the array wins. With no floor hit, the position stays unchanged.
		for (int i = 0; i < hits.Length; i++)
		{
			//確認是否有打到地板
			if (hits[i].transform.gameObject.tag == "floor")
			{
				transform.position = hits[i].point + createOffset;
			}
		}
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position, radius);
	}
}
