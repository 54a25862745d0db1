/*
 * Configures a shield-carrying enemy on top of EnemyAI1, with one normal attack and one charging
 * special attack. Start fills characterData with default stats, then setAILevel applies the values
 * for AILevel. The attack range and special-attack data are derived after that. The special attack
 * plays a start animation and then the charge through startSPAttack. OnLerpEnd then plays the end
 * animation once the charge move finishes. Running frames alternate two footstep sounds and emit
 * dust.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CharController;
using Sprites;
using Spriter2Unity;
using EnviroParticle;
public class shieldSoldierAI : CharController.EnemyAI1,SetAI{

	/// <summary>
	/// True from the start of the charge until its move ends, and also cleared if recovery begins
	/// during the start animation.
	/// </summary>
	bool	_sp1Attacking;
	/// <summary>
	/// Flipped on each runEffect frame event so that footstep sounds alternate.
	/// </summary>
	bool	_runStep;
	// Use this for initialization
	public override void Start () {
		base.Start();

		//base charater data

		characterData.name = "Shield Soldier";
		characterData.speed = 3.0f;
		characterData.targetTags = new string[]{ "player", "allies" };
		characterData.unAttackSpriteName = new string[]{"down"};

		avoidTag = new string[]{"sceneObject", "boss", "obstacle"};

		maxCombo = 1;
		baseComboTime = 0.5f;

		doSweepTest = true;

		// fastMoveSpeed through thinkWhenFastMove, and speed above, are overwritten by setAILevel
		// for levels 0 to 4. These defaults remain only for other levels.
		fastMoveSpeed = 4.25f;
		fastMovePlaySpeed = 1.35f;
		hpDmgCountTime = 	5f;
		attackDelayTime = 0.8f;
		attackComboTime = 0.25f;

		
		minMoveTime = 1.5f;
		maxMoveTime = 3.0f;
		minThinkTime = 1.5f;
		maxThinkTime = 2.2f;
		randomMoveTime = 2.0f;
		
		sweepTestRange = 1.0f;
		
		moveTargeRandomRange = 8.5f;
		closestDistant = 7.5f;
		
		moveBackPercentage = 0f;
		moveBackZRange = 1f;
		
		fastMoveToBack = true;
		thinkWhenFastMove = true;
		
		characterData.antiKnockdown = 61f;
		characterData.maxAntiKnockdown = 61f;
		characterData.knockDownRecovery = 15;


		
		characterData.antiKnockdownDEF = 1.2f;
		
		characterData.dodgeEnable = false;
		characterData.dodgeDustIdx = 0;
		characterData.dodgeDustPos = new Vector3 (0,-1.1f,0);

		characterData.attackDatas = new List<AttackData>();
		// This is index 0; the settings below address it by that index.
		characterData.attackDatas.Add (new AttackData("attack1", 0.25f, -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0f)} , true));

		characterData.attackDatas[0].damage = 1;
		characterData.attackDatas[0].shakeCamWhenHit = true;
		characterData.attackDatas[0].hitDown = true;
		// Uses sound 0 on cast and sound 1 on hit. The special attack hits with sound 2, and
		// footsteps use sounds 3 and 4.
		characterData.attackDatas[0].castSoundIdx = new int[]{ 0 };
		characterData.attackDatas[0].hitSoundIdx = new int[]{ 1 };
		characterData.attackDatas[0].castSoundVol = 3;
		characterData.attackDatas[0].hitSoundVol = 1;
		characterData.attackDatas[0].castSoundDelay = 0.78f;
		characterData.attackDatas[0].attackForce = new Vector3 []{new Vector3(4f, 5.8f, 0)};
		characterData.attackDatas[0].attackForceAir = new Vector3 []{new Vector3(5f, 5.8f, 0)};


		// Three entries named after the start, charge and end animations. Only entry 0 receives
		// attack data and settings below.
		characterData.specialAttacks.Add (new SpecialAttack ("sp-attack1",0));
		characterData.specialAttacks.Add (new SpecialAttack ("sp-attack1Start",0));
		characterData.specialAttacks.Add (new SpecialAttack ("sp-attack1End",0));
		
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0.0f, -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0f)}));
		characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3 []{new Vector3(7.9f, 6f, 0)};
		characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3 []{new Vector3(8.9f, 8.2f, 0)};
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3 []{new Vector3(13.5f, 0f, 0)};
		characterData.specialAttacks[0].attackDatas[0].hitDown = true;
		characterData.specialAttacks[0].attackDatas[0].move = new Vector3 (6.5f, 0, 0);
		characterData.specialAttacks[0].attackDatas[0].moveEase = easeType.linear;
		characterData.specialAttacks[0].attackDatas[0].moveSpeed = 1.15f;
		characterData.specialAttacks[0].attackDatas[0].moveDelay = 0f;
		characterData.specialAttacks[0].attackDatas[0].moveOffset = 0.17f;
		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.1f;
		characterData.specialAttacks[0].attackDatas[0].damage = 0.8f;
		characterData.specialAttacks[0].attackDatas[0].damageAir = 0.7f;
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[]{ -1 };
		characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[]{ 2 };
		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
		characterData.specialAttacks[0].attackDatas[0].emitDust = true;
		characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25;
		characterData.specialAttacks[0].attackDatas[0].followTarget = FollowTarget.fixZ;
		
		characterData.specialAttacks[0].enable = true;
		
		characterData.specialAttacks[0].useFrequency = 1;
		characterData.specialAttacks[0].enableFrequency = 1;
		// The x position adds the charge move distance: 1 + 6.5 = 7.5.
		characterData.specialAttacks[0].position = new Vector3 (1f + characterData.specialAttacks[0].attackDatas[0].move.x,0.57f,0);
		
		characterData.specialAttacks[0].size = new Vector3 (3.5f, 1f, 5f);
		
		// Second data of entry 0, used for the end animation, with a short 0.35 move.
		characterData.specialAttacks[0].attackDatas.Add (new AttackData ("sp-attack1End", 0.0f, -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0f)}));
		characterData.specialAttacks[0].attackDatas[1].move = new Vector3 (0.35f, 0, 0);
		characterData.specialAttacks[0].attackDatas[1].moveSpeed = 0.75f;
		characterData.specialAttacks[0].attackDatas[1].emitDust = true;


		// Reapplies the current AILevel over the defaults above. A level outside 0 to 4 keeps the
		// defaults.
		setAILevel(AILevel);




		getBaseAttackRange();
		initSPAttackData();
		refreshData();

		// Unsubscribed in OnDestroy.
		MainControl.SPAttackEnd += ShieldSoldierAI_SPAttackEnd;
		
		Debug.Log(gameObject.name + " init complete.");
	}

	public void OnDestroy(){
		MainControl.SPAttackEnd -= ShieldSoldierAI_SPAttackEnd;
		Debug.Log("Destory shieldSoldier event.");
		base.OnDestroy();
	}

	/// <summary>
	/// Waits 0.1 seconds, then recomputes the attack range and refreshes the data.
	/// </summary>
	IEnumerator getRange () {
		yield return new WaitForSeconds(0.10f);
		getBaseAttackRange();
		refreshData();
	}

	/// <summary>
	/// The level 0 stats are written after the base values.
	/// </summary>
	public override void initBaseData(){
		base.initBaseData();

		characterData.level = 0;
		characterData.exp = 5;
		characterData.STR = 8;
		characterData.DEF = 0;
	}

	/// <summary>
	/// Every case sets the same fields. From level 0 to 4, speed rises from 3.0 to 3.85,
	/// fastMoveSpeed from 3.45 to 4.5, attackDelayTime falls from 1.15 to 0.5, and
	/// moveBackPercentage rises from 0.10 to 0.70. fastMoveToBack turns on from level 2. Any other
	/// level only stores AILevel.
	/// </summary>
	public void setAILevel(int lv){
		Debug.Log(ToString() + " called setAILevel(" + lv + ")");
		AILevel = lv;
		switch(lv){
		case 0:
			characterData.speed = 3.0f;

			fastMoveSpeed = 3.45f;
			fastMovePlaySpeed = 1.45f;
			attackDelayTime = 1.15f;
			attackComboTime = 0.2f;
			
			
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			randomMoveTime = 2.0f;
			
			sweepTestRange = 1.0f;
			
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			
			moveBackPercentage = 0.10f;
			moveBackZRange = 1f;
			fastMoveToBack = false;
			thinkWhenFastMove = true;
			break;
		case 1:
			characterData.speed = 3.25f;

			fastMoveSpeed = 3.65f;
			fastMovePlaySpeed = 1.45f;
			attackDelayTime = 0.95f;
			attackComboTime = 0.2f;
			
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			randomMoveTime = 2.0f;
			
			sweepTestRange = 1.0f;
			
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			
			moveBackPercentage = 0.25f;
			moveBackZRange = 1f;
			fastMoveToBack = false;
			thinkWhenFastMove = true;
			break;
		case 2:
			characterData.speed = 3.45f;

			fastMoveSpeed = 3.9f;
			fastMovePlaySpeed = 1.45f;
			attackDelayTime = 0.85f;
			attackComboTime = 0.2f;
			
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			randomMoveTime = 2.0f;
			
			sweepTestRange = 1.0f;
			
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			
			moveBackPercentage = 0.50f;
			moveBackZRange = 1f;
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			break;
		case 3:
			characterData.speed = 3.65f;

			fastMoveSpeed = 4.1f;
			fastMovePlaySpeed = 1.45f;
			attackDelayTime = 0.65f;
			attackComboTime = 0.15f;
			
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			randomMoveTime = 2.0f;
			
			sweepTestRange = 1.0f;
			
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			
			moveBackPercentage = 0.70f;
			moveBackZRange = 1f;
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			break;
		case 4:
			characterData.speed = 3.85f;

			fastMoveSpeed = 4.5f;
			fastMovePlaySpeed = 1.45f;
			attackDelayTime = 0.5f;
			attackComboTime = 0.15f;
			
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			randomMoveTime = 2.0f;
			
			sweepTestRange = 1.0f;
			
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			
			moveBackPercentage = 0.70f;
			moveBackZRange = 1f;
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			break;
		}
	}

	
	//--------------------------------------------------------------------------------------------------------------------
	// __SPAttack Effect__
	//--------------------------------------------------------------------------------------------------------------------

	public override void spAttack (string spName){
		// Only sp-attack1 is handled, and only while isSPAttacking reports false.
		if(spName == "sp-attack1" && !isSPAttacking()) {
			StartCoroutine(spAttack1());
		}
	}
	
	/// <summary>
	/// Polls every frame while the start animation plays, clearing the flag if recovery begins. If
	/// recovery is active when the animation stops, the charge is skipped. Otherwise the charge
	/// animation plays and startSPAttack runs with specialAttacks[0].
	/// </summary>
	IEnumerator spAttack1(){
		animator.Play("sp-attack1Start");

		_sp1Attacking = true;
		
		while(animator.IsAnimationPlaying("sp-attack1Start")){
			if(isRecoverying())
			{
				_sp1Attacking = false;
			}

			yield return null;
		}

		if(!isRecoverying()){
			animator.Play("sp-attack1");
			StartCoroutine (startSPAttack (-1, Vector3.zero,characterData.specialAttacks[0], 0f, new Vector3()));
		}
	}

	void ShieldSoldierAI_SPAttackEnd (GameObject obj, SpecialAttack spInfo)
	{
		Debug.Log (spInfo.name + " end.");
	}

	public override void OnLerpEnd (string actionName, int lerpIdx)
	{
		// When the charge move ends, the flag is cleared and the end animation plays before the
		// base handling.
		if(actionName == "sp-attack1"){
			_sp1Attacking = false;
			animator.Play("sp-attack1End");
		}
		base.OnLerpEnd (actionName, lerpIdx);
	}

	public override void OnSpriteFrameStart (SpriteFactory.Sprite.FrameEvent frameEvent)
	{
		// Successive runEffect events play sound 3 and then sound 4, and dust is emitted at the
		// runDust locator.
		if(frameEvent.eventString == "runEffect"){
			if(_runStep){
				playSound(3, 2);
			}else{
				playSound(4, 2);
			}
			_runStep = !_runStep;
			emitDust(animator.GetLocator("runDust").position);
		}
		base.OnSpriteFrameStart (frameEvent);
	}
}
