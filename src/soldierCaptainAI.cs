/*
 * Sets up a captain soldier enemy on top of EnemyAI1. Start lets the base class set up, then sets
 * movement and combo values. It replaces the normal attack list with three new attacks and adds
 * one special attack that uses a jump ease. A loop then sets each normal attack's hit volume to
 * 0.8. After that, setAILevel applies a per-level preset that switches the special attack off at
 * every level from 0 to 4. initBaseData supplies the level-1 stats and, when a special attack
 * already exists, turns it on with useFrequency 0 and enableFrequency 1.
 */
using UnityEngine;
using CharController;
using System.Collections.Generic;

public class soldierCaptainAI : EnemyAI1, SetAI {

	public override void Start() {
		// Runs before the settings below so that they, not any values the base class gives the
		// same fields, are the ones kept.
		base.Start();
		
		//setting
		characterData.speed = 3.5f;				//move to target speed [units/s]
		// speedZ is half the forward speed here, 1.75 against 3.5; setAILevel later changes speed
		// but never touches speedZ, so it stays 1.75 at every level.
		characterData.speedZ = 1.75f;
		characterData.targetTags = new string[] {"player", "allies"}; //help with this tag

		characterData.unAttackSpriteName = new string[]{"down"};		//can't attack with sprite name
		
		avoidTag = new string[] {"sceneObject", "boss", "obstacle"};	//avoid this tag
		
		maxCombo = 3;					//combo for attack
		baseComboTime = 2.75f;			//waiting combo time (=restTime)
		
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
		characterData.dodgeEnable = false;
		
		// The list is replaced rather than edited, so any attacks already in it are dropped and
		// indexes 0 to 2 below are exactly the three added here.
		characterData.attackDatas = new List<AttackData>();
		characterData.attackDatas.Add(new AttackData("attack1", 0.05f, -1, new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}, true));
		
