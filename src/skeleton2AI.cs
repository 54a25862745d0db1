/*
 * Configures a shield-carrying melee enemy on top of EnemyAI1 and drives its special move, a lunge
 * with a wind-up and a recovery. Start fills characterData with one close attack and a
 * special-attack entry whose first AttackData is the lunge and whose second is a short recovery
 * step. setAILevel then overwrites the movement, timing and lunge settings for the difficulty
 * level, and the base range and special-attack data are rebuilt after that. A lunge runs from
 * spAttack into the spAttack1 coroutine, which plays the wind-up clip and hands off to the base
 * startSPAttack; OnLerpEnd closes it with the end clip, and these methods share the _sp1Attacking
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharController;
public class skeleton2AI : EnemyAI1, SetAI {
	
	public skeleton2AI () {
		
	}
	
	/// <summary>
	/// Works in a fixed order: tuning fields and attack tables first, then setAILevel, then
	/// getBaseAttackRange, initSPAttackData and refreshData last, after every field above holds its
	/// final value.
	/// </summary>
	public override void Start () {
		base.Start ();
		
		characterData.name = "Shield Soldier";
		
		characterData.speed = 3.0f;
		
		characterData.targetTags = new string[] {"player", "allies"};
		
		characterData.unAttackSpriteName = new string[] {"down"};
		
		avoidTag = new string[] {"sceneObject", "boss", "obstacle"};
		
		maxCombo = 1;
		
		baseComboTime = 0.5f;
		
		doSweepTest = true;
		
		fastMoveSpeed = 4.25f;
		fastMovePlaySpeed = 1.35f;
		
		hpDmgCountTime = 5;
		
		attackDelayTime = 0.8f;
		
		attackComboTime = 0.25f;
		
		minMoveTime = 1.5f;
		
		maxMoveTime = 3.0f;
		
		minThinkTime = 1.5f;
		
		maxThinkTime = 2.2f;
		
		randomMoveTime = 2f;
		
		sweepTestRange = 1f;
		
		moveTargeRandomRange = 8.5f;
		
		closestDistant = 7.5f;
		
		// For levels 0 to 4, setAILevel replaces this value and most of this block (level 2, for
		// example, sets moveBackPercentage to 0.5). Edits here therefore only take effect for
		// levels outside that range.
		moveBackPercentage = 0f;
		
		moveBackZRange = 1f;
		
		fastMoveToBack = true;
		
		thinkWhenFastMove = true;
		
		characterData.dodgeEnable = false;
		
		characterData.dodgeDustIdx = 0;
		
		characterData.dodgeDustPos = new Vector3 (0, -1.1f, 0);
		
		characterData.attackDatas = new List<AttackData> ();
		
		// This is the only normal attack, and the lines below address it as attackDatas[0], so it
		// must be added before them.
		characterData.attackDatas.Add (new AttackData ("attack1", 0.15f, -1, new Vector3[] {new Vector3(-0.2f, 0.9f, 0f)}, true));
		
		characterData.attackDatas[0].damage = 1f;
		
		characterData.attackDatas[0].shakeCamWhenHit = true;
		characterData.attackDatas[0].hitDown = true;
		
		characterData.attackDatas[0].castSoundIdx = new int[]{0};
		
		characterData.attackDatas[0].hitSoundIdx = new int[]{1};
		
		characterData.attackDatas[0].castSoundVol = 3;
		
		characterData.attackDatas[0].hitSoundVol = 1;
		
		characterData.attackDatas[0].castSoundDelay = 0.78f;
		
		characterData.attackDatas[0].attackForce = new Vector3[] {new Vector3(4f, 5.8f, 0f)};
		
		characterData.attackDatas[0].attackForceAir = new Vector3[] {new Vector3(5f, 5.8f, 0f)};
		
		// Three special-attack entries are registered by animation name, but only entry 0 receives
		// AttackData. The Start and End names match the wind-up and recovery clips that spAttack1
		// and OnLerpEnd play.
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1Start", 0));
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1End", 0));
		// Entry 0's first AttackData is the lunge hit itself, and its move of 7.5 on x, set below,
		// carries the soldier during the attack.
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0.12f, -1, new Vector3[] {new Vector3(-0.2f, 0.9f, 0f)}));
		
		characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] {new Vector3(7.9f, 7.15f, 0f)};
		characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] {new Vector3(8.9f, 8.2f, 0f)};
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[] {new Vector3(13.5f, 0f, 0f)};
		
		characterData.specialAttacks[0].attackDatas[0].hitDown = true;
		
		characterData.specialAttacks[0].attackDatas[0].move = new Vector3(7.5f, 0, 0);
		
		characterData.specialAttacks[0].attackDatas[0].moveSpeed = 1.15f;
		characterData.specialAttacks[0].attackDatas[0].moveDelay = 0;
		
		characterData.specialAttacks[0].attackDatas[0].moveOffset = 0.1f;
		
		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.25f;
		
		characterData.specialAttacks[0].attackDatas[0].damage = 1.25f;
		
		characterData.specialAttacks[0].attackDatas[0].damageAir = 0.8f;
		
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[]{-1};
		
		characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[]{1};
		
		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
		
		characterData.specialAttacks[0].attackDatas[0].emitDust = true;
		
		characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25;
		characterData.specialAttacks[0].attackDatas[0].followTarget = FollowTarget.fixZ;
		
		characterData.specialAttacks[0].enable = true;
		
		characterData.specialAttacks[0].useFrequency = 1f;
		
		characterData.specialAttacks[0].enableFrequency = 1f;
		
		// Places the trigger box beyond the lunge's travel: 2 + move.x = 2 + 7.5 gives x 9.5. This
		// line reads move, so it must stay after the line that assigns it.
		characterData.specialAttacks[0].position = new Vector3(2f + characterData.specialAttacks[0].attackDatas[0].move.x, 0.57f, 0);
		
		characterData.specialAttacks[0].size = new Vector3(2.15f, 1.5f, 3.2f);
		
		// The second AttackData, at index 1, is a recovery step of 0.5 on x tied to the
		// sp-attack1End clip. It has to be added after index 0 so the index-1 lines below are
		// valid.
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1End", 0, -1, new Vector3[] {new Vector3(-0.2f, 0.9f, 0f)}));
		characterData.specialAttacks[0].attackDatas[1].move = new Vector3(0.5f, 0, 0);
		characterData.specialAttacks[0].attackDatas[1].moveSpeed = 1.15f;
		characterData.specialAttacks[0].attackDatas[1].emitDust = true;
		// For levels 0 to 4 this also sets entry 0 to enable = false and useFrequency 0, replacing
		// the true and 1 assigned just above.
		setAILevel(AILevel);
		
		getBaseAttackRange();
		
		initSPAttackData();
		
		refreshData();
		
		// SPAttackEnd is reached through the type name, so it is a static event, and each instance
		// that runs Start adds one handler here.
		MainControl.SPAttackEnd += ShieldSoldierAI_SPAttackEnd;
		UnityEngine.Debug.Log(gameObject.name + " init complete.");
	}
	
	/// <summary>
	/// Removes the handler added at the end of Start so the static event no longer holds this
	/// component once it is destroyed.
	/// </summary>
	public void OnDestroy () {
		MainControl.SPAttackEnd -= ShieldSoldierAI_SPAttackEnd;
		Debug.Log("Destory shieldSoldier event.");
		base.OnDestroy();
	}
	
	/// <summary>
	/// Set true when the wind-up starts. It is cleared when OnLerpEnd sees the sp-attack1 movement
	/// finish, or earlier if recovery is detected during the wind-up.
	/// </summary>
	private bool _sp1Attacking;
	/// <summary>
	/// Flips on every runEffect frame event to alternate between two footstep sounds.
	/// </summary>
	private bool _runStep;
	
	/// <summary>
	/// Waits 0.1 s of scaled game time, then recomputes the base attack range and refreshes the
	/// data.
	/// </summary>
	private IEnumerator getRange () {
		yield return new WaitForSeconds(0.1f);
		getBaseAttackRange();
		refreshData();
	}
	
	/// <summary>
	/// Calls the base first so that these four values replace whatever it assigns.
	/// </summary>
	public override void initBaseData () {
		base.initBaseData();
		characterData.level = 0;
		characterData.exp = 5;
		characterData.STR = 8;
		characterData.DEF = 0;
	}
	
	/// <summary>
	/// Maps AILevel 0 to 4 onto movement and attack pacing. Speed rises from 2.65 to 3.2 and
	/// attackDelayTime falls from 1.15 to 0.5. Any other lv still stores AILevel but leaves Start's
	/// values in place.
	/// </summary>
	public void setAILevel(int lv) {
		Debug.Log(this + " called setAILevel(" + lv + ")");
		AILevel = lv;
		switch (lv) {
		case 0 :
			characterData.speed = 2.65f;
			fastMoveSpeed = 2.95f;
			fastMovePlaySpeed = 1.45f;
			attackDelayTime = 1.15f;
			attackComboTime = 0.2f;
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			randomMoveTime = 2f;
			sweepTestRange = 1f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			moveBackPercentage = 0.1f;
			moveBackZRange = 1f;
			fastMoveToBack = false;
			thinkWhenFastMove = true;
			if (characterData.attackDatas.Count > 0) {
				
			}
			// At every level the lunge starts disabled with useFrequency 0. Only enableFrequency
			// rises with level, from 0.25 here to 0.65 at level 4.
			if (characterData.specialAttacks.Count > 0) {
				characterData.specialAttacks[0].enable = false;
				characterData.specialAttacks[0].useFrequency = 0f;
				characterData.specialAttacks[0].enableFrequency = 0.25f;
			}
			break;
		case 1 :
			characterData.speed = 2.85f;
			fastMoveSpeed = 3.15f;
			fastMovePlaySpeed = 1.45f;
			attackDelayTime = 0.95f;
			attackComboTime = 0.2f;
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			randomMoveTime = 2f;
			sweepTestRange = 1f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			moveBackPercentage = 0.25f;
			moveBackZRange = 1f;
			fastMoveToBack = false;
			thinkWhenFastMove = true;
			if (characterData.specialAttacks.Count > 0) {
				characterData.specialAttacks[0].enable = false;
				characterData.specialAttacks[0].useFrequency = 0f;
				characterData.specialAttacks[0].enableFrequency = 0.35f;
			}
			break;
		case 2 :
			characterData.speed = 3.0f;
			fastMoveSpeed = 3.4f;
			fastMovePlaySpeed = 1.45f;
			attackDelayTime = 0.85f;
			attackComboTime = 0.2f;
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			randomMoveTime = 2f;
			sweepTestRange = 1f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			moveBackPercentage = 0.5f;
			moveBackZRange = 1f;
			// From level 2 up fastMoveToBack is on, and moveBackPercentage climbs to 0.5, then to
			// 0.7 at levels 3 and 4.
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			if (characterData.specialAttacks.Count > 0) {
				characterData.specialAttacks[0].enable = false;
				characterData.specialAttacks[0].useFrequency = 0f;
				characterData.specialAttacks[0].enableFrequency = 0.45f;
			}
			break;
		case 3 :
			characterData.speed = 3.15f;
			fastMoveSpeed = 3.6f;
			fastMovePlaySpeed = 1.45f;
			attackDelayTime = 0.65f;
			attackComboTime = 0.15f;
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			randomMoveTime = 2f;
			sweepTestRange = 1f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			moveBackPercentage = 0.7f;
			moveBackZRange = 1f;
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			if (characterData.specialAttacks.Count > 0) {
				characterData.specialAttacks[0].enable = false;
				characterData.specialAttacks[0].useFrequency = 0f;
				characterData.specialAttacks[0].enableFrequency = 0.55f;
			}
			break;
		case 4 :
			characterData.speed = 3.2f;
			fastMoveSpeed = 3.6f;
			fastMovePlaySpeed = 1.45f;
			attackDelayTime = 0.5f;
			attackComboTime = 0.15f;
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			randomMoveTime = 2f;
			sweepTestRange = 1f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			moveBackPercentage = 0.7f;
			moveBackZRange = 1f;
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			if (characterData.specialAttacks.Count > 0) {
				characterData.specialAttacks[0].enable = false;
				characterData.specialAttacks[0].useFrequency = 0f;
				characterData.specialAttacks[0].enableFrequency = 0.65f;
			}
			break;
		}
	}
	
	/// <summary>
	/// Handles only sp-attack1, and only when the base reports no special attack in progress, so a
	/// request made during a lunge is dropped. Other names do nothing here.
	/// </summary>
	public override void spAttack (string spName) {
		if (spName == "sp-attack1" && !isSPAttacking()) {
			StartCoroutine(spAttack1());
		}
		else {
			
		}
	}
	
	/// <summary>
	/// Plays the wind-up clip, polls once per frame until it stops, and fires the lunge only if the
	/// soldier is not in recovery at that moment. Recovery when the wind-up ends therefore cancels
	/// the attack.
	/// </summary>
	private IEnumerator spAttack1 () {
		animator.Play ("sp-attack1Start");
		_sp1Attacking = true;
		while (animator.IsAnimationPlaying("sp-attack1Start")) {
			// The flag is cleared as soon as recovery is seen, but the loop still waits for the
			// start clip to stop.
			if (isRecoverying()) {
				_sp1Attacking = false;
			}
			yield return null;
		}
		if (!isRecoverying()) {
			animator.Play("sp-attack1");
			// Passes entry 0 to the base startSPAttack with particle index -1 and a zero offset.
			// The end of its sp-attack1 movement is handled in OnLerpEnd.
			StartCoroutine(startSPAttack(-1, Vector3.zero, characterData.specialAttacks[0], 0));
		}
	}
	
	/// <summary>
	/// Runs on every SPAttackEnd raise and only logs the ended attack's name.
	/// </summary>
	private void ShieldSoldierAI_SPAttackEnd (GameObject obj, SpecialAttack spInfo) {
		Debug.Log(spInfo.name + " end.");
	}
	
	/// <summary>
	/// When the sp-attack1 movement lerp finishes, clears the flag and switches to the end clip
	/// before the base handling runs. Other action names pass straight to the base.
	/// </summary>
	public override void OnLerpEnd (string actionName, int lerpIdx) {
		
		if (actionName == "sp-attack1") {
			_sp1Attacking = false;
			animator.Play("sp-attack1End");
			
		}
		
		base.OnLerpEnd (actionName, lerpIdx);
	}
	
	/// <summary>
	/// Alternates footstep sounds 3 and 2, starting with 3 because _runStep starts false, and emits
	/// dust at the runDust locator. Every frame event, runEffect or not, then reaches the base.
	/// </summary>
	public override void OnSpriteFrameStart (SpriteFactory.Sprite.FrameEvent frameEvent) {
		if (frameEvent.eventString == "runEffect") {
			
			if (_runStep) {
				playSound (2, 2);
			}
			else {
				playSound(3, 2);
			}
			
			_runStep = !_runStep;
			
			emitDust (animator.GetLocator("runDust").position);
		}
		
		base.OnSpriteFrameStart (frameEvent);
	}
	
}
