/*
 * Configures a ranged enemy on top of EnemyAI1. Start sets tags, timings and a single attack that
 * throws a "bomb" prefab, then applies setAILevel before refreshData. setAILevel covers levels 0
 * to 4. Any other level leaves the current values unchanged.
 */
using UnityEngine;
using CharController;

public class bombSoldierAI : EnemyAI1, SetAI {

	// Use this for initialization
	public override void Start ()
	{
		base.Start();

		//
		characterData.name = "BombSoldier";
		// setAILevel overwrites speed, fastMoveSpeed, attackDelayTime and the move, think and
		// range values below for levels 0 to 4. At AILevel 2, for example, speed ends at 2.2 and
		// closestDistant at 7.5 rather than 15.5.
		characterData.speed = 3;
		characterData.targetTags = new string[2]{"player","allies"};
		characterData.unAttackSpriteName = new string[1]{"down"};
		
		avoidTag = new string[3]{"sceneObject","boss","obstacle"};
		
		maxCombo = 1;
		baseComboTime = 2.5f;
		
		doSweepTest = true;
		
		fastMoveSpeed = 5.2f;
		fastMovePlaySpeed = 1.45f;
		
		hpDmgCountTime = 5;
		
		attackDelayTime = 0.8f;
		attackComboTime = 0.25f;
		
		minMoveTime = 1.5f;
		maxMoveTime = 3;
		minThinkTime = 1.5f;
		maxThinkTime = 2.2f;
		randomMoveTime = 2;
		
		sweepTestRange = 1;
		moveTargeRandomRange = 7.5f;
		closestDistant = 15.5f;
		
		// These are also replaced, and every level sets moveBackPercentage to 0.
		moveBackPercentage = 0.1f;
		moveBackZRange = 1;
		fastMoveToBack = true;
		thinkWhenFastMove = true;
		
		// setAILevel never touches these two distances, so they stay 7.5 and 11 at every level.
		attackType = baseAttackType.Distance;
		minAttackDistance = 7.5f;
		maxAttackDistance = 11;
		
		// combat data
		characterData.dodgeEnable = false;
		
		//
		characterData.attackDatas = new System.Collections.Generic.List<AttackData>();
		
		// Uses freezeFrameIdx -1 and IsBasicCombo true. hitName stays null and attackReaction is
		// "hit1".
		characterData.attackDatas.Add(new AttackData("attack1",0.1f,-1,new Vector3[]{new Vector3(-0.2f,0.9f,0)},true));
		characterData.attackDatas[0].damage = 1;
		characterData.attackDatas[0].damageAir = 0.7f;
		characterData.attackDatas[0].castSoundIdx = new int[]{2};
		characterData.attackDatas[0].hitSoundIdx = new int[]{1};
		characterData.attackDatas[0].castSoundVol = 1.5f;
		characterData.attackDatas[0].castSoundDelay = 0.5f;
		characterData.attackDatas[0].hitSoundVol = 2f;
		characterData.attackDatas[0].hitParticleIdx = 0;
		characterData.attackDatas[0].shakeCamWhenHit = true;
		
		characterData.attackDatas[0].hitDown = true;
		characterData.attackDatas[0].useWhenVisible = true;
		// Both arrays are replaced whole, so AttackData's one-element defaults are dropped.
		characterData.attackDatas[0].attackForce = new Vector3[]{new Vector3(2.5f,10.8f,0)};
		characterData.attackDatas[0].attackForceAir = new Vector3[]{new Vector3(3f,10.8f,0)};

		//create object when attack (exp data)
		characterData.attackDatas[0].createObject = true;
		characterData.attackDatas[0].createObjectName = "bomb";
		characterData.attackDatas[0].createObjectDelay = 0.8f;
		characterData.attackDatas[0].createObjectLifeTime = 3;
		characterData.attackDatas[0].createObjectOffset = new Vector3(0.33f,1.45f,0.0f);
		characterData.attackDatas[0].createObjectForce = new Vector3(35,60,0.0f);
		
		characterData.attackDatas[0].createObjectType = CreateObjectType.prefab;
		characterData.attackDatas[0].createObjectAttackType = ObjectAttackType.bomb;
		
		characterData.attackDatas[0].createObjectKillWhenHit = false;
		characterData.attackDatas[0].createObjectUseLocatorRotation = false;
		characterData.attackDatas[0].createObjectAimTarget = true;
		characterData.attackDatas[0].createObjectFlip = false;
		// bomb reads this index and createObjectExplodeSoundVol, left at 1, from its attackData
		// when raising BombExplosion.
		characterData.attackDatas[0].createObjectExplodeSoundIdx = 0;

		// find parts
		setAILevel(AILevel);

		//
		atkRangeBox = transform.Find("BaseAttackRange").gameObject;

		refreshData();

		Debug.Log(gameObject.name+" init complete.");
	}
	
