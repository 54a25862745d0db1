/*
 * Enemy AI that, each frame, chooses between attacking, chasing its target, following a leader,
 * wandering to random points, and pausing to "think", all steered by shared flags and timers.
 * Update makes the per-frame decision. Range-trigger callbacks call aiAttack, which starts either
 * the delayed readyAttack coroutine or the combo attackAfterSecs coroutine. The private move()
 * holds the approach logic, and move(Vector3) takes the physics step and runs the obstacle sweep.
 * moveRandom and doThinking reset or hand off that state. When a think countdown ends, OnThinkEnd
 * or makeRandomDecision picks a special attack. Start must run base.Start before getBaseData and
 * createPool, and OnDestroy releases the pool before base cleanup.
 */
using UnityEngine;
using System.Collections;

namespace CharController
{
	public class EnemyAI1 : enemy
	{
		/// <summary>
		/// Raised when the think countdown ends; a handler that returns true stops
		/// makeRandomDecision from running for that think cycle.
		/// </summary>
		public event thinkEnd OnThinkEnd;
		/// <summary>
		/// Invoked from makeRandomDecision for thinkCustom special attacks, with the target
		/// position and the chosen attack.
		/// </summary>
		public event customSP CustomSP;

		/// <summary>
		/// Seconds readyAttack waits before a non-combo attack fires.
		/// </summary>
		public float attackDelayTime = 0.8f;
		/// <summary>
		/// Delay passed to attackAfterSecs for combo follow-up attacks.
		/// </summary>
		public float attackComboTime = 0.35f;
		public float atkRangeOffset = 0.2f;
		public float moveTime;
		/// <summary>
		/// move() draws each chase duration from this range, so by default it chases for 2.5 to 6
		/// seconds before it thinks.
		/// </summary>
		public float minMoveTime = 2.5f, maxMoveTime = 6;
		public float thinkTime;
		/// <summary>
		/// Range that doThinking() draws the think pause from. maxThinkTime also sets the idle
		/// window in FixedUpdate.
		/// </summary>
		public float minThinkTime = 1.5f, maxThinkTime = 2.5f;
		/// <summary>
		/// Upper bound of the wander timer in moveRandom, and the exact timer for the random
		/// approach when the target is far away.
		/// </summary>
		public float randomMoveTime = 0.8f;
		/// <summary>
		/// Distance checked by performSweepTest in move(Vector3). Start overwrites it with 1.5.
		/// </summary>
		public float sweepTestRange = 1;
		/// <summary>
		/// Set by getBaseData to speed + 0.5. move(Vector3) uses it while _isFastMove is true.
		/// </summary>
		public float fastMoveSpeed;
		public float fastMovePlaySpeed = 1;
		public float moveRandomX = 6, moveRandomZ = 6;
		/// <summary>
		/// moveRandomRange is the wander radius in moveRandom and an upper bound for flank offsets.
		/// moveTargeRandomRange is the ± spread around the target for Ranged attackers.
		/// </summary>
		public float moveRandomRange = 5, moveTargeRandomRange = 4;
		/// <summary>
		/// Beyond this distance to the target, move() first heads to a random point near the target
		/// instead of approaching directly.
		/// </summary>
		public float closestDistant = 7;
		/// <summary>
		/// Chance, from 0 to 1, that move() chooses a flanking move behind the target when the two
		/// face different ways.
		/// </summary>
		public float moveBackPercentage = 0.1f;
		public float moveBackZRange = 1;
		public float attackCoolDown = 0;
		/// <summary>
		/// A negative value makes findClosestTarget search without a range limit.
		/// </summary>
		public float maxSearchTargetRange = -1;
		/// <summary>
		/// When a leader exists and the enemy is farther than this from it, checkAndFollowLeader
		/// drops the target and walks back to the leader.
		/// </summary>
		public float maxToLeaderRange = -1;
		/// <summary>
		/// Inside this distance from the leader, a targetless enemy stands still instead of
		/// following.
		/// </summary>
		public float leaderFollowRange = 3;
		public float checkIdleTime = 5;

		public float _moveTimer;
		public float _randomMoveTimer;
		public float _thinkTimer;
		/// <summary>
		/// Counts down from maxThinkTime while the enemy stands with a target. If it goes below
		/// zero while the enemy is not thinking, FixedUpdate clears _targetInRange so Update
		/// resumes chasing.
		/// </summary>
		public float _idleTimer;
		/// <summary>
		/// Running cooldown for Distance attackers. aiAttack arms it from attackCoolDown and
		/// FixedUpdate counts it down.
		/// </summary>
		public float _attackCoolDown = 0;

		public bool doSweepTest = true;
		public bool thinkWhenFastMove = true;
		public bool fastMoveToBack = false;
		public bool enabled = true;
		public bool targetInViewport;

		/// <summary>
		/// Vector3.zero acts as the "no wander point chosen" marker, which move() and moveRandom
		/// both test.
		/// </summary>
		private Vector3 _randomMovePos = Vector3.zero;
		/// <summary>
		/// Destination that move() keeps heading to while _movePositionLock is true.
		/// </summary>
		private Vector3 _fixedMovePos = Vector3.zero;
		private bool _thinking, _moving = false;
		/// <summary>
		/// _attackDelay is true while an attack coroutine is waiting, and it blocks Update
		/// decisions and trigger attacks. _attackCombo is true after an attack fires, so the next
		/// trigger can chain.
		/// </summary>
		protected bool _attackDelay = false, _attackCombo = false;
		/// <summary>
		/// Selects fastMoveSpeed and fastMovePlaySpeed in move(Vector3).
		/// </summary>
		public bool _isFastMove = true;
		/// <summary>
		/// While _targetInRange is true, Update makes no movement decision. aiAttack sets it, and
		/// trigger exit, knockdown or the idle timeout clear it.
		/// </summary>
		private bool _doRandomMove, _targetInRange;
		private bool _isCountingIdle;
		private bool _movePositionLock = false;
		/// <summary>
		/// Set by moveToTargetRandomBack. Together with fastMoveToBack, it keeps the chase timer
		/// from expiring and keeps fast movement on.
		/// </summary>
		private bool _moveToTargetBack = false;

