/*
 * Sets up an elite soldier enemy on top of EnemyAI1. Start first lets the base class set up. It
 * then writes movement, combo, knockdown and sound values into characterData, tunes the three
 * existing normal attacks and adds one special attack. Next it calls setAILevel with the current
 * AILevel, which replaces most of those movement and timing values, and the special attack's
 * on/off and frequency values, with a per-level preset. Only after that are the attack range and
 * special-attack data computed and refreshed. initBaseData supplies the level-1 stats, and
 * getRange repeats the range refresh after a short wait.
 */
using UnityEngine;
using CharController;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Values that both Start and setAILevel assign (speed, fastMoveSpeed, attackDelayTime,
/// moveBackPercentage, fastMoveToBack and the rest) keep their Start value only when AILevel is
/// outside 0 to 4, because the switch has no default case.
/// </summary>
public class soldier2EliteAI : EnemyAI1, SetAI {
	public override void Start() {
		// Runs before the assignments below so that they, not any values the base class gives the
		// same fields, are the ones kept.
		base.Start();
		
		//setting
		characterData.speed = 3.5f;				//move to target speed [units/s]
		characterData.targetTags = new string[] {"player", "allies"}; //help with this tag

		characterData.unAttackSpriteName = new string[]{"down"};		//can't attack with sprite name
		
		avoidTag = new string[] {"sceneObject", "boss", "obstacle"};	//avoid this tag
		
		maxCombo = 3;					//combo for attack
		baseComboTime = 2.35f;			//waiting combo time (=restTime)
		
		doSweepTest = true;				//do avoid when test front is object
		
		fastMoveSpeed = 5.2f;			//speed back to behind target
		fastMovePlaySpeed = 1.45f;		//moveBack ani play speed

		hpDmgCountTime = 5f;			//add count time that hp recover
		
		attackDelayTime = 0.8f;			//delay before attack
		attackComboTime = 0.25f;		//delay before combo attack
		minMoveTime = 1.5f;				//minTime for move
		maxMoveTime = 3f;				//maxTime for move
		minThinkTime = 1.5f;			//minTime for think (change move type)
		maxThinkTime = 2.2f;			//maxTime for think
		randomMoveTime = 2f;			//moveTime for random move
		
		sweepTestRange = 1f;			//distant for avoid object
		moveTargeRandomRange = 8.5f;
		closestDistant = 7.5f;			//closet distant
		moveBackPercentage = 0.1f;		//first chance to move back chance
		moveBackZRange = 1f;			//range for fast move
		fastMoveToBack = true;			//moveback mode is fastmove
		thinkWhenFastMove = true;
		
		//CharacterData
		characterData.antiKnockdown = 37f;		//anti for knockdown
		characterData.maxAntiKnockdown  = 37f;		//max anti knockdown
		characterData.knockDownRecovery = 10f;		//time to recover after knockdown
		characterData.dodgeEnable = false;
		
		// Indexes 0 to 2 are not created here, so characterData.attackDatas must already hold at
		// least three entries when Start runs, or these lines throw an index error.
		characterData.attackDatas[0].damage = 0.3f;
		characterData.attackDatas[1].damage = 0.3f;
		characterData.attackDatas[2].damage = 1f;
		
		characterData.attackDatas[0].damageAir = 0.75f;
		characterData.attackDatas[1].damageAir = 0.75f;
		characterData.attackDatas[2].damageAir = 1f;
		
		// new int[1] is a one-element array whose only value is 0, so each cast sound here uses
		// index 0; only the third attack switches to hit sound 3 at the louder volume 5.
		characterData.attackDatas[0].castSoundIdx = new int[1];		//slash sd
		characterData.attackDatas[0].hitSoundIdx = new int[] {2};		//sword
		characterData.attackDatas[0].castSoundVol = 1f;
		characterData.attackDatas[0].hitSoundVol = 3f;
		characterData.attackDatas[1].castSoundIdx = new int[1];		//slash sd
		characterData.attackDatas[1].hitSoundIdx = new int[] {2};		//sword
		characterData.attackDatas[1].castSoundVol = 1f;
		characterData.attackDatas[1].hitSoundVol = 3f;
		characterData.attackDatas[2].castSoundIdx = new int[1];		
		characterData.attackDatas[2].hitSoundIdx = new int[] {3};		
		characterData.attackDatas[2].castSoundVol = 1f;
		characterData.attackDatas[2].hitSoundVol = 5f;
		// Only the third hit of the three-hit combo knocks down and shakes the camera, and only it
		// moves the soldier 1.75 units forward, at moveSpeed 5.5 after a moveDelay of 0.4.
		characterData.attackDatas[2].hitDown = true;
		characterData.attackDatas[2].shakeCamWhenHit = true;
		
		characterData.attackDatas[2].move = new Vector3(1.75f, 0f, 0f);
		characterData.attackDatas[2].moveDelay = 0.4f;
		characterData.attackDatas[2].moveSpeed = 5.5f;
		characterData.attackDatas[2].attackForce = new Vector3[] { new Vector3(8f,4.8f,0f) };
		characterData.attackDatas[2].attackForceAir = new Vector3[] { new Vector3(11f,4.8f,0f) };
		//SpecialAttack###########
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1",0));
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0, -1, new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}));
		
		//sp-attack-1
		characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] { new Vector3(8.9f, 5f, 0f) };
		characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(9.9f, 6.2f, 0f) };
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[]{new Vector3(15f,0,0)};
		characterData.specialAttacks[0].attackDatas[0].hitDown = true;
		characterData.specialAttacks[0].attackDatas[0].move = new Vector3(2.85f,0,0);
		characterData.specialAttacks[0].attackDatas[0].moveSpeed = 5.5f;
		characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.7f;
		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.35f;
		characterData.specialAttacks[0].attackDatas[0].damage = 1.2f;
		characterData.specialAttacks[0].attackDatas[0].damageAir = 0.8f;
		
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[1];		//slash sd
		characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[] {3};		//sword
		
		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
		characterData.specialAttacks[0].attackDatas[0].emitDust = true;
		characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25f;
		
		//SpecialAttack settings
		characterData.specialAttacks[0].enable = true;
		characterData.specialAttacks[0].useFrequency  = 1f;
		characterData.specialAttacks[0].enableFrequency = 0.5f;
		// The area's x includes the attack's own forward move: 2.125 + 2.85 = 4.975, so changing
		// that move.x also shifts this area.
		characterData.specialAttacks[0].position = new Vector3(2.125f+characterData.specialAttacks[0].attackDatas[0].move.x, 0.81f, 0f);
		characterData.specialAttacks[0].size = new Vector3(3.11f, 0.71f, 2.5f);
		//###################
		setAILevel(AILevel);
		getBaseAttackRange();
		initSPAttackData();
		refreshData();
			
		Debug.Log(gameObject.name+" init complete.");
	}
	
	/// <summary>
	/// Waits 0.1 seconds before re-reading the base attack range and refreshing, so it must be
	/// started as a coroutine for the wait to happen.
	/// </summary>
	IEnumerator getRange() {
		yield return new WaitForSeconds(0.1f);
		getBaseAttackRange();
		refreshData();
	}
	
	/// <summary>
	/// Calls the base version first, then fixes this soldier at level 1 with 5 exp, STR 8 and DEF
	/// 0.
	/// </summary>
	public override void initBaseData() {
		base.initBaseData();
		characterData.level = 1;
		characterData.exp = 5;
		characterData.STR = 8;
		characterData.DEF = 0;
	}
	
	////////////////////setAI level//////////////
	public void setAILevel(int lv) {
		// The logged count shows whether the special attack exists yet; when it is 0 the guarded
		// blocks below skip every special-attack setting.
		Debug.Log(ToString()+" called setAILevel("+lv+"), List status: "+characterData.specialAttacks.Count);
		AILevel = lv;
		// Across levels 0 to 4, speed goes 3.2, 3.2, 3.2, 3.6, 4, fastMoveSpeed rises from 4.8 to
		// 6, attackDelayTime falls from 0.8 to 0.45, and moveBackPercentage rises from 0.1 to 0.7;
		// levels 0 and 1 keep fastMoveToBack off.
		switch(lv) {
			case 0:	//easy
				characterData.speed = 3.2f;
				fastMoveSpeed = 4.8f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.8f;
				attackComboTime = 0.2f;
				minMoveTime = 1.5f;
				maxMoveTime = 3f;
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
				
				if(characterData.specialAttacks.Count > 0) {
					// Level 0 switches the special attack off with useFrequency 0. Levels 1 to 4
					// enable it, with enableFrequency 0.15, 0.35, 0.55, 0.7 and useFrequency 0.05,
					// 0.1, 0.15, 0.05.
					characterData.specialAttacks[0].enable = false;
					characterData.specialAttacks[0].useFrequency = 0f;
					characterData.specialAttacks[0].enableFrequency = 0.1f;
				}
				break;
			case 1:
				characterData.speed = 3.2f;
				fastMoveSpeed = 5f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.7f;
				attackComboTime = 0.2f;
				minMoveTime = 1.5f;
				maxMoveTime = 3f;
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
				
				if(characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = true;
					characterData.specialAttacks[0].useFrequency = 0.05f;
					characterData.specialAttacks[0].enableFrequency = 0.15f;
				}
				break;
			case 2:
				characterData.speed = 3.2f;
				fastMoveSpeed = 5.3f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.6f;
				attackComboTime = 0.2f;
				minMoveTime = 1.5f;
				maxMoveTime = 3f;
				minThinkTime = 1.5f;
				maxThinkTime = 2.2f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0.5f;
				moveBackZRange = 1f;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
				
				if(characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = true;
					characterData.specialAttacks[0].useFrequency = 0.1f;
					characterData.specialAttacks[0].enableFrequency = 0.35f;
				}
				break;
			case 3:
				characterData.speed = 3.6f;
				fastMoveSpeed = 5.6f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.5f;
				attackComboTime = 0.15f;
				minMoveTime = 1.5f;
				maxMoveTime = 3f;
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
				
				if(characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = true;
					characterData.specialAttacks[0].useFrequency = 0.15f;
					characterData.specialAttacks[0].enableFrequency = 0.55f;
				}
				break;
			case 4://hard
				characterData.speed = 4f;
				fastMoveSpeed = 6f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.45f;
				attackComboTime = 0.15f;
				minMoveTime = 1.5f;
				maxMoveTime = 3f;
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
				
				if(characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = true;
					characterData.specialAttacks[0].useFrequency = 0.05f;
					characterData.specialAttacks[0].enableFrequency = 0.7f;
				}
				
				break;
		}
	}
}