	/// <summary>
	/// These four values are written after base.initBaseData, so they win over whatever it set.
	/// </summary>
	public override void initBaseData()
	{
		base.initBaseData();

		characterData.level = 1;
		characterData.exp = 5;
		characterData.STR = 8;
		characterData.DEF = 0;
	}

	/// <summary>
	/// lv is stored before the switch, so an out-of-range level is still recorded while no tuning
	/// field changes.
	/// </summary>
	public void setAILevel(int lv)
	{
		Debug.Log(this.ToString() + " called setAILevel("+lv+")");

		AILevel = lv;
		
		switch ( lv )
		{
			// Levels 0 and 1 share speed 2.05 and differ only in attack and think timing. They
			// alone turn fastMoveToBack off.
			case 0:
				characterData.speed = 2.05f;
				fastMoveSpeed = 2.5f;
				fastMovePlaySpeed = 1.2f;
				attackDelayTime = 1.25f;
				attackComboTime = 0.25f;
				
				minMoveTime = 1.5f;
				maxMoveTime = 3;
				minThinkTime = 2.1f;
				maxThinkTime = 2.9f;
				randomMoveTime = 2;
				
				sweepTestRange = 1;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				
				moveBackPercentage = 0f;
				moveBackZRange = 1;
				fastMoveToBack = false;
				thinkWhenFastMove = true;
				break;
			case 1:
				characterData.speed = 2.05f;
				fastMoveSpeed = 2.5f;
				fastMovePlaySpeed = 1.2f;
				attackDelayTime = 1.17f;
				attackComboTime = 0.2f;
				
				minMoveTime = 1.5f;
				maxMoveTime = 3;
				minThinkTime = 1.9f;
				maxThinkTime = 2.7f;
				randomMoveTime = 2;
				
				sweepTestRange = 1;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				
				moveBackPercentage = 0f;
				moveBackZRange = 1;
				fastMoveToBack = false;
				thinkWhenFastMove = true;
				break;
			// From level 2 up, think times stay 1.8 to 2.6. speed rises through 2.2, 2.35 and 2.5,
			// while attackDelayTime falls through 0.9, 0.75 and 0.55.
			case 2:
				characterData.speed = 2.2f;
				fastMoveSpeed = 2.9f;
				fastMovePlaySpeed = 1.2f;
				attackDelayTime = 0.9f;
				attackComboTime = 0.15f;
				
				minMoveTime = 1.5f;
				maxMoveTime = 3;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2;
				
				sweepTestRange = 1;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				
				moveBackPercentage = 0f;
				moveBackZRange = 1;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
				break;
			case 3:
				characterData.speed = 2.35f;
				fastMoveSpeed = 3;
				fastMovePlaySpeed = 1.2f;
				attackDelayTime = 0.75f;
				attackComboTime = 0.1f;
				
				minMoveTime = 1.5f;
				maxMoveTime = 3;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2;
				
				sweepTestRange = 1;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				
				moveBackPercentage = 0f;
				moveBackZRange = 1;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
				break;
			case 4:
				characterData.speed = 2.5f;
				fastMoveSpeed = 3.15f;
				fastMovePlaySpeed = 1.2f;
				attackDelayTime = 0.55f;
				attackComboTime = 0.1f;
				
				minMoveTime = 1.5f;
				maxMoveTime = 3;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2;
				
				sweepTestRange = 1;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				
				moveBackPercentage = 0f;
				moveBackZRange = 1;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
				break;
		}
	}
}