		/// <summary>
		/// Fills characterData with three hard-coded melee attacks, the recovery, non-attack and
		/// hit-area names, and single-entry hit-sound arrays. It then derives fastMoveSpeed from
		/// speed: 3.7 + 0.5 = 4.2. The third attack knocks the target down, and its ground force is
		/// (0.5, 0.35, 0) × 12 = (6, 4.2, 0).
		/// </summary>
		public void getBaseData()
		{
			#region DEFAULT DATA
			autoHideStatus = true;
			maxCombo = 3;
			characterData.speed = 3.7f;
			characterData.attackDatas.Add(new AttackData(
				"attack1", 0.05f, -1,
				new Vector3[1] { new Vector3(-0.2f, 0.9f, 0) }, true));
			characterData.attackDatas.Add(new AttackData(
				"attack2", 0.05f, -1,
				new Vector3[1] { new Vector3(-0.2f, 0.9f, 0) }, true));
			characterData.attackDatas.Add(new AttackData(
				"attack3", 0.1f, -1,
				new Vector3[1] { new Vector3(-0.1f, -0.1f, 0f) }, true));
			characterData.attackDatas[0].shakeCamWhenHit = true;
			characterData.attackDatas[1].shakeCamWhenHit = true;
			characterData.attackDatas[2].shakeCamWhenHit = true;
			characterData.attackDatas[2].hitDown = true;
			characterData.attackDatas[2].attackForce = new Vector3[1] { new Vector3(0.5f, 0.35f, 0) * 12 };
			characterData.attackDatas[2].attackForceAir = new Vector3[1] { new Vector3(0.5f, 0.75f, 0) * 10 };

			#endregion
			#region RECOVERY
			characterData.recoverySpriteName = new string[5] {"hit1", "hit2", "hitfly", "down", "getup"};
			#endregion
			#region UN ATTACK
			characterData.unAttackSpriteName = new string[2] {"down", "dodge"};
			#endregion
			#region AREA
			characterData.attackAreaName = new string[1] { "hit" };
			#endregion
			#region SOUND
			// new int[1] holds a single zero entry, so every attack starts with sound index 0.
			characterData.attackDatas[0].hitSoundIdx = new int[1];
			characterData.attackDatas[1].hitSoundIdx = new int[1];
			characterData.attackDatas[2].hitSoundIdx = new int[1];
			#endregion

			// Must stay after the speed assignment above, since it reads that value.
			fastMoveSpeed = characterData.speed + 0.5f;
		}

		/// <summary>
		/// Sets hp and maxHp to 30. It is virtual, so a subclass can override these values.
		/// </summary>
		public virtual void initBaseData()
		{
			characterData.hp = 30;
			characterData.maxHp = 30;
		}

		public virtual void Awake()
		{
			// Takes the first object tagged targetTag as the starting target. If none is found,
			// objPlayer stays null and Update searches with findClosestTarget.
			objPlayer = GameObject.FindGameObjectWithTag(targetTag);
		}

		/// <summary>
		/// Forces sweepTestRange to 1.5 over any inspector value. It runs base.Start before
		/// getBaseData, so the default attack data is added after base initialisation, then builds
		/// the pool that OnDestroy releases.
		/// </summary>
		public override void Start()
		{
			sweepTestRange = 1.5f;
			
			base.Start();
			getBaseData();
			createPool();
		}

		/// <summary>
		/// Runs the per-frame decision while enabled. With a target and nothing in range, it
		/// attacks from range (Distance type), follows the leader, or chases. Without a target, it
		/// keeps wandering or searches for one. While thinking, it counts down the think timer and
		/// then asks OnThinkEnd or makeRandomDecision for the next action.
		/// </summary>
		public override void Update()
		{
			base.Update();

			if (enabled)
			{
				// No new decision is made while an attack coroutine is waiting or the enemy is
				// recovering from a hit.
				if (!_attackDelay && !isRecoverying())
				{
					if (objPlayer != null)
					{
						if (!_targetInRange && !_thinking)
						{
							if(attackType == baseAttackType.Distance)
							{
								float dist = Vector3.Distance(objPlayer.transform.position, transform.position);
								// The range test is strict: with min 2 and max 6, a distance of
								// exactly 6 does not count as in range, so the enemy moves
								// instead.
								if(dist > minAttackDistance && dist < maxAttackDistance)
								{
									if(!isBaseAttackCoolingDown())
									{
										_targetInRange = true;
										faceToTarget ();
										aiAttack (false, "attack1");
									}
									else
									{
										Debug.Log("base attack is cooling down. Make other desicion.");
										// When the cooldown blocks the attack, the enemy pauses
										// for a random think time instead of moving.
										doThinking();
									}
								}
								else
								{
									_targetInRange = false;
									if (objLeader != null)
									{
										// checkAndFollowLeader returns true while the enemy is
										// heading back to its leader, and the chase only runs
										// otherwise.
										if(!checkAndFollowLeader())
									    {
											move ();
										}
									}
									else
									    move ();
								}
							}
							else
							{
								if (objLeader != null)
								{
									if(!checkAndFollowLeader())
									{
										move ();
									}
								}
								else
								    move ();
							}
						}
					}
					else if (_doRandomMove && !_thinking)
					{
						moveRandom ();
					}
					else if (!_thinking)
					{
						// A new target search happens only when the enemy is neither wandering nor
						// thinking.
						if (maxSearchTargetRange < 0)
							objPlayer = findClosestTarget ();
						else
							objPlayer = findClosestTarget (maxSearchTargetRange);

						if (objLeader == null)
						{
							if (objPlayer == null)
							    moveRandom ();
						}
						else
						{
							checkAndFollowLeader();
						}
					}
				}
				// The think countdown only advances when the enemy is grounded and not attacking,
				// recovering or jumping, so a hit during a pause extends the pause.
				if (_thinking && grounded && !isAttacking () && !isSPAttacking () && !isRecoverying () && !isJumping ())
				{
					animator.Play ("stand");
					_thinkTimer -= Time.deltaTime;
					if (_thinkTimer <= 0)
					{
						bool randomDic = false;
						_thinking = false;
						if (OnThinkEnd != null)
							randomDic = OnThinkEnd ();
						if(!randomDic)
							makeRandomDecision();
					}
				}

				if(isKnockdown)
				{
					// Clearing this after a knockdown lets the next free frame pick a new action
					// instead of staying locked in place.
					if(_targetInRange)
						_targetInRange = false;
				}
			}
			else
			{
				// While disabled, only a walking animation is stopped. Other animations are left
				// alone.
				if (animator.IsAnimationPlaying ("walking"))
				    animator.Play ("stand");
			}
		}

