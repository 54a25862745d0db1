/*
 * Sets up a ranged archer enemy on EnemyAI1. Its normal attack spawns and throws an arrow prefab
 * from the arrowRelease locator, and it registers two special attacks: a jump move of -3.5 on x
 * and an aimed bomb throw. Start fills characterData, applies difficulty through setAILevel, runs
 * initSPAttackData, subscribes SPAttack2 to CustomSP, and looks up the BaseAttackRange child
 * before refreshData. setAILevel decides per level how often each special attack is used, and
 * SPAttack2 launches the bomb through the base startSPAttack.
 */
using UnityEngine;
using System.Collections.Generic;
using CharController;
public class skeleton3AI : EnemyAI1, SetAI {
	public skeleton3AI () {
		
	}
	
	/// <summary>
	/// For levels 0 to 4, setAILevel at the end overwrites most tuning values set here. For
	/// example, closestDistant 10.5 and moveTargeRandomRange 9.75 below become 7.5 and 8.5 at every
	/// level in that range.
	/// </summary>
	public override void Start () {
		base.Start ();
		
		characterData.name = "Archer";
		
		characterData.speed = 3.5f;
		
		characterData.targetTags = new string[] {"player", "allies"};
		
		characterData.unAttackSpriteName = new string[] {"down"};
		
		avoidTag = new string[] {"sceneObject", "boss", "obstacle"};
		
		maxCombo = 1;
		
		baseComboTime = 2.5f;
		
		doSweepTest = true;
		
		fastMoveSpeed = 5.2f;
		fastMovePlaySpeed = 1.45f;
		
		hpDmgCountTime = 5;
		
		attackDelayTime = 0.8f;
		
		attackComboTime = 0.25f;
		
		minMoveTime = 1.5f;
		
		maxMoveTime = 3.0f;
		
		minThinkTime = 1.5f;
		
		maxThinkTime = 2.2f;
		
		randomMoveTime = 2f;
		
		sweepTestRange = 1f;
		
		moveTargeRandomRange = 9.75f;
		
		closestDistant = 10.5f;
		
		moveBackPercentage = 0.1f;
		
		moveBackZRange = 1f;
		
		fastMoveToBack = true;
		
		thinkWhenFastMove = true;
		
		characterData.dodgeEnable = false;
		
		characterData.attackDatas = new List<AttackData> ();
		
		// The only normal attack deals rangeDamage through a spawned object. The prefab named
		// attack1 appears at the arrowRelease locator after a createObjectDelay of 0.75, matching
		// castSoundDelay 0.75, and is thrown with a lifetime of 3.
		characterData.attackDatas.Add (new AttackData ("attack1", 0.25f, -1, new Vector3[] {new Vector3(-0.2f, 0.9f, 0f)}, true));
		
		characterData.attackDatas [0].rangeDamage = 1f;
		
		characterData.attackDatas[0].castSoundIdx = new int[]{0};
		
		characterData.attackDatas[0].hitSoundIdx = new int[]{1};
		
		characterData.attackDatas[0].castSoundVol = 1.5f;
		
		characterData.attackDatas[0].castSoundDelay = 0.75f;
		
		characterData.attackDatas[0].hitSoundVol = 2f;
		
		characterData.attackDatas[0].hitParticleIdx = 0;
		
		characterData.attackDatas [0].createObject = true;
		
		characterData.attackDatas [0].createObjectName = "attack1";
		
		characterData.attackDatas [0].createObjectLocator = "arrowRelease";
		
		characterData.attackDatas [0].createObjectDelay = 0.75f;
		
		characterData.attackDatas [0].createObjectLifeTime = 3f;
		
		characterData.attackDatas [0].createObjectOffset = new Vector3(0.48f, 0.42f, 0f);
		
		characterData.attackDatas[0].createObjectForce = new Vector3(45, 1.75f, 0);
		
		characterData.attackDatas [0].createObjectType = CreateObjectType.prefab;
		characterData.attackDatas [0].createObjectAttackType = ObjectAttackType.throwObject;
		
		characterData.attackDatas [0].createObjectKillWhenHit = true;
		
		// Index 0 is the standard jump move and index 1 is the thinkCustom bomb throw. The code
		// below and setAILevel address them by these indices.
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 0));

		characterData.specialAttacks [0].type = SpecialAttackType.standard;
		
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0, -1, new Vector3[] {new Vector3(-0.2f, 0.9f, 0f)}));
		
		// The jump moves the archer -3.5 on x over moveTime 0.5, after a 0.2 delay, using the jump
		// ease.
		characterData.specialAttacks[0].attackDatas[0].move = new Vector3(-3.5f, 0, 0);
		
		characterData.specialAttacks[0].attackDatas[0].moveSpeed = 5.5f;
		characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.20f;
		characterData.specialAttacks[0].attackDatas[0].moveTime = 0.5f;
		
		characterData.specialAttacks [0].attackDatas [0].moveEase = easeType.jump;
		
		characterData.specialAttacks [0].attackDatas [0].castSoundIdx = new int[]{2};
		
		characterData.specialAttacks[0].attackDatas[0].emitDust = true;
		
		characterData.specialAttacks[0].enable = true;
		
		characterData.specialAttacks[0].enableFrequency = 1f;
		
		characterData.specialAttacks[0].useFrequency = 1f;
		
		characterData.specialAttacks[0].position = new Vector3(2.6f, 0f, 0f);
		characterData.specialAttacks[0].size = new Vector3(4.0f, 2.0f, 3.5f);
		
		// This entry has trigger distances of 3 to 8 and is launched by SPAttack2, which is
		// subscribed to CustomSP below.
		characterData.specialAttacks[1].type = SpecialAttackType.thinkCustom;
		characterData.specialAttacks [1].minTriggerDistance = 3f;
		characterData.specialAttacks [1].maxTriggerDistance = 8f;
		characterData.specialAttacks[1].attackDatas.Add (new AttackData ("sp-attack2", 0f, -1, new Vector3[] {new Vector3 (-0.2f, 0.9f, 0f)}));
		 
		characterData.specialAttacks [1].attackDatas [0].rangeDamage = 1f;
		
		characterData.specialAttacks [1].attackDatas [0].castSoundIdx = new int[]{5};
		
		characterData.specialAttacks [1].attackDatas [0].hitSoundIdx = new int[]{4};
		
		characterData.specialAttacks [1].attackDatas [0].castSoundVol = 1.5f;
		
		characterData.specialAttacks [1].attackDatas [0].castSoundDelay = 0.5f;
		
		characterData.specialAttacks [1].attackDatas [0].hitSoundVol = 2f;
		
		characterData.specialAttacks [1].attackDatas [0].hitParticleIdx = 0;
		
		characterData.specialAttacks [1].attackDatas [0].shakeCamWhenHit = true;
		
		characterData.specialAttacks [1].attackDatas [0].hitDown = true;
		
		characterData.specialAttacks [1].attackDatas [0].attackForce = new Vector3[] {new Vector3 (2.5f, 6.8f, 0f)};
		
		characterData.specialAttacks [1].attackDatas [0].attackForceAir = new Vector3[] {new Vector3 (3f, 7.8f, 0f)};
		
		// The bomb prefab is aimed at the target, keeps createObjectKillWhenHit false, and uses
		// explosion sound index 3.
		characterData.specialAttacks [1].attackDatas [0].createObject = true;
		
		characterData.specialAttacks [1].attackDatas [0].createObjectName = "bomb";
		characterData.specialAttacks [1].attackDatas [0].createObjectDelay = 0.6f;
		characterData.specialAttacks [1].attackDatas [0].createObjectLifeTime = 3f;
		characterData.specialAttacks [1].attackDatas [0].createObjectOffset = new Vector3 (0.62f, 0.5f, 0f);
		characterData.specialAttacks [1].attackDatas [0].createObjectForce = new Vector3 (35, 35, 0);
		characterData.specialAttacks [1].attackDatas [0].createObjectType = CreateObjectType.prefab;
		characterData.specialAttacks [1].attackDatas [0].createObjectAttackType = ObjectAttackType.bomb;
		characterData.specialAttacks [1].attackDatas [0].createObjectKillWhenHit = false;
		characterData.specialAttacks [1].attackDatas [0].createObjectAimTarget = true;
		characterData.specialAttacks [1].attackDatas [0].createObjectFlip = false;
		characterData.specialAttacks [1].attackDatas [0].createObjectExplodeSoundIdx = 3;
		characterData.specialAttacks [1].attackDatas [0].createObjectUseLocatorRotation = false;

		// Only enable and useFrequency are set for entry 1 here. setAILevel then sets its
		// enableFrequency to 0 for levels 0 to 4.
		characterData.specialAttacks[1].enable = true;
		
		characterData.specialAttacks[1].useFrequency = 1f;
		

		
		// setAILevel writes specialAttacks[1], so both entries must be added before this call.
		setAILevel (AILevel);
		
		initSPAttackData ();
		
		// GetComponent<EnemyAI1>() returns the first EnemyAI1 on this GameObject, which is this
		// component when it is the only one. Each CustomSP raise then passes a target position and
		// a SpecialAttack to SPAttack2.
		GetComponent<EnemyAI1>().CustomSP += SPAttack2;
		
		// transform.Find with a plain name searches only direct children, so the object needs a
		// child named BaseAttackRange. Without it, .gameObject throws and the rest of Start,
		// including refreshData, does not run.
		atkRangeBox = transform.Find ("BaseAttackRange").gameObject;
		
		refreshData ();
		UnityEngine.Debug.Log(gameObject.name + " init complete.");
	}
	
	/// <summary>
	/// Calls the base first so that level 1, exp, STR and DEF replace its defaults.
	/// </summary>
	public override void initBaseData () {
		base.initBaseData();
		characterData.level = 1;
		characterData.exp = 5;
		characterData.STR = 8;
		characterData.DEF = 0;
	}
	
	/// <summary>
	/// Acts only on sp-attack2, and any other SpecialAttack raised through CustomSP falls through.
	/// It starts entry 1 with the character's spCastParticleIdx and a zero offset.
	/// </summary>
	public void SPAttack2 (Vector3 targetPos, SpecialAttack sp) {
		if (sp.name == "sp-attack2") {
			StartCoroutine (startSPAttack (characterData.spCastParticleIdx, Vector3.zero, characterData.specialAttacks [1], 0));
		}
	}
	
	/// <summary>
	/// Tunes the archer for difficulty 0 to 4. Speed rises from 2.75 to 3.5 and attackDelayTime
	/// falls from 1 to 0.3, while think times and movement ranges are the same at every level. Any
	/// other lv only stores AILevel.
	/// </summary>
	public void setAILevel (int lv) {
		Debug.Log(this + " called setAILevel(" + lv + ")");
		AILevel = lv;
		switch (lv) {
			case 0 :
				characterData.speed = 2.75f;
				fastMoveSpeed = 3.5f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 1f;
				attackComboTime = 0.25f;
				minMoveTime = 1f;
				maxMoveTime = 2f;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				// moveBackPercentage is 0 at every level, replacing Start's 0.1.
				moveBackPercentage = 0f;
				moveBackZRange = 1f;
 				fastMoveToBack = false;
				thinkWhenFastMove = true;
				// Both special attacks start disabled at every level. The jump keeps useFrequency
				// 1 while its enableFrequency goes 0.65, 0.75, 0.85, then 1 at levels 3 and 4; the
				// bomb keeps enableFrequency 0 while its useFrequency goes 0.15, 0.25, 0.45, 0.65,
				// 0.75. The guard checks only Count > 0 yet writes index 1, so it relies on Start
				// adding both entries first.
				if (characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = false;
					characterData.specialAttacks[0].useFrequency = 1f;
					characterData.specialAttacks[0].enableFrequency = 0.65f;
					characterData.specialAttacks[1].enable = false;
					characterData.specialAttacks[1].useFrequency = 0.15f;
					characterData.specialAttacks[1].enableFrequency = 0;
				}
				break;
			case 1 :
				characterData.speed = 2.75f;
				fastMoveSpeed = 3.5f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.92f;
				attackComboTime = 0.2f;
				minMoveTime = 1f;
				maxMoveTime = 2f;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0f;
				moveBackZRange = 1f;
 				fastMoveToBack = false;
				thinkWhenFastMove = true;
				if (characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = false;
					characterData.specialAttacks[0].useFrequency = 1f;
					characterData.specialAttacks[0].enableFrequency = 0.75f;
					characterData.specialAttacks[1].enable = false;
					characterData.specialAttacks[1].useFrequency = 0.25f;
					characterData.specialAttacks[1].enableFrequency = 0;
				}
				break;
			case 2 :
				characterData.speed = 3.1f;
				fastMoveSpeed = 3.9f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.65f;
				attackComboTime = 0.15f;
				minMoveTime = 1f;
				maxMoveTime = 2f;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0f;
				moveBackZRange = 1f;
 				// From level 2 up fastMoveToBack is on, and attackComboTime has dropped from 0.25
 				// at level 0 to 0.15 here, reaching 0.1 at level 3.
 				fastMoveToBack = true;
				thinkWhenFastMove = true;
				if (characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = false;
					characterData.specialAttacks[0].useFrequency = 1f;
					characterData.specialAttacks[0].enableFrequency = 0.85f;
					characterData.specialAttacks[1].enable = false;
					characterData.specialAttacks[1].useFrequency = 0.45f;
					characterData.specialAttacks[1].enableFrequency = 0;
				}
				break;
			case 3 :
				characterData.speed = 3.35f;
				fastMoveSpeed = 4f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.5f;
				attackComboTime = 0.1f;
				minMoveTime = 1f;
				maxMoveTime = 2f;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0f;
				moveBackZRange = 1f;
 				fastMoveToBack = true;
				thinkWhenFastMove = true;
				if (characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = false;
					characterData.specialAttacks[0].useFrequency = 1f;
					characterData.specialAttacks[0].enableFrequency = 1f;
					characterData.specialAttacks[1].enable = false;
					characterData.specialAttacks[1].useFrequency = 0.65f;
					characterData.specialAttacks[1].enableFrequency = 0;
				}
				break;
			case 4 :
				characterData.speed = 3.5f;
				fastMoveSpeed = 4.15f;
				fastMovePlaySpeed = 1.45f;
				// Level 4 has the shortest pause between attacks, 0.3, with attackComboTime 0.1 as
				// at level 3.
				attackDelayTime = 0.3f;
				attackComboTime = 0.1f;
				minMoveTime = 1f;
				maxMoveTime = 2f;
				minThinkTime = 1.8f;
				maxThinkTime = 2.6f;
				randomMoveTime = 2f;
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0f;
				moveBackZRange = 1f;
 				fastMoveToBack = true;
				thinkWhenFastMove = true;
				if (characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks[0].enable = false;
					characterData.specialAttacks[0].useFrequency = 1f;
					characterData.specialAttacks[0].enableFrequency = 1f;
					characterData.specialAttacks[1].enable = false;
					characterData.specialAttacks[1].useFrequency = 0.75f;
					characterData.specialAttacks[1].enableFrequency = 0;
				}
				break;
		}
	}
}
