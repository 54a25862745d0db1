using CharController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Soldier with a single heavy hit and no special attack. It replaces the inherited attack list
/// with a list of its own.
/// </summary>
public class soldier3AI : EnemyAI1, SetAI {

	public override void Start() {
		base.Start();
		
		//setting
		characterData.speed = 3.5f;				//move to target speed [units/s]
		characterData.targetTags = new string[] {"player", "allies"}; //help with this tag

		characterData.unAttackSpriteName = new string[]{"down"};		//can't attack with sprite name
		
		// Unlike the other two soldiers, this one does not avoid objects tagged "obstacle".
		avoidTag = new string[] {"sceneObject", "boss"};	//avoid this tag
		
		// One combo step, which matches the single attack added below.
		maxCombo = 1;					//combo for attack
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
		characterData.knockDownRecovery = 11f;		//time to recover after knockdown
		characterData.antiKnockdownDEF = 1.25f;		//def up if defend
		characterData.dodgeEnable = false;
		
		// A new list is created so that no attack data inherited from the base stays in it.
		characterData.attackDatas = new List<AttackData>();
		// This is the only attack, so every hit from this soldier uses this entry.
		characterData.attackDatas.Add(new AttackData("attack1", 0.25f, -1, new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}, true));
		
		characterData.attackDatas[0].damage = 1f;
		characterData.attackDatas[0].shakeCamWhenHit = true;
		characterData.attackDatas[0].hitDown = true;
		// The cast sound is slot 0, and it plays 0.78 s after the attack starts, which delays it
		// until later in the swing.
		characterData.attackDatas[0].castSoundIdx = new int[1];
		characterData.attackDatas[0].hitSoundIdx = new int[] {1};
		characterData.attackDatas[0].castSoundVol = 3f;
		characterData.attackDatas[0].hitSoundVol = 1f;
		characterData.attackDatas[0].castSoundDelay = 0.78f;
		
		characterData.attackDatas[0].attackForce = new Vector3[] { new Vector3(4f,5.8f,0f) };
		characterData.attackDatas[0].attackForceAir = new Vector3[] { new Vector3(5f,5.8f,0f) };
		
		setAILevel(AILevel);
		getBaseAttackRange();
		initSPAttackData();
		refreshData();
			
		Debug.Log(gameObject.name+" init complete.");
	}
	
	IEnumerator getRange() {
		yield return new WaitForSeconds(0.1f);
		getBaseAttackRange();
		refreshData();
	}
	
	public override void initBaseData() {
		base.initBaseData();
		characterData.level = 1;
		characterData.exp = 5;
		characterData.STR = 8;
		characterData.DEF = 0;
	}
	
	////////////////////setAI level//////////////
	public void setAILevel(int lv) {
		// Runs without the special-attack checks that the other soldiers use, because this type
		// has no special attack.
		Debug.Log(ToString()+" called setAILevel("+lv+")");
		AILevel = lv;
		switch(lv) {
			case 0:	//easy
				characterData.speed = 2.2f;
				fastMoveSpeed = 3.8f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 1.25f;
				// attackComboTime stays around 1.2 s on every level except hard. With maxCombo set
				// to 1, its effect depends on how the base class uses it.
				attackComboTime = 1.2f;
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
				break;
			case 1:
				characterData.speed = 2.4f;
				// At level 1, fastMoveSpeed (3) is lower than at easy (3.8).
				fastMoveSpeed = 3f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 1f;
				attackComboTime = 1.2f;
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
				break;
			case 2:
				characterData.speed = 2.5f;
				fastMoveSpeed = 3.3f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.95f;
				attackComboTime = 1.2f;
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
				fastMoveToBack = true;
				thinkWhenFastMove = true;
				break;
			case 3:
				characterData.speed = 2.5f;
				fastMoveSpeed = 3.35f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.75f;
				attackComboTime = 1.15f;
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
				fastMoveToBack = true;
				thinkWhenFastMove = true;
				break;
			case 4://hard
				characterData.speed = 2.95f;
				fastMoveSpeed = 3.42f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.4f;
				attackComboTime = 0.75f;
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
				fastMoveToBack = true;
				thinkWhenFastMove = true;
				break;
		}
	}
}