		/// <summary>
		/// Handles the idle timeout, resets a stale walking animation, and ticks the Distance
		/// attack cooldown before base.FixedUpdate. Inside FixedUpdate, Unity's Time.deltaTime
		/// returns the fixed step, so both timers advance at the physics rate.
		/// </summary>
		public override void FixedUpdate()
		{
			//reduce idle count
			if (_idleTimer > 0)
				_idleTimer -= Time.deltaTime;

			//if has target, running out of idle count, not thinking -> reset target
			if (_idleTimer < 0 && _isCountingIdle && !_thinking)
			{
				_targetInRange = false;
				_isCountingIdle = false;
			}

			//start count if in idle
			if(animator.IsAnimationPlaying("stand") && objPlayer != null)
			{
				if(!_isCountingIdle)
				{
					_isCountingIdle = true;
					// Starts the idle window only on the first standing frame, for example 2.5
					// seconds with the default maxThinkTime. Later standing frames leave the
					// countdown running.
					_idleTimer = maxThinkTime;
				}
			}
			else
			{
				_isCountingIdle = false;
			}

			//if no target, is moving, not random moving, still in walking animation. reset animation
			if(!_moving && !_doRandomMove && animator.IsAnimationPlaying("walking") && !isDown() && !isKnockdown && !isSPAttacking())
			{
				// Covers the case where movement state was cleared but the walking clip is still
				// playing.
				animator.Play("stand");
			}

			// Only Distance attackers use the cooldown, which aiAttack sets each time it starts an
			// attack.
			if(attackType == baseAttackType.Distance && _attackCoolDown > 0)
				_attackCoolDown -= Time.fixedDeltaTime;

			base.FixedUpdate();
		}

		public override void OnDestroy()
		{
			// Releases the pool that Start created, before base cleanup.
			releasePool();
			base.OnDestroy();
		}

		public bool isBaseAttackCoolingDown()
		{
			return _attackCoolDown > 0;
		}

		/// <summary>
		/// Handles two cases. With no target, it walks toward the leader when farther than
		/// leaderFollowRange, otherwise it stands. With a target, if the enemy is farther than
		/// maxToLeaderRange from the leader, it drops the target and heads back. It returns
		/// movingToLeader, and when objLeader is null it returns the flag's previous value
		/// unchanged.
		/// </summary>
		public bool checkAndFollowLeader()
		{
			if(objPlayer == null && objLeader != null)
			{
				if(Vector3.Distance(gameObject.transform.position, objLeader.transform.position) > leaderFollowRange)
				{
					// Even within maxToLeaderRange the enemy still walks to the leader here. The
					// flag only marks that it is too far away.
					if(Vector3.Distance(gameObject.transform.position, objLeader.transform.position) > maxToLeaderRange)
					{
						movingToLeader = true;
					}
					faceToTarget(objLeader);
					move(objLeader.transform.position);
				}
				else
				{
					movingToLeader = false;
					animator.Play("stand");
				}
			}

			if(objPlayer != null && objLeader != null)
			{
				if(Vector3.Distance(gameObject.transform.position, objLeader.transform.position) > maxToLeaderRange)
				{
					movingToLeader = true;
					// Clearing the target makes the next Update take the search branch once the
					// enemy is back near the leader.
					objPlayer = null;
					faceToTarget(objLeader);
					move(objLeader.transform.position);
				}
				else
				{
					movingToLeader = false;
				}
			}

			return movingToLeader;
		}

