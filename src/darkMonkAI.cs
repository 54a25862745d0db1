/*
 * Sets up an enemy built on EnemyAI1. Start runs the base setup, then fills characterData with
 * four combo attacks, two special attacks, and movement, timing, damage, sound and force values.
 * It then calls setAILevel, which overwrites most of the movement and timing values by difficulty
 * tier. After that, getBaseAttackRange, initSPAttackData and refreshData are called last, so they
 * work on the final values. initBaseData sets the starting stats and special-attack frequencies.
 * The getRange coroutine repeats the range and refresh step after a 0.1 second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CharController;

public class darkMonkAI : EnemyAI1, SetAI {

	// Use this for initialization
	public override void Start () {
		
		// The base setup runs first, so the assignments below take precedence over any values it
		// set.
		base.Start ();
		characterData.name = "DarkMonk";

		// The list is replaced here, so the indices 0 to 3 used below follow the order in which
		// the attacks are added.
		characterData.attackDatas = new List<AttackData> ();
		characterData.attackDatas.Add (new AttackData ("attack1", 0.05f, -1, new Vector3[] { new Vector3 (-0.2f, 0.9f, 0.0f) }, true));
		characterData.attackDatas.Add (new AttackData ("attack2", 0.05f, -1, new Vector3[] { new Vector3 (-0.2f, 0.9f, 0.0f) }, true));
		characterData.attackDatas.Add (new AttackData ("attack3", 0.1f, -1, new Vector3[] { new Vector3 (-0.1f, -0.1f, 0.0f) }, true));
		characterData.attackDatas.Add (new AttackData ("attack4", 0.3f, -1, new Vector3[] { new Vector3 (-0.3f, 1.1f, 0.0f) }, true));

		// These are defaults. For AILevel 0 to 4, setAILevel overwrites speed, the fast-move
		// values, the timing values, the range values, fastMoveToBack and thinkWhenFastMove. They
		// stay in effect only for other levels.
		characterData.speed = 4.5f;
		characterData.targetTags = new string[]{"player","allies"};
		characterData.unAttackSpriteName  = new string[] {"down"};
		avoidTag = new string[] {"sceneObject","boss","obstacle"};

		// maxCombo matches the four attack entries added above. This value and the others down to
		// hpDmgCountTime are not touched by setAILevel.
		maxCombo = 4;
		baseComboTime = 2.35f;
		doSweepTest = true;

		fastMoveSpeed = 5.2f;
		fastMovePlaySpeed = 1.45f;
		hpDmgCountTime = 5.0f;

		attackDelayTime = 0.8f;
		attackComboTime = 0.25f; 
		minMoveTime = 1.15f;
		maxMoveTime = 2f;
		minThinkTime = 1.5f;
		maxThinkTime = 2.2f;
		randomMoveTime = 1.5f;


		sweepTestRange = 1.0f;
		moveTargeRandomRange = 8.5f;
		closestDistant = 9.5f;
		moveBackPercentage = 0.1f;
		moveBackZRange = 1.0f;

		fastMoveToBack = true;
		thinkWhenFastMove = true;

		characterData.dodgeEnable = false;
		characterData.dodgeDustIdx = 0;
		characterData.dodgeDustPos = new Vector3 (0, -1.1f, 0);

		//attack damage
		characterData.attackDatas [0].damage = 0.6f;
		characterData.attackDatas [1].damage = 0.6f;
		characterData.attackDatas [2].damage = 0.75f;
		// The last strike of the combo hits hardest: 1.25, against 0.6 for the first two strikes.
		characterData.attackDatas [3].damage = 1.25f;

		//attack damage on air
		characterData.attackDatas [0].damageAir = 0.45f;
		characterData.attackDatas [1].damageAir = 0.45f;
		characterData.attackDatas [2].damageAir = 0.65f;
		// Only the finisher does more damage in the air (1.32) than on the ground. The first three
		// strikes do less.
		characterData.attackDatas [3].damageAir = 1.32f;


		//attack sound
		characterData.attackDatas [0].castSoundIdx = new int[]{ 0 };
		characterData.attackDatas [0].hitSoundIdx = new int[]{ 2 };
		characterData.attackDatas [0].castSoundVol = 0.5f;
		characterData.attackDatas [0].hitSoundVol = 1.0f; 
		characterData.attackDatas [1].castSoundIdx = new int[]{ 0 };
		characterData.attackDatas [1].hitSoundIdx = new int[]{ 2 };
		characterData.attackDatas [1].castSoundVol = 0.5f;
		characterData.attackDatas [1].hitSoundVol = 1.0f; 
		characterData.attackDatas [2].castSoundIdx = new int[]{ 0 };
		characterData.attackDatas [2].hitSoundIdx = new int[]{ 2 };
		characterData.attackDatas [2].castSoundVol = 0.5f;
		characterData.attackDatas [2].hitSoundVol = 5.0f;
		characterData.attackDatas [3].castSoundIdx = new int[]{ 0 };
		characterData.attackDatas [3].hitSoundIdx = new int[]{ 3 };
		characterData.attackDatas [3].castSoundVol = 0.7f;
		characterData.attackDatas [3].hitSoundVol = 1.0f; 
		// Only the fourth combo attack knocks the target down and shakes the camera. Its force is
		// (6, 4.8) on the ground and (8, 4.8) in the air.
		characterData.attackDatas [3].hitDown = true;
		characterData.attackDatas [3].shakeCamWhenHit = true;
		characterData.attackDatas [3].attackForce = new Vector3[]{ 
			new Vector3 (6.0f, 4.8f, 0f) 
		};
		characterData.attackDatas [3].attackForceAir = new Vector3[]{ 
			new Vector3 (8.0f, 4.8f, 0f)
		};


		// The specials are appended, not replaced, so they sit at indices 0 and 1 only if the list
		// starts empty. setAILevel and initBaseData refer to those indices.
		characterData.specialAttacks.Add (new SpecialAttack ("sp-attack1", 0));
		characterData.specialAttacks.Add (new SpecialAttack ("sp-attack2", 0));
		characterData.specialAttacks [0].type = SpecialAttackType.moveUseTargetFaceDir;
		// Special 0 can trigger only between distance 6.5 and 14.5, with random offsets of 1.5 on
		// X and Z.
		characterData.specialAttacks [0].minTriggerDistance = 6.5f;
		characterData.specialAttacks [0].maxTriggerDistance = 14.5f;
		characterData.specialAttacks [0].randomOffsetX = 1.5f;
		characterData.specialAttacks [0].randomOffsetZ = 1.5f;
		characterData.specialAttacks [0].attackDatas.Add (new AttackData ("sp-attack1", 0, -1, new Vector3[] { new Vector3 (-0.2f, 0.9f, 0.0f) }));
		// The move of -3 on X uses a jump ease. It starts after 0.25 seconds and lasts 0.5
		// seconds.
		characterData.specialAttacks [0].attackDatas [0].move = new Vector3 (-3f, 0, 0);
		characterData.specialAttacks [0].attackDatas [0].moveSpeed = 5.5f;
		characterData.specialAttacks [0].attackDatas [0].moveDelay = 0.25f;
		characterData.specialAttacks [0].attackDatas [0].moveTime = 0.5f;
		characterData.specialAttacks [0].attackDatas [0].moveEase = easeType.jump;
		characterData.specialAttacks [0].attackDatas [0].castSoundIdx = new int[]{ 0 };
		characterData.specialAttacks [0].attackDatas [0].hitSoundIdx = new int[]{ 3 };
		characterData.specialAttacks [0].attackDatas [0].emitDust = true;

		characterData.specialAttacks [0].enable = true;
		characterData.specialAttacks [0].useFrequency = 1.0f;

		characterData.specialAttacks [1].attackDatas.Add (new AttackData ("sp-attack2", 0, -1, new Vector3[] { new Vector3 (-0.2f, 0.9f, 0.0f) }));
		characterData.specialAttacks [1].attackDatas [0].attackForce = new Vector3[]{ 
			new Vector3 (2f, 5f, 0f) 
		};
		characterData.specialAttacks [1].attackDatas [0].attackForceAir = new Vector3[]{ 
			new Vector3 (3f, 6.2f, 0f)
		};
		characterData.specialAttacks [1].attackDatas [0].attackForceBlock = new Vector3[]{ 
			new Vector3 (15f, 0f, 0f)
		};
		characterData.specialAttacks [1].attackDatas [0].hitDown = true;
		characterData.specialAttacks [1].attackDatas [0].setGrounded = false;
		characterData.specialAttacks [1].attackDatas [0].move = new Vector3 (2.85f, 0, 0f);
		characterData.specialAttacks [1].attackDatas [0].moveSpeed = 2.5f;
		characterData.specialAttacks [1].attackDatas [0].moveTime = 0.75f;
		characterData.specialAttacks [1].attackDatas [0].moveDelay = 0.45f;
		characterData.specialAttacks [1].attackDatas [0].hitFreezeTime = 0.25f;
		characterData.specialAttacks [1].attackDatas [0].damage = 1.45f;
		characterData.specialAttacks [1].attackDatas [0].damageAir = 1.1f;
		characterData.specialAttacks [1].attackDatas [0].castSoundDelay = 1.1f;
		characterData.specialAttacks [1].attackDatas [0].castSoundIdx = new int[]{ 0 };
		characterData.specialAttacks [1].attackDatas [0].hitSoundIdx = new int[]{ 3 };
		characterData.specialAttacks [1].attackDatas [0].shakeCamWhenHit = true;
		characterData.specialAttacks [1].attackDatas [0].emitDust = true;

		characterData.specialAttacks [1].attackDatas [0].knockBackPower = 25.0f;
		characterData.specialAttacks [1].attackDatas [0].moveEase = easeType.jump;

		characterData.specialAttacks [1].enable = true;
		characterData.specialAttacks [1].useFrequency = 1.0f;
		characterData.specialAttacks [1].enableFrequency = 0.5f;
		// The hit box X is tied to the move distance: 1.25 + 2.85 = 4.1. Changing the move vector
		// above shifts the box as well.
		characterData.specialAttacks [1].position = new Vector3 (1.25f + characterData.specialAttacks [1].attackDatas [0].move.x, 0.8f, 0.0f);
		characterData.specialAttacks [1].size = new Vector3 (1.5f, 0.7f, 2f);
		// setAILevel sets special 1's enable to false for levels 0 to 4, which overrides the true
		// set above. The derived-data calls come after it, so they see the tier values.
		setAILevel (AILevel);
		getBaseAttackRange();
		initSPAttackData ();
		refreshData ();
		Debug.Log (gameObject.name + " init complete.");
	}
		
	/// <summary>
	/// After 0.1 seconds this recomputes the base attack range and refreshes the data again.
	/// </summary>
	System.Collections.IEnumerator getRange(){
		yield return new WaitForSeconds (0.1f);
		getBaseAttackRange();
		refreshData ();
	}

	public override void initBaseData ()
	{
		base.initBaseData ();
		// After the base defaults, the stats are fixed at level 1, exp 5, STR 8 and DEF 0.
		characterData.level = 1;
		characterData.exp = 5;
		characterData.STR = 8;
		characterData.DEF = 0;
		// Once any special exists, index 1 is written, so the list must then have at least two
		// entries.
		if (characterData.specialAttacks.Count > 0) {
			characterData.specialAttacks [1].enable = true;
			characterData.specialAttacks [1].useFrequency = 0.0f;
			characterData.specialAttacks [1].enableFrequency = 1f;

		}
	}

	/// <summary>
	/// AILevel is stored for every value. Only levels 0 to 4 change the tuning; any other value
	/// leaves it as it was. Higher tiers mostly act faster: attackDelayTime goes from 0.88 at level
	/// 0 to 0.35 at level 4, and maxThinkTime goes from 2.2 to 0.5.
	/// </summary>
	public void setAILevel(int lv)
	{
		Debug.Log (this.ToString () + " called setAILevel(" + lv + "), List status: " + characterData.specialAttacks.Count);
		AILevel = lv;

		switch (lv) {
		case 0:
			characterData.speed = 3.5f;

			fastMoveSpeed = 4.3f;
			fastMovePlaySpeed = 1.45f;

			attackDelayTime = 0.88f;
			attackComboTime = 0.15f;
			minMoveTime = 1.5f;
			maxMoveTime = 2.2f;
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			randomMoveTime = 2f;


			sweepTestRange = 1.0f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 9.5f;
			moveBackPercentage = 0.1f;
			moveBackZRange = 1.0f;

			// Levels 0 and 1 turn fastMoveToBack off. Levels 2 to 4 turn it on.
			fastMoveToBack = false;
			thinkWhenFastMove = true;
			if(characterData.attackDatas.Count > 0)
			{

			}
			// In every tier, special 1 is disabled with a use frequency of 0, and only its
			// enableFrequency changes, from 0.5 to 0.8. Special 0 stays enabled at frequency 1.
			if (characterData.specialAttacks.Count > 0) {

				characterData.specialAttacks [1].enable = false;
				characterData.specialAttacks [1].useFrequency = 0.0f;
				characterData.specialAttacks [1].enableFrequency = 0.5f;

				characterData.specialAttacks [0].enable = true;
				characterData.specialAttacks [0].useFrequency = 1f;
			}
			break;
		case 1:
			characterData.speed = 3.6f;

			fastMoveSpeed = 4.5f;
			fastMovePlaySpeed = 1.45f;

			attackDelayTime = 0.75f;
			attackComboTime = 0.15f;
			minMoveTime = 1.2f;
			maxMoveTime = 2.2f;
			minThinkTime = 0.8f;
			maxThinkTime = 1.2f;
			randomMoveTime = 2f;


			sweepTestRange = 1.0f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 9.5f;
			moveBackPercentage = 0.2f;
			moveBackZRange = 1.0f;

			fastMoveToBack = false;
			thinkWhenFastMove = true;
			if(characterData.attackDatas.Count > 0)
			{
			}
			if (characterData.specialAttacks.Count > 0) {
				
				characterData.specialAttacks [1].enable = false; 
				characterData.specialAttacks [1].useFrequency = 0.0f;
				characterData.specialAttacks [1].enableFrequency = 0.65f;

				characterData.specialAttacks [0].enable = true;
				characterData.specialAttacks [0].useFrequency = 1f; 
			}
			break;
		case 2:
			characterData.speed = 3.7f;

			fastMoveSpeed = 4.6f;
			fastMovePlaySpeed = 1.45f;

			attackDelayTime = 0.65f;
			attackComboTime = 0.1f;
			minMoveTime = 1.1f;
			maxMoveTime = 2f;
			minThinkTime = 0.6f;
			maxThinkTime = 1.0f;
			randomMoveTime = 2f;


			sweepTestRange = 1.0f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 9.5f;
			moveBackPercentage = 0.2f;
			moveBackZRange = 1.0f;

			fastMoveToBack = true;
			thinkWhenFastMove = true;
			if(characterData.attackDatas.Count > 0)
			{
			}
			if (characterData.specialAttacks.Count > 0) {
				
				characterData.specialAttacks [1].enable = false; 
				characterData.specialAttacks [1].useFrequency = 0.0f;
				characterData.specialAttacks [1].enableFrequency = 0.7f;

				characterData.specialAttacks [0].enable = true;
				characterData.specialAttacks [0].useFrequency = 1f; 
			}
			break;
		case 3:
			characterData.speed = 3.8f;

			fastMoveSpeed = 4.6f;
			fastMovePlaySpeed = 1.45f;


			attackDelayTime = 0.55f;
			attackComboTime = 0.07f; 
			minMoveTime = 1.2f;
			maxMoveTime = 2f;
			minThinkTime = 0.5f;
			maxThinkTime = 0.75f;
			randomMoveTime = 2f;


			sweepTestRange = 1.0f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 9.5f;
			moveBackPercentage = 0.3f;
			moveBackZRange = 1.0f;

			fastMoveToBack = true;
			thinkWhenFastMove = true;
			if(characterData.attackDatas.Count > 0)
			{
			}
			if (characterData.specialAttacks.Count > 0) {
				
				characterData.specialAttacks [1].enable = false; 
				characterData.specialAttacks [1].useFrequency = 0.0f;
				characterData.specialAttacks [1].enableFrequency = 0.75f;

				characterData.specialAttacks [0].enable = true;
				characterData.specialAttacks [0].useFrequency = 1f; 
			}
			break;
		case 4:
			characterData.speed = 3.85f;

			fastMoveSpeed = 4.75f;
			fastMovePlaySpeed = 1.45f;

			attackDelayTime = 0.35f;
			attackComboTime = 0.05f;
			minMoveTime = 0.8f;
			maxMoveTime = 2f;
			minThinkTime = 0.35f;
			maxThinkTime = 0.5f;
			randomMoveTime = 2f;


			sweepTestRange = 1.0f;
			moveTargeRandomRange = 8.5f;
			// Level 4 is the only tier that lowers closestDistant, from 9.5 to 8.5.
			closestDistant = 8.5f;
			moveBackPercentage = 0.5f;
			moveBackZRange = 1.0f;

			fastMoveToBack = true;
			thinkWhenFastMove = true;
			if(characterData.attackDatas.Count > 0)
			{
			}
			if (characterData.specialAttacks.Count > 0) {
				
				characterData.specialAttacks [1].enable = false; 
				characterData.specialAttacks [1].useFrequency = 0.0f;
				characterData.specialAttacks [1].enableFrequency = 0.8f;

				characterData.specialAttacks [0].enable = true; 
				characterData.specialAttacks [0].useFrequency = 1f; 

			}
			break;
		default:
			break;
		}

	}



}
