/*
 * Drives a spawned attack object: steps its position each physics tick, opens and closes its
 * colliders on timers, and turns trigger contacts with characters into hit events and buffs.
 * attackData.createObjectAttackType picks the path. Bomb arms its timers in OnEnable, and
 * windMagic and miscMagic arm theirs in Start, each after copying timing values from attackData. A
 * qualifying hit raises ObjectHit, may parent a buff to the character, and may call killObject,
 * which halts movement before deactivating the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SpriteFactory;
using CharController;

public class flyingAttackObject : MonoBehaviour {
	
	public GameObject target;
	
	public GameObject parentObj;
	public GameObject childObj;
	/// <summary>
	/// Prefab cloned onto each hit character; an earlier copy with the same name is removed first.
	/// </summary>
	public GameObject buffObj;
	/// <summary>
	/// OnEnable, Start and OnTriggerEnter read this without a null check, so it must be set before
	/// the object is activated.
	/// </summary>
	public AttackData attackData;
	public Vector3 lockPosition;
	public Quaternion lockRotation;
	
	public float Vol;
	public string[] targetTags;
	public SpriteFactory.Sprite animator;
	public float moveDirection;
	
	/// <summary>
	/// Seconds until autoKillObject destroys the object; bomb and magic types take
	/// createObjectLifeTime instead.
	/// </summary>
	public float lifeTime;
	public float colliderStartDelay;
	public float colliderLifeTime;
	public float killDelay;
	public float holdtime;
	
	public bool holdWhenHit;
	public bool rotateByVelocity;
	public bool useColorTint;
	
	public Color TintColor = new Color (0, 0, 0);
	public AudioClip[] hitSound;
	
	
	/// <summary>
	/// Set by killObject so move() stops stepping while the kill delay runs.
	/// </summary>
	private bool _StopMove;
	private int _hitCount;
	protected bool _isHitTarget;
	
	public delegate bool hitTarget(SpriteCollider.CollisionData data, GameObject gameobject);
	public event hitTarget ObjectHit;

	/// <summary>
	/// Runs on every activation, before Start on the first one, so a bomb re-arms its timers each
	/// time it is enabled again.
	/// </summary>
	public virtual void OnEnable(){
		
		if(attackData.createObjectAttackType == ObjectAttackType.bomb){
			this.lifeTime = attackData.createObjectLifeTime;
			this.colliderStartDelay = attackData.createObjectColliderStart;
			this.colliderLifeTime = attackData.createObjectColliderDuration;
			StartCoroutine(doExplosion());
			StartCoroutine(autoKillObject());
		}

		if (attackData.createObjectRotateByVelocity) {
			rotateByVelocity = true;
		}
		
		if (useColorTint) { changeColor(); }
	}

	/// <summary>
	/// Wind magic toggles only the first Collider component; misc magic toggles all own colliders
	/// and all child triggers.
	/// </summary>
	public virtual void Start () {
		if(attackData.createObjectAttackType == ObjectAttackType.windMagic || attackData.createObjectAttackType == ObjectAttackType.miscMagic){
			this.lifeTime = attackData.createObjectLifeTime;
			this.colliderStartDelay = attackData.createObjectColliderStart;
			this.colliderLifeTime = attackData.createObjectColliderDuration;
			
			if(attackData.createObjectAttackType == ObjectAttackType.windMagic){
				StartCoroutine(castWindMagicCollider());
			}
			else{
				StartCoroutine(castMagicCollider());
			}
			

			StartCoroutine(autoKillObject());

			
		}
	}
	
	void Update () {
	
	}
	
	public virtual void FixedUpdate () {
		if(attackData != null){
			if(attackData.createObjectAttackType == ObjectAttackType.move || attackData.createObjectAttackType == ObjectAttackType.projectile
			   || attackData.createObjectAttackType == ObjectAttackType.windMagic || attackData.createObjectAttackType == ObjectAttackType.miscMagic){
				move();
			}
			
			// Faces the travel direction in the XY plane: velocity (1, 1, 0) gives atan2 = 45°
			// about Z.
			if(attackData.createObjectRotateByVelocity && rotateByVelocity){
				Vector3 v = this.GetComponent<Rigidbody>().velocity;
				float lx = Mathf.Atan2(v.y,v.x)*Mathf.Rad2Deg;
				Quaternion q = Quaternion.AngleAxis(lx,Vector3.forward);
				transform.rotation = q;
				
				
			}
		}
		
	}
	

	
	public virtual void OnTriggerEnterSprite(SpriteCollider.CollisionData data)
	{
		if (ObjectHit != null) { 
			
		}
	}
	
	/// <summary>
	/// True when any handler is attached; the handlers' own return values are discarded.
	/// </summary>
	protected bool sendHitEvent(SpriteCollider.CollisionData data, GameObject obj){
		
		if (ObjectHit != null) { 
			ObjectHit(data, obj);
			return true;
		}
		
		
		return false;
	}


	/// <summary>
	/// Only the root's MainControl counts, and only if the touched collider is one of its hit
	/// colliders and the character is neither invincible nor down.
	/// </summary>
	public virtual void OnTriggerEnter(Collider data){
		SpriteCollider.CollisionData collisionData = new SpriteCollider.CollisionData(attackData.name, 0, this.gameObject.tag, string.Empty, data,
		                                                                              SpriteFactory.CollisionType.Base, false);
		if(data != null && gameObject != null){

			var mainContorl = data.transform.root.gameObject.GetComponent<MainControl>();
			
			if(mainContorl != null && mainContorl.isHitCollider(data) && !mainContorl.isInvincible() && !mainContorl.isDown()){
				
				_isHitTarget = sendHitEvent(collisionData, this.gameObject);

				// A blocked attack gets no buff; a child with the buff's name is destroyed first
				// so the new copy replaces it.
				if(buffObj != null && !mainContorl.isAttackHasBlock(data)){
					GameObject myBuff = (GameObject)Instantiate(buffObj);
					
					
					
					foreach (Transform child in mainContorl.transform) {
						if(child.gameObject != null  &&  child.gameObject.name == buffObj.name){
							Destroy(child.gameObject);
						}
					}

					myBuff.name = buffObj.name;

					// For example, a root at (2, 0, 5) plus a first offset of (0, 1, 0) places the
					// buff at (2, 1, 5).
					if(attackData.offsetParticle.Length > 0){
						myBuff.transform.position = data.transform.root.position + attackData.offsetParticle[0];
					}
					else{
						myBuff.transform.position = data.transform.root.position;
					}


					// Parented so it follows the character, and activated only after its main
					// control and attackData are set.
					myBuff.transform.SetParent(data.transform.root);
					myBuff.GetComponent<BuffBase>().setMainControl(mainContorl);

					myBuff.GetComponent<BuffBase>().attackData = attackData;
					myBuff.SetActive(true);
				}
				if(holdWhenHit){

				}
				
				_hitCount ++;
				
				if(attackData.createObjectKillWhenHit){
					killObj();
				}
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Pauses a moving rigidbody for t seconds as kinematic, then restores its saved velocities; a
	/// body that is already still is left alone.
	/// </summary>
	public IEnumerator holdObject(float t){
		Rigidbody rigid = this.GetComponent<Rigidbody>();
		if(rigid != null){
			Vector3 saveVelocity = this.GetComponent<Rigidbody>().velocity;
			Vector3 saveAngular = this.GetComponent<Rigidbody>().angularVelocity;
			if(saveVelocity != Vector3.zero){

				rigid.isKinematic = true;
				rigid.velocity = Vector3.zero;
				rigid.angularVelocity = Vector3.zero;
				yield return new WaitForSeconds(t);
				rigid.isKinematic = false;
				rigid.WakeUp();
				rigid.velocity = saveVelocity;
				rigid.angularVelocity = saveAngular;
			}
		}
	}

	/// <summary>
	/// A force of (10, 0, 0), moveDirection 1 and a 0.02 s fixed step move the object 0.2 units per
	/// tick.
	/// </summary>
	public void move(){
		if(!_StopMove){
			gameObject.transform.position +=  this.moveDirection * Time.fixedDeltaTime * attackData.createObjectForce;
		}
	}
	
	/// <summary>
	/// Exact, case-sensitive tag match; a null array yields false.
	/// </summary>
	public bool isTarget(string tagName){
		if(targetTags != null){
			foreach (string  s in targetTags) {
				if(s == tagName){
					return true;
				}
			}
		}
		return false;
	}
	
	public void killObj(){

		StartCoroutine(killObject());
	}
	
	/// <summary>
	/// Both the object name and the collider name must match one entry.
	/// </summary>
	public bool checkHasHit(List<hitData> dataList , string objectName, string colliderName){
		hitData d = dataList.Find(chkdata => chkdata.objName == objectName && chkdata.hitColliderName == colliderName);
		
		if(d != null){
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Renderer.material gives each renderer its own material instance; each material keeps its
	/// alpha and takes only its RGB from TintColor.
	/// </summary>
	void changeColor() {
		GameObject go = this.gameObject;
		Color TintColor = this.TintColor;
		Renderer[] rens = go.GetComponentsInChildren<Renderer>();
		foreach (var ren in rens) {
			Material m = ren.material;
			if (m == null) continue;
			if (m.HasProperty("_TintColor")) {
				Color tmpTint = m.GetColor("_TintColor");
				TintColor = this.TintColor;
				TintColor.a = tmpTint.a;
				m.SetColor("_TintColor", TintColor);
			}
			if (m.HasProperty("_CoreColor")) {
				Color tmpTint = m.GetColor("_CoreColor");
				TintColor = this.TintColor;
				TintColor.a = tmpTint.a;
				m.SetColor("_CoreColor", TintColor);
			}
		}
		Projector[] prs = go.GetComponentsInChildren<Projector>();
		foreach (var pr in prs) {
			Material m = pr.material;
			if (m == null) continue;
			if (m.HasProperty("_TintColor")) {
				Color tmpTint = m.GetColor("_TintColor");
				TintColor = this.TintColor;
				TintColor.a = tmpTint.a;
				pr.material.SetColor("_TintColor", TintColor);
			}
		}
		Light l = go.GetComponentInChildren <Light>();
		if (l != null) {
			l.color = TintColor;;
		}
	}
	
	/// <summary>
	/// Dropping the entry after t seconds lets checkHasHit accept the same object and collider pair
	/// again.
	/// </summary>
	IEnumerator removeHitObj(List<hitData> dataList , hitData data,float t = 0.3f){
		yield return new WaitForSeconds(t);
		Debug.Log("hit data " + data.objName + "/" + data.hitColliderName + " removed.");
		
		dataList.Remove(data);
		
		
	}
	
	/// <summary>
	/// Deactivates instead of destroying; switching the collider off at once stops further hits
	/// during killDelay.
	/// </summary>
	public virtual IEnumerator killObject(){
		if(gameObject != null){
			_StopMove = true;
			if(attackData.createObjectDisableOnHit && gameObject.GetComponent<Collider>() != null){
				gameObject.GetComponent<Collider>().enabled = false;
			}
			
			yield return new WaitForSeconds(killDelay);
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Colliders are off for colliderStartDelay, on for colliderLifeTime, then off again: values of
	/// 0.2 and 0.5 give a window from 0.2 s to 0.7 s.
	/// </summary>
	IEnumerator doExplosion(){
		if(childObj != null){
			childObj.SetActive(false);
			this.GetComponent<Collider>().enabled = false;
			yield return new WaitForSeconds(this.colliderStartDelay);
		}
		if(childObj != null){
			childObj.SetActive(true);
			this.GetComponent<Collider>().enabled = true;
			yield return new WaitForSeconds(this.colliderLifeTime);
		}
		if(childObj != null){
			childObj.SetActive(false);
			this.GetComponent<Collider>().enabled = false;
		}
	}

	
	public IEnumerator castWindMagicCollider(){

		if(this.GetComponent<Collider>() != null){
			this.GetComponent<Collider>().enabled = false;
			yield return new WaitForSeconds(this.colliderStartDelay);
			this.GetComponent<Collider>().enabled = true;
			yield return new WaitForSeconds(this.colliderLifeTime);
			this.GetComponent<Collider>().enabled = false;
		}
		
	}
	public IEnumerator castMagicCollider(){
		if(this.GetComponent<Collider>() != null){

			this.disableAllCollider();
			yield return new WaitForSeconds(this.colliderStartDelay);
			this.activeAllCollider();
			yield return new WaitForSeconds(this.colliderLifeTime);
			
			this.disableAllCollider();

		}
		
	}
	/// <summary>
	/// A lifeTime of 2 and a killDelay of 0.5 destroy the object 2.5 s after this starts.
	/// </summary>
	IEnumerator autoKillObject(){

		yield return new WaitForSeconds(this.lifeTime);
		if(gameObject != null){
			Destroy (gameObject,killDelay);
		}


	}


	/// <summary>
	/// Colliders stay on for createObjectColliderDuration, and the effect child lingers endTime
	/// seconds longer.
	/// </summary>
	public IEnumerator StartColliderAndEffectCycle(float endTime = 2.0f){
		
		if(childObj != null){

			this.activeAllCollider();

			childObj.SetActive(true);

			yield return new WaitForSeconds(this.attackData.createObjectColliderDuration);

			this.disableAllCollider();

			yield return new WaitForSeconds(endTime);

			childObj.SetActive(false);
		}
		
	}

	/// <summary>
	/// Children are enabled only when they are triggers; colliders under inactive children are not
	/// found.
	/// </summary>
	public void  activeAllCollider(){
		Collider[] cols = GetComponents<Collider> ();
		
		foreach (Collider col in cols) {
			col.enabled = true;
		}
		
		Collider[] childCols = GetComponentsInChildren<Collider> (); 
		
		foreach (Collider col in childCols) {
			if(col.isTrigger){
				col.enabled = true;
			}
		}
	}

	public void  disableAllCollider(){
		Collider[] cols = GetComponents<Collider> ();
		
		foreach (Collider col in cols) {
			col.enabled = false;
		}
		
		Collider[] childCols = GetComponentsInChildren<Collider> (); 
		
		foreach (Collider col in childCols) {
			if(col.isTrigger){
				col.enabled = false;
			}
		}
	}
}
