/*
 * Drives an AI-controlled enemy built on MainControl. It puts trigger boxes on itself that report
 * when a target comes within reach of the base attack or a special attack, and it mirrors those
 * boxes whenever the character flips. It also searches the scene for targets using the tags in its
 * character data. Start builds the base range box. initSPAttackData builds one box per special
 * attack and may hook a Z-following handler, which OnDestroy removes. getAttackRange plays an
 * attack fast to copy the animator's collider onto the base box. Player-count and difficulty
 * scaling multiply the current characterData values in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CharController
{
	/// <summary>
	/// Lets a caller ask whether a transform name belongs to one of a character's attack range
	/// boxes, as opposed to a body or hit collider.
	/// </summary>
	public interface RangeDetector
	{
		bool isRangeDetector (string transformName);
	}

    public class enemy : MainControl,RangeDetector,SetAI
    {
		public string targetTag = "player";
		public float attackRange;
		public float attackRangeY;
		public float attackRangeZ;
        public float minAttackDistance = 3;
        public float maxAttackDistance = 7;
		public GameObject atkRangeBox;
        public GameObject useRangeBox;
        public GameObject areaAttackCollider;

		/// <summary>
		/// Filled by initSPAttackData with one trigger box per special attack. flipSPAttackRange,
		/// randomEnableSPTrigger, checkSPCooldown and isSPRangeBox all walk it.
		/// </summary>
		public List<GameObject> spAttackRangeBoxs;

		public int AILevel;
		public string[] avoidTag;//avoid this tag object
		public float maxMagnitude;//max convert
        public float dropItemRate;
		public StageControl.DropItem dropItem;

        /// <summary>
        /// Reference target read by faceToTarget, returnTargetPositionZ and getTargetPosition.
        /// faceToTarget reads its transform without a null check.
        /// </summary>
        public GameObject objPlayer;
		public GameObject objLeader;
        /// <summary>
        /// Updated by both findClosestTarget overloads whenever a search finds something, so it
        /// keeps the last successful result after later searches come back empty.
        /// </summary>
        public GameObject prevObjTarget;

        public baseAttackType attackType;//1:range,2:melee
		public bool movingToLeader;

		public override void Start ()
        {
            base.Start();

            // The box gets a kinematic Rigidbody so its trigger collider can raise trigger events
            // while following the parent without being moved by physics. It is translated to the
            // owner's position before parenting, so it starts at the owner's origin.
            atkRangeBox = new GameObject("BaseAttackRange");
			atkRangeBox.AddComponent<enemyTriggerHitReporter>().Init("BaseAttackRange","attack1",false);
			atkRangeBox.AddComponent<Rigidbody>();
			atkRangeBox.GetComponent<Rigidbody>().isKinematic = true;
			atkRangeBox.tag = "rangeDetector";
			atkRangeBox.transform.Translate(this.transform.position);
			atkRangeBox.transform.SetParent (this.transform);

			BoxCollider collider = atkRangeBox.gameObject.AddComponent<BoxCollider> ();	
			// Sized from the inspector range fields. updateAttackRange later overwrites this size
			// with the animator's attack collider.
			collider.size = new Vector3 (attackRange, attackRangeY, attackRangeZ);
			collider.isTrigger = true;

			randomEnableSPTrigger ();
		}

        private void Awake()
        {
        }

		public override void OnGUI ()
        {
			  base.OnGUI();
        }

		/// <summary>
		/// Set only when initSPAttackData adds returnTargetPositionZ to UpdateTargetPositonZ, so
		/// OnDestroy removes the handler only if it was added.
		/// </summary>
		bool _createdUpdateTargetPositonEvent;
		public virtual void OnDestroy()
		{
			if (_createdUpdateTargetPositonEvent) {
				GetComponent<MainControl> ().UpdateTargetPositonZ -= returnTargetPositionZ;
			}
		}

        
        /// <summary>
        /// Passes a hit to MainControl only when the hitting collider's parent is tagged as a
        /// target, this character's own "hit" collider is enabled, and the hitting collider is not
        /// named "attackRange". Hits from colliders without a parent are dropped.
        /// </summary>
        public override void GotHit(Collider collider)
        {
            if (collider != null && collider.transform.parent != null && isTarget (collider.transform.parent.gameObject.tag))	
            {
                if (animator.GetCollider("hit").enabled && collider.gameObject.name != "attackRange")
                {
                    base.GotHit(collider);
                }
            }
        }
        
        /// <summary>
        /// Only BoxCollider payloads whose parent carries a target tag are forwarded. Any other
        /// collider type is ignored silently.
        /// </summary>
        public override void OnTriggerEnterSprite (SpriteFactory.SpriteCollider.CollisionData data )
        {
            if(data.objectValue.GetType() == typeof(BoxCollider))
            {
                BoxCollider b = (BoxCollider)(data.objectValue);
                if (b.transform.parent != null && isTarget (b.transform.parent.gameObject.tag))
                {
					   base.OnTriggerEnterSprite (data);
                }
                
            }
        }
        
        public bool isIdle()
        {
            return animator.IsAnimationPlaying("stand");
        }
        
        public bool isVisible()
        {
            return animator.isVisible;
        }

		/// <summary>
		/// Handler for UpdateTargetPositonZ. It keeps x and y and takes z from objPlayer, so
		/// (2,1,5) with the player at z 3 becomes (2,1,3). With no player the position comes back
		/// unchanged.
		/// </summary>
		public Vector3 returnTargetPositionZ(Vector3 toPos)
		{
			if(objPlayer != null)
			{
				toPos = new Vector3(toPos.x, toPos.y, objPlayer.transform.position.z);
			}
			return toPos;
		}
        
		/// <summary>
		/// Concatenates the objects found for each tag in characterData.targetTags, in tag order. A
		/// tag listed twice contributes its objects twice, and a null tag list gives an empty list.
		/// </summary>
		public List<GameObject> getAllTargets()
        {
			List<GameObject> targets = new List<GameObject>();
			if (this.characterData.targetTags != null) {
				foreach (var targetTag in this.characterData.targetTags) {
					List<GameObject> found = new List<GameObject>(GameObject.FindGameObjectsWithTag (targetTag));
					if (found.Count > 0) {
						if (targets.Count == 0)
						{
							targets = new List<GameObject>(GameObject.FindGameObjectsWithTag (targetTag));;
						}
						else
						{
							targets.AddRange (found);
						}
					}
				}
			}
			return targets;
        }
        
        /// <summary>
        /// The limit is compared with the squared distance, so a limit of 25 admits targets closer
        /// than 5 units. Knocked-down targets are skipped, and so are "allies" while movingToLeader
        /// is set.
        /// </summary>
        public List<GameObject> getAllTargets(float distance)
        {
			List<GameObject> targets = getAllTargets ();
            List<GameObject> targetObjs = new List<GameObject>();
			if (targets != null) {
				foreach (GameObject target in targets) {
						MainControl targetControl = target.GetComponent<MainControl> ();
						if (targetControl != null && !targetControl.isKnockdown) {
							float targetDistance = (target.transform.position - this.transform.position)
							.sqrMagnitude;
							if (targetDistance < distance) {
								if (target.tag == "allies" && movingToLeader) {
                                
								} else{	
									if(!targetControl.isKnockdown)
										targetObjs.Add (target);
								}

							}
						}
				}
			}
            return targetObjs;
        }
        
        public GameObject findClosestTarget ()
        {
            // Mathf.Infinity removes the distance limit, so the nearest live, standing target
            // anywhere in the scene is chosen.
            GameObject obj = findClosestTarget(Mathf.Infinity);
            
            if (obj != null)
            {
                prevObjTarget = obj;
            }
            
            return obj;
        }
        
		/// <summary>
		/// Collects candidates the same way getAllTargets does, then keeps a running minimum. Each
		/// accepted target lowers the limit to its own squared distance. Starting from Infinity
		/// with targets at squared distances 25, 9 and 16, it takes 25, then 9, and rejects 16. On
		/// an exact tie the earlier target stays.
		/// </summary>
		public GameObject findClosestTarget (float distance)
        {
			List<GameObject> targets = new List<GameObject>();
			if (this.characterData.targetTags != null) {
				foreach (var targetTag in this.characterData.targetTags) {
					List<GameObject> found = new List<GameObject>(GameObject.FindGameObjectsWithTag (targetTag));
					if (found.Count > 0) {
						if (targets.Count == 0)
						{
							targets = new List<GameObject>(GameObject.FindGameObjectsWithTag (targetTag));;
						}
						else
						{
							targets.AddRange (found);
						}
					}
				}
			}

            GameObject closest = null;
            
            foreach (GameObject target in targets)
            {
                MainControl targetControl = target.GetComponent<MainControl> ();
                if (targetControl != null && !targetControl.isKnockdown)
                {
                    float targetDistance = Mathf.Infinity;
                    
                    targetDistance = (target.transform.position - this.transform.position)
                        .sqrMagnitude;
                    
                    if (targetDistance < distance)
                    {
                        if (target.tag == "allies" && movingToLeader)
                        {
                            
                        }
                        else{	
							// Unlike getAllTargets(float), this search also skips targets that
							// have died.
							if(!targetControl.isKnockdown && !targetControl.hasDied)
							{
                            closest = target;
                            distance = targetDistance;
							}
                        }
                    }
                    
                }
            }
            
            
            if (closest != null)
            {
                prevObjTarget = closest;
            }
            
            return closest;
        }
        
		/// <summary>
		/// Subscribes returnTargetPositionZ when a special attack has an entry that follows or
		/// fixes Z. The break leaves only the inner loop, so the handler is added once for each
		/// special attack that has such an entry.
		/// </summary>
		public void initSPAttackData ()
        {
			foreach (var data in characterData.specialAttacks) {
				foreach (var attackData in data.attackDatas) {
					if (attackData.followTarget == FollowTarget.followZ 
						|| attackData.followTarget == FollowTarget.fixZ){
						GetComponent<MainControl> ().UpdateTargetPositonZ += returnTargetPositionZ;
						_createdUpdateTargetPositonEvent = true;
						break;
					}
				}
			}

			foreach (var data in characterData.specialAttacks) {
				GameObject sp_attackBoxs = new GameObject (data.name);
				sp_attackBoxs.AddComponent<enemyTriggerHitReporter> ().Init (data.name + "Range",data.name, data.activeWhenVisible);
				sp_attackBoxs.GetComponent<enemyTriggerHitReporter> ().activePercentage = data.enableFrequency;
				sp_attackBoxs.GetComponent<enemyTriggerHitReporter> ().usePercentage = data.useFrequency;
				sp_attackBoxs.AddComponent<Rigidbody> ();
				sp_attackBoxs.GetComponent<Rigidbody> ().isKinematic = true;
				sp_attackBoxs.tag = "rangeDetector";
				sp_attackBoxs.transform.Translate (this.transform.position);
				sp_attackBoxs.transform.SetParent (this.transform);
				// The x offset is multiplied by faceDirection so the box starts on the side the
				// character faces. After that, flipSPAttackRange mirrors it.
				sp_attackBoxs.transform.localPosition = new Vector3 (data.position.x * faceDirection, data.position.y, data.position.z);
			
				BoxCollider collider = sp_attackBoxs.AddComponent<BoxCollider> ();	
				// Size comes from the special attack data, and the reporter gets its enable and
				// use frequencies, which randomEnableSPTrigger reads later.
				collider.size = data.size;
				collider.isTrigger = true;

				spAttackRangeBoxs.Add (sp_attackBoxs);
			}
        }
        
        public void getBaseAttackRange()
        {
			getAttackRange("attack1");
        }
        
        /// <summary>
        /// The work is asynchronous. The box is resized only after the coroutine has played the
        /// animation through.
        /// </summary>
        public void getAttackRange(string colliderName)
        {
            StartCoroutine(playToGetColliderData(colliderName));
        }
        
        public Vector3 getTargetPosition()
        {
            if (objPlayer != null)
            {
                return objPlayer.transform.position;
            }
            else
            {
                return Vector3.zero;
            }
        }
        
        public void updateBaseAttackRange()
        {
			updateAttackRange ("attack1");
            // Assumes characterData.attackDatas has at least one entry. Index 0 is treated as the
            // base attack.
            atkRangeBox.GetComponent<enemyTriggerHitReporter>().activeWhenVisible = characterData.attackDatas[0].useWhenVisible;
        }

		/// <summary>
		/// Whatever collider name is given, the values are copied onto atkRangeBox: scale, local
		/// position and BoxCollider size. The source collider must carry a BoxCollider.
		/// </summary>
		public void updateAttackRange(string colliderName)
        {
			var targetTransform = animator.GetCollider(colliderName).collider3D.transform;
			
			GameObject obj  = targetTransform.gameObject;

            if (obj != null)
            {
                atkRangeBox.transform.localScale = obj.transform.localScale;
                atkRangeBox.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z);
                atkRangeBox.GetComponent<BoxCollider>().size = obj.GetComponent<BoxCollider>().size;
            }
        }
        
        /// <summary>
        /// Range boxes are mirrored before base.flip runs, so they end up on the new facing side.
        /// </summary>
        public override void flip()
        {
            flipBaseAttackRange();
            flipSPAttackRange();
            
            base.flip();
        }
        
        public void flipBaseAttackRange()
        {
            // Negating the local x mirrors the box across the owner's origin: an offset of 1.5
            // becomes -1.5.
            atkRangeBox.transform.localPosition = new Vector3(atkRangeBox.transform.localPosition.x * -1, atkRangeBox.transform.localPosition.y, atkRangeBox.transform.localPosition.z);
        }

		public void flipSPAttackRange()
        {
			foreach (GameObject AttackRange in spAttackRangeBoxs) {
				AttackRange.transform.localPosition = new Vector3 (AttackRange.transform.localPosition.x * -1, 
					AttackRange.transform.localPosition.y, AttackRange.transform.localPosition.z);
                Debug.Log(AttackRange.name + " Trigger point flipped.");
			}
            
        }
		        
		/// <summary>
		/// Sweeps this character's Rigidbody along Direction for testRange. It returns true only
		/// when the first hit carries one of the avoidTag tags. A hit on anything else, or no hit,
		/// returns false, though hit is still filled by the sweep.
		/// </summary>
		public bool performSweepTest(Vector3 Direction , float testRange , ref RaycastHit hit)
        {
            bool _result = false;
            _result =  GetComponent<Rigidbody>().SweepTest(Direction, out hit, testRange);
            
            if (_result)
            {
                foreach (var _tag in avoidTag)
                {
					if (_tag == hit.transform.tag)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
       public void translateToTarget()
        {
        }
        
        public bool arrivedPosition(Vector3 pos)
        {
            // "Arrived" means closer than the body width. With a body x size of 1.5, a point 1.2
            // units away counts and one 1.6 away does not.
            if (Vector3.Distance(this.transform.position, pos) < getBodySize().x)
            {
				return true;
            }
			return false;
        }
        
		/// <summary>
		/// The short wait lets setup finish first. The rigidbody is frozen while the attack plays
		/// at ten times speed, so the animation finishes almost at once without moving the body,
		/// and then speed and physics are restored.
		/// </summary>
		private IEnumerator playToGetColliderData(string colliderName)
        {
			yield return new WaitForSeconds(0.1f);
            GetComponent<Rigidbody>().isKinematic = true;
            animator.playbackSpeed = 10f;
            animator.Play(colliderName);
            yield return StartCoroutine(waitAnimatorEnd(colliderName));
            animator.playbackSpeed = animatorPlaybackSpeed;
            GetComponent<Rigidbody>().isKinematic = false;
            
                // Always refreshes the base attack box from "attack1", whichever collider name
                // started the coroutine.
                updateBaseAttackRange();
        }
        
        /// <summary>
        /// Polls once per frame until the named animation stops playing.
        /// </summary>
        private IEnumerator waitAnimatorEnd(string colliderName)
        {
            while (animator.IsAnimationPlaying(colliderName))
            {
                yield return null;
            }
        }

	/// <summary>
	/// Rolls each special box against its activePercentage. A box that fails its roll is
	/// deactivated. The first box that passes and is not cooling down is activated and ends the
	/// loop, so boxes after it keep their current state. A box that passes but is cooling down is
	/// left as it is.
	/// </summary>
	public void randomEnableSPTrigger()
        {
			foreach (GameObject triggerObj in spAttackRangeBoxs) {
				float _percentage = triggerObj.GetComponent<enemyTriggerHitReporter> ().activePercentage;
				string key = triggerObj.GetComponent<enemyTriggerHitReporter> ().attackName;
				if (randomEnable (_percentage))
                {
					if (!characterData.isSkillCoolingDown(key))
					{
						triggerObj.SetActive (true);
						break;
					}
				} else {
					triggerObj.SetActive (false);
				}
			}
        }
        
        /// <summary>
        /// Acts only on the first box whose attackName matches, switching it off while its skill is
        /// cooling down. It never re-enables a box.
        /// </summary>
        public void checkSPCooldown(string spName)
        {
            foreach (GameObject triggerObj in spAttackRangeBoxs)
            {
                string key = triggerObj.GetComponent<enemyTriggerHitReporter>().attackName;
                if (key == spName)
                {
                    if (characterData.isSkillCoolingDown(key))
                    {
                        triggerObj.SetActive(false);
                    }
                    return;
                }
            }
        }
        
        public bool checkSPisBelowHP(SpecialAttack sp)
        {
            if (!sp.useWithHPCheck)
            {
                return true;
            }
            
            // useBelowHP is a fraction of maxHp. With maxHp 200 and useBelowHP 0.3 the threshold
            // is 60, so hp 59 allows the attack and hp 60 does not.
            if (characterData.hp < (characterData.maxHp * sp.useBelowHP))
            {
                return true;
            }
            
            return false;
        }
        
        public void faceToTarget()
        {
            // Turning is blocked while the character is airborne, attacking, in attack delay or
            // recovering, so an attack is never turned mid-swing. flip runs only when the side
            // actually changes.
            if (grounded && !isAttackDelay() && !isAttacking() && !isSPAttacking() && !isRecoverying())
            {
                if (objPlayer.transform.position.x < this.transform.position.x)
                {
                    if (faceDirection > 0)
                    {
                        flip();
                    }
                    faceDirection = -1;
                }
                else
                {
                    if (faceDirection < 0)
                    {
                        flip();
                    }
                    faceDirection = 1;
                }
            }
        }
        
        public List<GameObject> GetAllTargetInRange(float radius)
        {
            return null;
        }
        
        /// <summary>
        /// Only colliders named "hit" count. Each is traced to the MainControl on its root object,
        /// and that root is kept when its tag is an ally tag.
        /// </summary>
        public List<GameObject> GetAllAlliesInRange(float radius)
        {
            List<GameObject> targets = new List<GameObject>();
            
            Collider[] colliders = this.GetObjectsInRange(radius);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].name == "hit")
                {
                    MainControl ally = colliders[i].gameObject.transform.root.GetComponent<MainControl>();
                    if (ally != null)
                    {
                        if (isAlly(ally.tag))
                        {
                            targets.Add(ally.gameObject);
                        }
                    }
                }
            }
            
            return targets;
        }
        
   public     Collider[] GetObjectsInRange(float radius)
   {
            Collider[] colliders = Physics.OverlapSphere(this.transform.position, radius);
            
            return colliders;
    }
        
        /// <summary>
        /// True for the base box name or any special box name, so both kinds of box can be told
        /// apart from ordinary colliders.
        /// </summary>
        public bool isRangeDetector (string transformName)
        {
            if (isBasicRangeBox(transformName))
            {
                return true;
            }
            
            if (isSPRangeBox(transformName))
            {
                return true;
            }
            
            return false;
        }
        
        public bool isSPRangeBox(string transformName)
        {
            foreach (GameObject sp_box in spAttackRangeBoxs)
            {
                if (sp_box.name == transformName)
                {
                    return true;
                }
            }
            return false;
        }
        
        public bool isBasicRangeBox(string transfromName)
        {
            return transfromName == atkRangeBox.name;
        }
        
        /// <summary>
        /// Random.Range over floats includes both ends, so a percentage of 1 always passes. A
        /// percentage of 0.25 passes about a quarter of the time.
        /// </summary>
        public bool randomEnable(float percentage)
        {
            float randomTable = Random.Range(0f, 1f);
            if (randomTable <= percentage)
            {
                return true;
            }
            return false;
        }
        
        public virtual bool isAttackDelay()
        {
            
            return false;
        }

		public virtual bool checkSuck()
		{
			return false;
		}
        
        public virtual void setAILevel (int level)
        {
            Debug.Log(this.ToString () + " setAIBase Level " + level);
        }
        
        public virtual void adjustDataByPlayers(int playersCount)
        {
            // Multiplies the current values, so calling this twice compounds. With 2 players, hp
            // 100 becomes 115 and antiKnockdown 10 becomes 15. With 3 players they become 135 and
            // 20. Any other count leaves the data unchanged.
            switch(playersCount)
            {
            case 1:
                break;
            case 2:
                characterData.hp = Mathf.RoundToInt(characterData.hp * 1.15f);
                characterData.maxHp = Mathf.RoundToInt(characterData.maxHp * 1.15f);
                characterData.antiKnockdown = characterData.antiKnockdown * 1.5f;
                characterData.maxAntiKnockdown = characterData.maxAntiKnockdown * 1.5f;
                break;
            case 3:
                characterData.hp = Mathf.RoundToInt(characterData.hp * 1.35f);
                characterData.maxHp = Mathf.RoundToInt(characterData.maxHp * 1.35f);
                characterData.antiKnockdown = characterData.antiKnockdown * 2f;
                characterData.maxAntiKnockdown = characterData.maxAntiKnockdown * 2f;
                break;
            default:
                break;
            }
        }
        
       public virtual void setGameLevel(GameLevel gamelevel)
        {
            // Scales the current stats in place, rounding each to an integer. In Easy, hp is
            // scaled by 0.85 while maxHp and the other stats use 0.9, so hp 100 and maxHp 100
            // become 85 and 90. Normal changes nothing.
            switch (gamelevel)
            {
                case GameLevel.VeryEasy:
                    characterData.hp = Mathf.RoundToInt(characterData.hp * 0.8f);
                    characterData.maxHp = Mathf.RoundToInt(characterData.maxHp * 0.8f);
                    characterData.STR = Mathf.RoundToInt(characterData.STR * 0.8f);
                    characterData.DEX = Mathf.RoundToInt(characterData.DEX * 0.8f);
                    characterData.DEF = Mathf.RoundToInt(characterData.DEF * 0.8f);
                    characterData.MGD = Mathf.RoundToInt(characterData.MGD * 0.8f);
                    characterData.MGR = Mathf.RoundToInt(characterData.MGR * 0.8f);
                    
                    break;
                    
                case GameLevel.Easy:
                    characterData.hp = Mathf.RoundToInt(characterData.hp * 0.85f);
                    characterData.maxHp = Mathf.RoundToInt(characterData.maxHp * 0.9f);
                    characterData.STR = Mathf.RoundToInt(characterData.STR * 0.9f);
                    characterData.DEX = Mathf.RoundToInt(characterData.DEX * 0.9f);
                    characterData.DEF = Mathf.RoundToInt(characterData.DEF * 0.9f);
                    characterData.MGD = Mathf.RoundToInt(characterData.MGD * 0.9f);
                    characterData.MGR = Mathf.RoundToInt(characterData.MGR * 0.9f);
                    
                    break;
                    
                case GameLevel.Normal:
                    break;
                    
                case GameLevel.Hard:
                    characterData.hp = Mathf.RoundToInt(characterData.hp * 1.1f);
                    characterData.maxHp = Mathf.RoundToInt(characterData.maxHp * 1.1f);
                    characterData.STR = Mathf.RoundToInt(characterData.STR * 1.1f);
                    characterData.DEX = Mathf.RoundToInt(characterData.DEX * 1.1f);
                    characterData.DEF = Mathf.RoundToInt(characterData.DEF * 1.1f);
                    characterData.MGD = Mathf.RoundToInt(characterData.MGD * 1.1f);
                    characterData.MGR = Mathf.RoundToInt(characterData.MGR * 1.1f);
                    
                    break;
                    
                case GameLevel.VeryHard:
                    characterData.hp = Mathf.RoundToInt(characterData.hp * 1.2f);
                    characterData.maxHp = Mathf.RoundToInt(characterData.maxHp * 1.2f);
                    characterData.STR = Mathf.RoundToInt(characterData.STR * 1.2f);
                    characterData.DEX = Mathf.RoundToInt(characterData.DEX * 1.2f);
                    characterData.DEF = Mathf.RoundToInt(characterData.DEF * 1.2f);
                    characterData.MGD = Mathf.RoundToInt(characterData.MGD * 1.2f);
                    characterData.MGR = Mathf.RoundToInt(characterData.MGR * 1.2f);
                    
                    break;
            }
        }
    }
}