		/// <summary>
		/// Signature of the CustomSP event used for thinkCustom special attacks.
		/// </summary>
		public delegate void customSP(Vector3 targetPos, SpecialAttack sp);
		/// <summary>
		/// Scans every special attack. Each one of an eligible type must pass its frequency roll,
		/// its HP-threshold check and a not-attacking check. Position-based types also need the
		/// target within the attack's trigger distance, an idle enemy and no skill cooldown. They
		/// then compute a destination and start startSPAttack, or hand off to CustomSP for
		/// thinkCustom. buffAllies casts in place, and moveInViewport moves to a random on-screen
		/// point.
		/// </summary>
		public void makeRandomDecision()
		{
			if (characterData.specialAttacks.Count > 0)
			{
				for (int i = 0; i < characterData.specialAttacks.Count; i++)
				{
					if (characterData.specialAttacks[i].type == SpecialAttackType.moveUseTargetFaceDir
					    || characterData.specialAttacks[i].type == SpecialAttackType.moveUseMyFaceDir
					    || characterData.specialAttacks[i].type == SpecialAttackType.moveTowardsTarget
					    || characterData.specialAttacks[i].type == SpecialAttackType.buffAllies
					    || characterData.specialAttacks[i].type == SpecialAttackType.debuffTarget
					    || characterData.specialAttacks[i].type == SpecialAttackType.moveInViewport
					    || characterData.specialAttacks[i].type == SpecialAttackType.thinkCustom
					    || characterData.specialAttacks[i].type == SpecialAttackType.magicAtPos
					    )
					{
						if (randomEnable(characterData.specialAttacks[i].useFrequency) && checkSPisBelowHP(characterData.specialAttacks[i]) && !isAttacking() && !isSPAttacking())
						{
							if (characterData.specialAttacks[i].type == SpecialAttackType.moveUseTargetFaceDir
							    || characterData.specialAttacks[i].type == SpecialAttackType.moveUseMyFaceDir
							    || characterData.specialAttacks[i].type == SpecialAttackType.moveTowardsTarget
							    || characterData.specialAttacks[i].type == SpecialAttackType.thinkCustom
							    || characterData.specialAttacks[i].type == SpecialAttackType.magicAtPos)
							{
								Vector3 targetPos = getTargetPosition();
								// getTargetPosition returning Vector3.zero is treated as "no
								// target", and the attack is skipped.
								if (targetPos != Vector3.zero)
								{
									float d = Vector3.Distance(targetPos, transform.position);
									SpecialAttack spAtk = characterData.specialAttacks[i];
									// Both trigger bounds are strict, so a distance equal to
									// minTriggerDistance or maxTriggerDistance does not fire.
									if (d > spAtk.minTriggerDistance && d < spAtk.maxTriggerDistance && objPlayer != null && isIdle ()
									    && !characterData.isSkillCoolingDown(characterData.specialAttacks[i].name))
									{
										switch (characterData.specialAttacks[i].type)
										{
										case SpecialAttackType.moveUseTargetFaceDir:
											// Offsets along the target's facing. For example, with
											// move (2, 0, 0) and the target facing -1, the
											// destination shifts 2 units toward negative x.
											targetPos += spAtk.attackDatas[0].move * objPlayer.GetComponent<MainControl>().faceDirection;
											break;
										case SpecialAttackType.moveUseMyFaceDir:
											// The sign depends on which side the target stands.
											// With the target to the right, the offset is
											// subtracted.
											if (objPlayer.transform.position.x > transform.position.x)
											{
												targetPos += spAtk.attackDatas[0].move * -1;
											}
											else
											{
												targetPos += spAtk.attackDatas[0].move * 1;
											}
											break;
										
										}
										if(spAtk.createOnGround)
										{
											// This return ends the whole decision, so later
											// special attacks in the list are not tried this
											// cycle.
											if(objPlayer.GetComponent<MainControl>().isDown() || !objPlayer.GetComponent<MainControl>().grounded)
												return;
										}

										// When the move vector has no vertical part, the
										// destination is dropped to ground height.
										if(spAtk.attackDatas[0].move.y == 0)
											targetPos.y = onGroundYPos;
										
										// Random jitter of up to ±randomOffsetX and
										// ±randomOffsetZ. Only the movement types use rx and rz,
										// while magicAtPos uses targetPos as is.
										float rx = targetPos.x + Random.Range(-spAtk.randomOffsetX, spAtk.randomOffsetX);
										float rz = targetPos.z + Random.Range(-spAtk.randomOffsetZ, spAtk.randomOffsetZ);

										faceToTarget ();

										//if cast  immediately
										if(!characterData.specialAttacks[i].castIfAllEnemiesDie)
										   animator.Play(spAtk.name);

										Debug.Log(gameObject.name + " Do action: " + characterData.specialAttacks[i].name + ", pos:" + targetPos.x + "," + targetPos.y + "," + targetPos.z + "\nDistant" + targetPos + "\nType:" + characterData.specialAttacks[i].type);
										if (characterData.specialAttacks[i].type == SpecialAttackType.moveUseTargetFaceDir || characterData.specialAttacks[i].type == SpecialAttackType.moveUseMyFaceDir
										    || characterData.specialAttacks[i].type == SpecialAttackType.moveTowardsTarget)
										{
											// Because && binds tighter than ||, this casts when
											// there is no stage instance, when the flag is set and
											// all loop enemies have died, or when the flag is not
											// set.
											if(StageControl.mainStageControl.instance == null || (characterData.specialAttacks[i].castIfAllEnemiesDie && StageControl.mainStageControl.instance.allLoopEnemiesDie() || !characterData.specialAttacks[i].castIfAllEnemiesDie))
                                            {
												//if cast after half animation
											    if(characterData.specialAttacks[i].castIfAllEnemiesDie)
											         animator.Play(spAtk.name);
											   
											   	StartCoroutine(startSPAttack(characterData.spCastParticleIdx, Vector3.zero, characterData.specialAttacks[i], 0, new Vector3(rx, targetPos.y, rz)));
											}
										}
										else if(characterData.specialAttacks[i].type == SpecialAttackType.thinkCustom)
										{
											//if none in cooling down & event is not null
											if(!characterData.isSkillCoolingDown(characterData.specialAttacks[i].name) && CustomSP != null)
											{
												// The CustomSP handler carries out thinkCustom
												// attacks. Nothing happens when no handler is
												// subscribed.
												CustomSP(targetPos, characterData.specialAttacks[i]);
											}
										}
										else
										{
											// Only magicAtPos reaches this branch. The object is
											// created at the target position plus its configured
											// offset.
											targetPos += characterData.specialAttacks[i].attackDatas[0].createObjectOffset;
											StartCoroutine(startSPAttack(characterData.spCastParticleIdx, Vector3.zero, characterData.specialAttacks[i], 0, targetPos));
											Debug.Log("Casting object at position: " + targetPos.x + "," + targetPos.z);
										}
									}
								}
							}
							else if (characterData.specialAttacks[i].type == SpecialAttackType.buffAllies) //perform base buff for itself, effective toward allies
							{
								if(isIdle ()
									&& !characterData.isSkillCoolingDown(characterData.specialAttacks[i].name)
									&& !isRecoverying ()
									&& !_moving)
								{
									// Casts in place on this enemy, and only when it is idle, not
									// cooling down, not recovering and not moving.
									spAttack(characterData.specialAttacks[i].name, 0);
								}
								else
								{
									Debug.Log ("Skill " + characterData.specialAttacks[i].name + " is cooling down.");
								}
							}
							else if(characterData.specialAttacks [i].type == SpecialAttackType.moveInViewport &&
							        isIdle()
							        && !characterData.isSkillCoolingDown(characterData.specialAttacks[i].name)
							        && !isRecoverying()
							        && !_moving)
							{
								Debug.Log ("Do " + characterData.specialAttacks[i].name + " movement.");

								// rx and ry pick a random spot on screen. The depth is the enemy's
								// own camera-space z ±3, so an enemy 10 units in front of the
								// camera lands 7 to 13 units deep.
								float rx = Random.Range(0f, 1f);
								float ry = Random.Range(0f, 1f);
								float rz = Random.Range (-3f, 3f);

								rz += Camera.main.transform.InverseTransformPoint (transform.position).z;

								Vector3 movePos = Camera.main.ViewportToWorldPoint (new Vector3(rx, ry, rz));
								// The height is reset to the enemy's own, so only x and z come
								// from the viewport point.
								movePos.y = transform.position.y;

								Debug.Log("SP Movement will move to position: " + movePos.x + ", " + movePos.y + ", " + movePos.z);

								animator.Play (characterData.specialAttacks [i].name);
								StartCoroutine(startSPAttack(characterData.spCastParticleIdx, Vector3.zero, characterData.specialAttacks[i], 0, movePos));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Delayed, non-combo attack. It stops movement and sets _attackDelay, which blocks Update
		/// and triggers, then waits attackDelayTime (0.8 seconds by default). "attack1" uses the
		/// base attack, and any other name uses the special attack and its cooldown. Afterwards it
		/// sets _attackCombo, so the next range trigger can chain straight into attackAfterSecs.
		/// </summary>
		IEnumerator readyAttack(string attackName = "attack1")
		{
			_moving = false;
			_attackDelay = true;
			yield return new WaitForSeconds(attackDelayTime);
			if(isAttacking() || isSPAttacking())
			    yield return null;

			if (attackName == "attack1")
				attack ();
			else
			{
				spAttack(attackName);
				checkSPCooldown(attackName);
			}

			_attackDelay = false;
			_attackCombo = true;
		}

		//uses in attack combo
		IEnumerator attackAfterSecs(float delayTime, string attackName = "attack1")
		{
			if(isAttacking() || isSPAttacking())
				yield return null;

			// comboCount is used as an index into attackDatas, which getBaseData fills with three
			// entries.
			if(animator.IsAnimationPlaying(characterData.attackDatas[comboCount].name))
				yield return null;

			_moving = false;
			_attackDelay = true;
			_attackCombo = false;

			yield return new WaitForSeconds(delayTime);

			_attackDelay = false;
			_attackCombo = true;

			if(attackName == "attack1")
				attack ();
			else
			{
				spAttack(attackName);
				checkSPCooldown(attackName);
			}
		}

		/// <summary>
		/// Entry point for trigger callbacks and Update. It resets the playback speed and, when the
		/// target can be hit and nothing is attacking, starts either a combo follow-up (immediately
		/// = true with a combo pending) or the delayed readyAttack. A knocked-down target sends the
		/// enemy wandering instead. With no target, it keeps wandering or searches.
		/// </summary>
		public void aiAttack(bool immediately = false, string attackName = "attack1")
		{
			animator.playbackSpeed = animatorPlaybackSpeed;
			//ai only attack in it's attack type
			if(enabled)
			{
				if (objPlayer != null)
				{
					_targetInRange = true;
					MainControl mainControl = objPlayer.GetComponent<MainControl>();
					if (!mainControl.isKnockdown)
					{
						if (!isAttacking() && !isSPAttacking())
						{
							_targetInRange = true;

							if (immediately)
							{
								// An immediate request without a pending combo, or during a delay,
								// starts nothing. Only _targetInRange and the cooldown below are
								// updated.
								if(_attackCombo && !_attackDelay)
								{
									StartCoroutine (attackAfterSecs(attackComboTime, attackName));
									
									// After maxCombo hits (3 by default), or with comboCount at 0,
									// chaining stops, so the next trigger goes through the delayed
									// path.
									if (comboCount >= maxCombo || comboCount == 0)
									{
										_attackCombo = false;
									}
								}
							}
							else if (!_attackDelay)
							{
								animator.PlayDefaultAnimation();
								StartCoroutine (readyAttack(attackName));
							}

							// The cooldown is armed whenever an attack path is entered, which
							// Update then checks through isBaseAttackCoolingDown.
							if(attackType == baseAttackType.Distance && attackCoolDown > 0)
								_attackCoolDown = attackCoolDown;
						}
					}
					else
					{
						_targetInRange = false;
						moveRandom();
					}
				}
				else if (_doRandomMove && !_thinking)
				{
					moveRandom ();
				}
				else if (!_thinking)
				{
					if (maxSearchTargetRange < 0)
						objPlayer = findClosestTarget();
					else
						objPlayer = findClosestTarget(maxSearchTargetRange);
				}
			}
		}

		/// <summary>
		/// Skips the special attack when a base or special attack is already running, so
		/// overlapping calls from coroutines and decisions are ignored.
		/// </summary>
		public override void spAttack(string spName)
		{
			if(!isAttacking() && !isSPAttacking())
			{

				Debug.Log(name + " AI Perform special attack " + spName);

				base.spAttack(spName);
			}
		}

		public bool checkIsHitCollider(Collider col)
		{
			// Looks up MainControl on the collider's root object. The result is false when the
			// root has none or when that MainControl rejects the collider.
			MainControl mc = col.transform.root.gameObject.GetComponent<MainControl>();
			if(mc != null)
			{
				return mc.isHitCollider(col);
			}

			return false;
		}

		//trigger call function
		public void OnTriggerEnterRange (TriggerInformation triggerInfo)
		{
			Collider hit = triggerInfo.otherObject;

			//check if hit is what i want, and is targetable
			if (checkIsHitCollider (hit) && isTarget (hit.transform.root.gameObject.tag) && !_attackDelay && !isRecoverying () && !isAttacking () && !isSPAttacking ())
			{
				if(triggerInfo.triggerName == "BaseAttackRange")
				{
					//combo if trigger again before delay and never hit another
					if(!_attackCombo && totalHit < 1)
						aiAttack (false,"attack1");
					else
						aiAttack (true,"attack1");
				}
				else
				{
					aiAttack(false, triggerInfo.attackName);
				}
			}
		}

		/// <summary>
		/// Keeps attacking while the target stays inside. Here the immediate combo needs both a
		/// pending combo and at least one hit, which is stricter than the enter handler.
		/// </summary>
		public void OnTriggerStayRange (TriggerInformation triggerInfo)
		{
			Collider hit = triggerInfo.otherObject;
				
			if (checkIsHitCollider (hit) && isTarget (hit.transform.root.gameObject.tag) && !isAttacking () && !isSPAttacking () && !isRecoverying () && !_attackDelay)
			{
				if(triggerInfo.triggerName == "BaseAttackRange")
				{
					//already had combo, attack immediately
					if(_attackCombo && totalHit > 0)
						aiAttack (true);
					else
						aiAttack (false);
				}
				else
				{
					aiAttack(false, triggerInfo.attackName);
				}
			}
		}

		/// <summary>
		/// Leaving the range resets the in-range, delay and combo flags, so Update goes back to
		/// chasing on the next frame.
		/// </summary>
		public void OnTriggerExitRange (TriggerInformation triggerInfo)
		{
			Collider hit = triggerInfo.otherObject;
			if (checkIsHitCollider (hit) && isTarget (hit.transform.root.gameObject.tag))
			{
				_targetInRange = false;
				_attackDelay = false;
				_attackCombo = false;
			}
		}

		/// <summary>
		/// Flips the sprite only when the facing side changes. When the x values are equal, the
		/// enemy faces right (+1).
		/// </summary>
		public void faceToTarget(GameObject obj)
		{
			if(obj.transform.position.x < transform.position.x)
			{
				if(faceDirection > 0)
					flip();
				faceDirection = -1;
			}
			else
			{
				if(faceDirection < 0)
					flip();
				faceDirection = 1;
			}
		}

		/// <summary>
		/// Chase logic called each frame from Update. The first call starts a random chase timer,
		/// and when it expires the enemy thinks. Otherwise it faces the target. If the target is
		/// farther than closestDistant, it wanders to a random point near the target. If closer, it
		/// keeps heading to a locked destination, approaches directly when both face the same way,
		/// or sometimes flanks. Without a target, it searches and thinks.
		/// </summary>
		private void move()
		{
			if (!_moving)
			{
				_moving = true;
				moveTime = Random.Range(minMoveTime, maxMoveTime);
				_moveTimer = moveTime;
			}
			else
			{
				_moveTimer -= Time.deltaTime;
				if (_moveTimer < 0)
				{
					// During a flank with fastMoveToBack, the timer is restarted so the enemy
					// keeps going instead of pausing.
					if(fastMoveToBack && _moveToTargetBack)
					{
						//if fast move to back, reset. wait for target move
						_moveTimer = moveTime;
						return;
					}

					doThinking();
				}
			}
			//face
			if (grounded && !_attackDelay && !isAttacking() && !isSPAttacking() && !isRecoverying())
			{
				if (objPlayer.transform.position.x < transform.position.x)
				{
					if (faceDirection > 0)
						flip();
					faceDirection = -1;
				}
				else
				{
					if (faceDirection < 0)
						flip();
					faceDirection = 1;
				}
			}
			//if target is too far, random move before go to near position
			if (objPlayer != null)
			{
				if (Vector3.Distance(gameObject.transform.position, objPlayer.transform.position) > closestDistant)
				{
					// Picks a point near the target only once. moveRandom then sees _doRandomMove
					// already set and just counts down the randomMoveTime timer (0.8 seconds by
					// default) while moving there fast.
					if (!_doRandomMove && _randomMovePos == Vector3.zero)
					{
						Vector3 randomPos = moveTargetRandomRange();
						_randomMovePos = randomPos;

						//decide position to random move first
						_doRandomMove = true;
						_randomMoveTimer = randomMoveTime;
						_isFastMove = true;
						_movePositionLock = false;
						_moveToTargetBack = false;
					}
					moveRandom ();
				}
				else
				{
					_isFastMove = false;

					//start go to near position
					if (!_doRandomMove || _movePositionLock)
					{
						if (!objPlayer.GetComponent<MainControl>().isKnockdown && grounded)
						{
							// A locked, unreached destination is followed until arrivedPosition
							// reports true. Distance attackers instead recompute a spot at attack
							// range.
							if (_movePositionLock && !arrivedPosition(_fixedMovePos))
							{
								if(fastMoveToBack && _moveToTargetBack)
								{
									_isFastMove = true;
								}
								else
								{
									_isFastMove = false;
								}

								if(attackType == baseAttackType.Distance)
								{
									moveOutFromTarget();
								}
								else
								{
									move (_fixedMovePos);
								}
							}
							//move to meet position
							else
							{
								_movePositionLock = false;

								if (faceDirection == objPlayer.GetComponent<MainControl>().faceDirection)
								{
									if(fastMoveToBack && _moveToTargetBack)
									{
										_isFastMove = true;
									}

									moveToTargetNear();
								}
								else
								{
									float funnyMove = Random.Range(0.0f, 1.0f);
									float zDistant = transform.position.z - objPlayer.transform.position.z;

									// With the default 0.1, about one call in ten with opposite
									// facings tries the flanking move.
									if (funnyMove <= moveBackPercentage)
									{
										if (zDistant > moveBackZRange || zDistant < moveBackZRange)
										{
											//good position, make quick move
											if(fastMoveToBack)
												_isFastMove = true;

											moveToTargetRandomBack();

											// Returning here skips the reset of _isFastMove and
											// _moveToTargetBack below, so the flank keeps its fast
											// speed.
											return;
										}
									}
									//for fast move back
									_isFastMove = false;
									_moveToTargetBack = false;
									if(attackType == baseAttackType.Distance)
									{
										moveOutFromTarget();
									}
									else
									{
										moveToTargetNear();
									}
								}
							}
						}
						else
						{
							moveRandom ();
						}
					}
					else
					{
						//random move
						moveRandom ();
					}
				}
			}
			else
			{
				if (maxSearchTargetRange < 0)
					objPlayer = findClosestTarget();
				else
					objPlayer = findClosestTarget(maxSearchTargetRange);
				// Thinks after every search attempt, so a found target is only chased once the
				// pause ends.
				doThinking();
			}
		}

		/// <summary>
		/// Takes one physics step toward targetPosition when the enemy is free, grounded, alive and
		/// not thinking. It uses fastMoveSpeed or speed: with speed 3.7 and a 0.02 second step, it
		/// moves 0.074 units. It plays walking until the enemy is within 0.1 units. If the sweep
		/// along the horizontal movement hits something not tagged like the target, and no target
		/// is in range, it drops the path, picks a new wander point and thinks.
		/// </summary>
		public void move(Vector3 targetPosition)
		{
			if(!isAttacking() && !isSPAttacking() && !isRecoverying() && !_thinking
			   && !hasDied && !isKnockdown && !animator.isPaused && grounded)
			{
				RaycastHit hit;
				bool sweepTest = false;
				string objName = string.Empty;
				float usingSpeed;

				if (_isFastMove)
				{
					usingSpeed = fastMoveSpeed;
					animator.playbackSpeed = fastMovePlaySpeed;
				}
				else
				{
					usingSpeed = speed;
					animator.playbackSpeed = animatorPlaybackSpeed;
				}
				_moving = true;
				// Any movement cancels a waiting attack and a pending combo.
				_attackDelay = false;
				_attackCombo = false;
				Vector3 originPos = transform.position;
				Vector3 newPos = Vector3.MoveTowards(transform.position, targetPosition, usingSpeed * Time.deltaTime);
				GetComponent<Rigidbody>().MovePosition(newPos);
				Debug.DrawLine(transform.position, targetPosition, Color.red);
				if (Vector3.Distance(transform.position, targetPosition) > 0.1f)
				{
					animator.Play("walking");
				}
				else
				{
					animator.Play("stand");
				}

				//direction of movement
				Vector3 y = transform.position - originPos;
				y.y = 0;
				hit = new RaycastHit();

				sweepTest = performSweepTest(y, sweepTestRange, ref hit);
				if(objPlayer != null)
					objName = objPlayer.transform.tag;

				if(doSweepTest && sweepTest && hit.transform.tag != objName && !_targetInRange)
				{
					_doRandomMove = false;
					_randomMovePos = Vector3.zero;
					moveRandom();

					// moveRandom has just chosen a fresh wander point and cleared objPlayer. This
					// pause then overrides its timing with a random think time.
					doThinking(Random.Range(minThinkTime, maxThinkTime));
				}
			}
		}

		/// <summary>
		/// Locks a destination at attack distance on the enemy's current side. For example, with
		/// the target at x = 10, facing 1 and a range of 3 to 5, the destination x is 5 to 7 at the
		/// enemy's current z.
		/// </summary>
		private void moveOutFromTarget()
		{
			_doRandomMove = false;

			float newPosX = objPlayer.transform.position.x - faceDirection * Random.Range(minAttackDistance, maxAttackDistance);
			Vector3 newPos = new Vector3(newPosX, transform.position.y, transform.position.z);

			//move until position
			_movePositionLock = true;
			_fixedMovePos = newPos;
			move(_fixedMovePos);
		}

		/// <summary>
		/// Move without looking Zdepth, use to go to target
		/// </summary>
		private void moveToTargetNear()
		{
			_doRandomMove = false;

			//make position not over target
			float newPosX = objPlayer.transform.position.x - atkRangeBox.GetComponent<BoxCollider>().size.x * faceDirection + 0.1f * faceDirection;
			// The x stops one attack-box width short of the target, less 0.1. For example, with
			// the target at x = 10, box size.x 1.2 and facing 1, x is 10 - 1.2 + 0.1 = 8.9. The z
			// is offset by half the box's z scale.
			Vector3 newPos = new Vector3(newPosX, transform.position.y, objPlayer.transform.position.z - atkRangeBox.transform.localScale.z / 2);

			//move until position
			_movePositionLock = true;
			_fixedMovePos = newPos;
			move(_fixedMovePos);
		}

		/// <summary>
		/// Moves to target random back.
		/// </summary>
		private void moveToTargetRandomBack()
		{
			// Locks a destination behind the target, on the opposite side of the target's facing,
			// and marks the flank so move() can keep it fast and its timer alive.
			_doRandomMove = false;
			_moveToTargetBack = true;

			//make position not over target
			float newPosX;
			float newPosZ;

			if(attackType == baseAttackType.Distance)
			{
				newPosX = objPlayer.transform.position.x - Random.Range(minAttackDistance, maxAttackDistance) * objPlayer.GetComponent<MainControl>().faceDirection;
			}
			else
			{
				// For melee, the distance behind the target ranges from the attack box width plus
				// the body width up to the box width plus moveRandomRange.
				newPosX = objPlayer.transform.position.x - Random.Range(atkRangeBox.transform.localScale.x + getBodySize().x, atkRangeBox.transform.localScale.x + moveRandomRange)
				* objPlayer.GetComponent<MainControl>().faceDirection;
			}
			//if this enemy z position is greater than player's one, check back to positive value
			if(transform.position.z > objPlayer.transform.position.z)
			{
				// The z is pushed further away on the side the enemy already occupies, by between
				// the box's z scale and moveRandomRange.
				newPosZ = transform.position.z + Random.Range(atkRangeBox.transform.localScale.z, moveRandomRange);
			}
			else
			{
				newPosZ = transform.position.z - Random.Range(atkRangeBox.transform.localScale.z, moveRandomRange);
			}

			//move until position
			_movePositionLock = true;
			_fixedMovePos = new Vector3(newPosX, transform.position.y, newPosZ);

			move(_fixedMovePos);
		}
		
		/// <summary>
		/// Gets new move position
		/// </summary>
		/// <returns>The new move position.</returns>
		private Vector3 moveTargetRandomRange()
		{
			//make random position
			if (objPlayer != null)
			{
				Vector3 newPos;

				if(attackType == baseAttackType.Ranged)
				{
					// For Ranged, a point in a ±moveTargeRandomRange square around the target (±4
					// by default).
					newPos = new Vector3(objPlayer.transform.position.x + Random.Range(-moveTargeRandomRange, moveTargeRandomRange), transform.position.y, objPlayer.transform.position.z + Random.Range(-moveTargeRandomRange, moveTargeRandomRange));
				}
				else
				{
					// For other types, x is offset on the enemy's facing side, but z is only ever
					// offset toward positive z, by the attack distance range.
					newPos = new Vector3(objPlayer.transform.position.x + Random.Range(minAttackDistance, maxAttackDistance) * faceDirection, transform.position.y, objPlayer.transform.position.z + Random.Range(minAttackDistance, maxAttackDistance));
				}
				return newPos;
			}
			else
				moveRandom ();

			return Vector3.zero;
		}
		
		/// <summary>
		/// Move randomly
		/// </summary>
		private void moveRandom()
		{
			// A new wander point is chosen only when none is active and the enemy is not thinking.
			// Clearing objPlayer sends the next Update into the target search.
			if (!_doRandomMove && !_thinking && _randomMovePos == Vector3.zero)
			{
				// The point lies within moveRandomRange (5 by default) of the enemy, flattened to
				// its height.
				_randomMovePos = Random.insideUnitSphere * moveRandomRange + transform.position;
				_randomMovePos.y = transform.position.y;
				_doRandomMove = true;
				_randomMoveTimer = Random.Range(0.1f, randomMoveTime);
				objPlayer = null;
			}
			else
			{
				_randomMoveTimer -= Time.deltaTime;
				// When the timer runs out, the wander state is cleared, and the arrival check
				// below then falls into the thinking branch.
				if (_randomMoveTimer < 0)
				{
					_moving = false;
					_doRandomMove = false;
					_randomMovePos = Vector3.zero;
				}
			}

			if(!arrivedPosition(_randomMovePos) && _randomMovePos != Vector3.zero)
				move(_randomMovePos);
			else
			{
				_moving = false;
				_doRandomMove = false;
				_randomMovePos = Vector3.zero;
				doThinking();
			}
		}

		/// <summary>
		/// Gets a value indicating state of attack delay (when attack another.
		/// </summary>
		/// <returns><c>true</c> if this instance is attack delay; otherwise, <c>false</c>.</returns>
		public override bool isAttackDelay()
		{
			// Exposes _attackDelay to the base class, which covers the readyAttack and
			// attackAfterSecs waits.
			return _attackDelay;
		}

		/// <summary>
		/// Think about what next
		/// </summary>
		public virtual void doThinking()
		{
			thinkTime = Random.Range(minThinkTime, maxThinkTime);
			// The special-attack triggers are re-rolled before the think pause, so
			// makeRandomDecision sees fresh choices when it ends.
			randomEnableSPTrigger();

			//after think ends, think special attack action
			doThinking(thinkTime);
		}

		/// <summary>
		/// Stops movement and starts a think pause of t seconds, which Update counts down only
		/// while the enemy is grounded and free.
		/// </summary>
		public virtual void doThinking(float t)
		{
			_moving = false;
			_thinking = true;
			_thinkTimer = t;
		}

		public virtual void decideAttackMethod()
		{
		}

		public void checkInAttackRange(string attackMove)
		{
		}

		//callbacks ai attack choice
		public delegate bool thinkEnd();
	}
}