		characterData.attackDatas.Add(new AttackData("attack2", 0.05f, -1, new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}, true));
		
		characterData.attackDatas.Add(new AttackData("attack3", 0.15f, -1, new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}, true));
		
		characterData.attackDatas[0].damage = 0.6f;
		characterData.attackDatas[1].damage = 0.8f;
		characterData.attackDatas[2].damage = 1f;
		
		// Only the first two attacks get damageAir here; the third keeps whatever AttackData
		// starts with.
		characterData.attackDatas[0].damageAir = 1f;
		characterData.attackDatas[1].damageAir = 1f;
		
		characterData.attackDatas[0].castSoundIdx = new int[1];		//slash sd
		characterData.attackDatas[0].hitSoundIdx = new int[] {2};		//sword
		characterData.attackDatas[0].castSoundVol = 0.5f;
		// These hit volumes of 2, 2 and 3 do not last: the loop after the special-attack setup
		// sets hitSoundVol to 0.8 on all three normal attacks.
		characterData.attackDatas[0].hitSoundVol = 2f;
		characterData.attackDatas[1].castSoundIdx = new int[1];		//slash sd
		characterData.attackDatas[1].hitSoundIdx = new int[] {2};		//sword
		characterData.attackDatas[1].castSoundVol = 0.5f;
		characterData.attackDatas[1].hitSoundVol = 2f;
		characterData.attackDatas[2].castSoundIdx = new int[1];		
		characterData.attackDatas[2].hitSoundIdx = new int[] {3};		
		characterData.attackDatas[2].castSoundVol = 0.5f;
		// Of the three normal attacks, only the third knocks down, and only it gets attackForce
		// values.
		characterData.attackDatas[2].hitDown = true;
		characterData.attackDatas[2].hitSoundVol = 3f;
		
		characterData.attackDatas[2].attackForce = new Vector3[] { new Vector3(7.5f,5.8f,0f) };
		characterData.attackDatas[2].attackForceAir = new Vector3[] { new Vector3(8.7f,4.8f,0f) };
		
		//SpecialAttack###########
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1",0));
		// Index 0 is the special attack just added only if specialAttacks was empty before the
		// Add.
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0, -1, new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}));
		characterData.specialAttacks[0].randomOffsetX = 0;
		characterData.specialAttacks[0].randomOffsetZ = 0.1f;
		
		//sp-attack-1
		characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] { new Vector3(5f, 5f, 0f) };
		characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(6f, 6.2f, 0f) };
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[]{new Vector3(15f,0,0)};
		characterData.specialAttacks[0].attackDatas[0].hitDown = true;
		characterData.specialAttacks[0].attackDatas[0].setGrounded = false;
		// The lunge covers 3.85 units at moveSpeed 2.25 over moveTime 1, starting after moveDelay
		// 0.41.
		characterData.specialAttacks[0].attackDatas[0].move = new Vector3(3.85f,0,0);
		characterData.specialAttacks[0].attackDatas[0].moveSpeed = 2.25f;
		characterData.specialAttacks[0].attackDatas[0].moveTime = 1f;
		characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.41f;
		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.25f;
		characterData.specialAttacks[0].attackDatas[0].damage = 1.2f;
		characterData.specialAttacks[0].attackDatas[0].damageAir = 0.8f;
		
		// The cast sound uses index 1 and waits 1.4, well after the 0.41 move delay.
		characterData.specialAttacks[0].attackDatas[0].castSoundDelay = 1.4f;
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[] {1};		//slash sd
		characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[] {3};		//sword

		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
		characterData.specialAttacks[0].attackDatas[0].emitDust = true;
		characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25f;
		
		characterData.specialAttacks[0].attackDatas[0].moveEase = easeType.jump;
		characterData.specialAttacks[0].attackDatas[0].followTarget = FollowTarget.fixZ;
		
		//SpecialAttack settings
		characterData.specialAttacks[0].enable = true;
		characterData.specialAttacks[0].useFrequency  = 1f;
		characterData.specialAttacks[0].enableFrequency = 0.5f;
		// x = 2 + 3.85 = 5.85, so changing the attack's move.x also shifts this hit area; its size
		// is 2.25 by 1.25 by 2.5.
		characterData.specialAttacks[0].position = new Vector3(2f+characterData.specialAttacks[0].attackDatas[0].move.x, 0.8f, 0f);
		characterData.specialAttacks[0].size = new Vector3(2.25f, 1.25f, 2.5f);
		//###################
		
		foreach(AttackData ad in characterData.attackDatas) {
			// Touches only the three normal attacks; the special attack's AttackData sits in
			// specialAttacks[0].attackDatas and keeps its own hitSoundVol.
			ad.hitSoundVol = 0.8f;
		}
		
		// Runs after all setup, so for AILevel 0 to 4 its preset replaces the special attack's
		// enable true, useFrequency 1 and enableFrequency 0.5 set above.
		setAILevel(AILevel);
		getBaseAttackRange();
		initSPAttackData();
		refreshData();
		Debug.Log(gameObject.name+" init complete.");
	}
	
	public override void initBaseData() {
		base.initBaseData();
		characterData.level = 1;
		characterData.exp = 5;
		characterData.STR = 8;
		characterData.DEF = 0;
		
		// Acts only if the special attack already exists when this runs; a later setAILevel call
		// with a level from 0 to 4 sets enable back to false and replaces enableFrequency.
		if(characterData.specialAttacks.Count > 0) {
			characterData.specialAttacks[0].enable = true;
			characterData.specialAttacks[0].useFrequency = 0f;
			characterData.specialAttacks[0].enableFrequency = 1f;
		}
	}
	
	////////////////////setAI level//////////////
	public override void setAILevel(int lv) {
		Debug.Log(ToString()+" called setAILevel("+lv+")");
		AILevel = lv;
		// From level 0 to 4, speed climbs from 3.75 to 5.35 and fastMoveSpeed from 5 to 6.25.
		// attackDelayTime falls from 0.75 to 0.25 and attackComboTime from 0.1 to 0.03. The think
		// window narrows from 0.8–1.6 to 0.4–0.75, while move time stays 1–2.
		switch(lv) {
			case 0:	//easy
				characterData.speed = 3.75f;
				fastMoveSpeed = 5f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.75f;
				attackComboTime = 0.1f;
				minMoveTime = 1f;
				maxMoveTime = 2f;
				minThinkTime = 0.8f;
				maxThinkTime = 1.6f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0.25f;
				moveBackZRange = 1f;
				// Only level 0 leaves fastMoveToBack off; levels 1 to 4 set it true.
				fastMoveToBack = false;
				thinkWhenFastMove = true;
				
				if(characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = false;
					characterData.specialAttacks[0].useFrequency = 0f;
					characterData.specialAttacks[0].enableFrequency = 0.25f;
				}
				
				break;
			case 1:
				characterData.speed = 3.9f;
				fastMoveSpeed = 5.25f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.55f;
				attackComboTime = 0.1f;
				minMoveTime = 1f;
				maxMoveTime = 2f;
				minThinkTime = 0.6f;
				maxThinkTime = 1.5f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0.35f;
				moveBackZRange = 1f;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
				
				if(characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = false;
					characterData.specialAttacks[0].useFrequency = 0f;
					characterData.specialAttacks[0].enableFrequency = 0.35f;
				}
				break;
			case 2:
				characterData.speed = 4.2f;
				fastMoveSpeed = 5.5f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.42f;
				attackComboTime = 0.05f;
				minMoveTime = 1f;
				maxMoveTime = 2f;
				minThinkTime = 0.5f;
				maxThinkTime = 1.15f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0.45f;
				moveBackZRange = 1f;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
	
				if(characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = false;
					characterData.specialAttacks[0].useFrequency = 0f;
					characterData.specialAttacks[0].enableFrequency = 0.45f;
				}
				break;
			case 3:
				characterData.speed = 4.5f;
				fastMoveSpeed = 5.75f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.3f;
				attackComboTime = 0.05f;
				minMoveTime = 1f;
				maxMoveTime = 2f;
				minThinkTime = 0.5f;
				maxThinkTime = 0.9f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0.45f;
				moveBackZRange = 1f;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
				
				if(characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = false;
					characterData.specialAttacks[0].useFrequency = 0f;
					characterData.specialAttacks[0].enableFrequency = 0.55f;
				}
				break;
			case 4://hard
				characterData.speed = 5.35f;
				fastMoveSpeed = 6.25f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.25f;
				attackComboTime = 0.03f;
				minMoveTime = 1f;
				maxMoveTime = 2f;
				minThinkTime = 0.4f;
				maxThinkTime = 0.75f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0.5f;
				moveBackZRange = 1f;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
				
				if(characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = false;
					characterData.specialAttacks[0].useFrequency = 0f;
					characterData.specialAttacks[0].enableFrequency = 0.65f;
				}
				
				break;
		}
	}
}
