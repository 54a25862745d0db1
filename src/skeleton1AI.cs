/*
 * Sets up a skeleton enemy: it fills the inherited character data and AI tuning fields, then
 * applies difficulty-specific values. Start runs base.Start first and then writes its defaults,
 * two basic attacks and one special attack. It then calls setAILevel with the current AILevel and
 * only afterwards calls the inherited range, special-attack and refresh helpers. setAILevel can
 * also be called on its own and rewrites the speed and AI timing fields for levels 0 to 4.
 * initBaseData resets level, experience, stats and the special attack's enable flags.
 */
using UnityEngine;
using System.Collections.Generic;
using CharController;


/// <summary>
/// Every member here overrides a hook from EnemyAI1; the class keeps no state of its own beyond the
/// inherited fields it assigns.
/// </summary>
public class skeleton1AI:EnemyAI1,SetAI{
	#region custom
	/// <summary>
	/// base.Start runs before the assignments below, so these values replace any that the base sets
	/// for the same fields.
	/// </summary>
	public override void Start ()
	{
		base.Start ();
		// For AILevel 0 to 4, setAILevel at the end of Start overwrites speed, fastMoveSpeed and
		// the move, think and attack timings. speedZ, maxCombo, baseComboTime, hpDmgCountTime and
		// doSweepTest keep the values given here at every level.
		characterData.speed = 3.5f;
		characterData.speedZ = 1.75f;
		characterData.targetTags = new string[]{"player","allies"};
		characterData.unAttackSpriteName = new string[]{ "down"};
		avoidTag = new string[]{ "sceneObject","boss","obstacle"};
		maxCombo = 2;
		baseComboTime = 2.75f;
		doSweepTest = true;
		fastMoveSpeed = 5.2f;
		fastMovePlaySpeed = 1.45f;
		hpDmgCountTime = 5f;
		attackDelayTime = 0.8f;
		attackComboTime = 0.25f;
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
		characterData.dodgeEnable = false;
		// A fresh list replaces any earlier attack data, so the two Adds land at indices 0 and 1,
		// which the indexed assignments below depend on.
		characterData.attackDatas = new List<AttackData>();
		characterData.attackDatas.Add (new AttackData ("attack1", 0.05f, -1, new Vector3[]{new Vector3(-0.2f,0.9f,0f)},true));
		characterData.attackDatas.Add (new AttackData ("attack2", 0.15f, -1, new Vector3[]{new Vector3(-0.2f,0.9f,0f)},true));
		characterData.attackDatas [0].damage = 0.75f;
		characterData.attackDatas [1].damage = 1f;
		// new int[1] is a one-element array holding index 0.
		characterData.attackDatas [0].castSoundIdx = new int[1];
		characterData.attackDatas [0].hitSoundIdx = new int[]{ 2};
		characterData.attackDatas [0].castSoundVol = 0.5f;
		characterData.attackDatas [0].hitSoundVol = 2f;
		characterData.attackDatas [1].castSoundIdx = new int[1];
		characterData.attackDatas [1].hitSoundIdx = new int[]{ 2};
		characterData.attackDatas [1].castSoundVol = 0.5f;
		characterData.attackDatas [1].hitSoundVol = 2f;		
		// Only the second hit of the two-hit combo is marked hitDown and carries launch forces,
		// with a larger force while the target is airborne.
		characterData.attackDatas [1].hitDown = true;
		characterData.attackDatas [1].attackForce = new Vector3[]{new Vector3(7.5f,4.8f,0f)};
		characterData.attackDatas [1].attackForceAir = new Vector3[]{new Vector3(8.7f,5.8f,0f)};
		//sp-attacke
		characterData.specialAttacks.Add (new SpecialAttack ("sp-attack1", 0));
		characterData.specialAttacks [0].attackDatas.Add (new AttackData ("sp-attack1",0.1f,-1, new Vector3[]{new Vector3(-0.2f,0.9f,0f)}));
		characterData.specialAttacks [0].randomOffsetX = 0f;
		characterData.specialAttacks [0].randomOffsetZ = 0.1f;
		characterData.specialAttacks [0].attackDatas [0].attackForce = new Vector3[]{new Vector3(5f,5f,0f)};
		characterData.specialAttacks [0].attackDatas [0].attackForceAir = new Vector3[]{new Vector3(6f,6.2f,0f)};
		characterData.specialAttacks [0].attackDatas [0].attackForceBlock = new Vector3[]{new Vector3(15f,0f,0f)};
		characterData.specialAttacks [0].attackDatas [0].hitDown = true;	
		characterData.specialAttacks [0].attackDatas [0].setGrounded = false;
		characterData.specialAttacks [0].attackDatas [0].move = new Vector3 (4.5f, 0f, 0f);
		characterData.specialAttacks [0].attackDatas [0].moveSpeed = 2.25f;
		characterData.specialAttacks [0].attackDatas [0].moveTime = 0.75f;
		characterData.specialAttacks [0].attackDatas [0].moveDelay = 0.734f;
		characterData.specialAttacks [0].attackDatas [0].hitFreezeTime = 0.15f;
		characterData.specialAttacks [0].attackDatas [0].damage = 1.2f;
		characterData.specialAttacks [0].attackDatas [0].damageAir = 0.75f;
		characterData.specialAttacks [0].attackDatas [0].castSoundDelay = 0.75f;
		characterData.specialAttacks [0].attackDatas [0].castSoundIdx = new int[]{1};
		characterData.specialAttacks [0].attackDatas [0].hitSoundIdx = new int[]{3};
		characterData.specialAttacks [0].attackDatas [0].shakeCamWhenHit = true;
		characterData.specialAttacks [0].attackDatas [0].emitDust = true;
		characterData.specialAttacks [0].attackDatas [0].knockBackPower = 25f;
		characterData.specialAttacks [0].attackDatas [0].moveEase = easeType.jump;
		characterData.specialAttacks [0].attackDatas [0].followTarget = FollowTarget.fixZ;
		characterData.specialAttacks [0].enable = true;
		characterData.specialAttacks [0].useFrequency = 1f;
		characterData.specialAttacks [0].enableFrequency = 0.5f;
		// The area's x offset tracks the dash distance: 1.25 + move.x (4.5) gives 5.75, so a
		// change to move moves this area too.
		characterData.specialAttacks [0].position = new Vector3 (1.25f+characterData.specialAttacks[0].attackDatas[0].move.x, 0.8f, 0f);
		characterData.specialAttacks [0].size = new Vector3 (2.5f, 1.25f, 3.25f);
		// Runs after the 2f assignments, so both basic attacks end with hitSoundVol 0.8; the
		// special attack's data lives in its own list and keeps its own volume.
		foreach (AttackData ad in characterData.attackDatas) {
			ad.hitSoundVol = 0.8f;
		}
		// The level values are applied first, and the three helpers after them are called only
		// once every field above and the level overrides are in place.
		setAILevel (AILevel);
		getBaseAttackRange ();		
		initSPAttackData ();
		refreshData ();
		Debug.Log (this.gameObject.name+" init complete.");
	}
	/// <summary>
	/// base.initBaseData runs first, so the stats set here replace whatever it assigns.
	/// </summary>
	public override void initBaseData ()
	{
		base.initBaseData ();
		characterData.level = 1;
		characterData.exp = 5;
		characterData.STR = 8;
		characterData.DEF = 0;		
		// The guard skips the flag writes when no special attack exists. Otherwise entry 0 is
		// enabled with useFrequency 0 and enableFrequency 1.
		if (characterData.specialAttacks.Count > 0) {
			characterData.specialAttacks [0].enable = true;
			characterData.specialAttacks [0].useFrequency = 0f;
			characterData.specialAttacks [0].enableFrequency = 1f;
		}
	}
	/// <summary>
	/// AILevel is stored even for values outside 0 to 4. Those fall to default and leave every
	/// field as it was.
	/// </summary>
	public override void setAILevel(int lv)
	{
		Debug.Log (this.ToString () + " called setAILevel(" + lv + ")");
		AILevel = lv;
		// Speed rises from 3.3 to 3.85 across levels 0 to 4. Over the same range attackDelayTime
		// falls from 0.8 to 0.25, maxThinkTime from 1.7 to 0.8, and moveBackPercentage grows from
		// 0.25 to 0.5.
		switch (lv) {
		case 0:
			//low
			//character data
			characterData.speed = 3.3f;					
			//ai
			fastMoveSpeed = 4.75f;
			fastMovePlaySpeed = 1.45f;		
			attackDelayTime = 0.8f;	
			attackComboTime = 0.1f;
			minMoveTime = 0.8f;
			maxMoveTime = 2f;
			minThinkTime = 0.9f;
			maxThinkTime = 1.7f;
			randomMoveTime = 2f;
			sweepTestRange = 1f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			moveBackPercentage = 0.25f;
			moveBackZRange = 1f;
			// Level 0 is the only level with fastMoveToBack false.
			fastMoveToBack = false;
			thinkWhenFastMove = true;
			//sp-attacke
			if (characterData.specialAttacks.Count>0) {
				characterData.specialAttacks [0].enable = false ;
				characterData.specialAttacks [0].useFrequency = 0f;
				characterData.specialAttacks [0].enableFrequency = 0.25f;
			}
			break;
		case 1:
			characterData.speed = 3.4f;						
			//ai
			fastMoveSpeed = 4.75f;
			fastMovePlaySpeed = 1.45f;		
			attackDelayTime = .7f;
			attackComboTime = 0.1f;
			minMoveTime = 1f;
			maxMoveTime = 2f;
			minThinkTime = 0.8f;
			maxThinkTime = 1.5f;
			randomMoveTime = 2f;
			sweepTestRange = 1f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			moveBackPercentage = 0.35f;
			moveBackZRange = 1f;
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			//sp-attacke
			if (characterData.specialAttacks.Count>0) {
				characterData.specialAttacks [0].enable = false ;
				characterData.specialAttacks [0].useFrequency = 0f;
				characterData.specialAttacks [0].enableFrequency = 0.35f;
			}
			break;
		case 2:
			//medium
			//character data
			characterData.speed = 3.5f;						
			//ai
			fastMoveSpeed = 5f;
			fastMovePlaySpeed = 1.45f;		
			attackDelayTime = .5f;
			attackComboTime = 0.05f;
			minMoveTime = 1f;
			maxMoveTime = 2f;
			minThinkTime = 0.7f;
			maxThinkTime = 1.35f;
			randomMoveTime = 2f;
			sweepTestRange = 1f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			moveBackPercentage = 0.45f;
			moveBackZRange = 1f;
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			//sp-attacke
			if (characterData.specialAttacks.Count>0) {
				characterData.specialAttacks [0].enable = false ;
				characterData.specialAttacks [0].useFrequency = 0f;
				characterData.specialAttacks [0].enableFrequency = 0.45f;
			}
			break;
		case 3:				
			//character data
			characterData.speed = 3.75f;						
			//ai
			fastMoveSpeed = 5.15f;
			fastMovePlaySpeed = 1.45f;		
			attackDelayTime = .4f;
			attackComboTime = 0.05f;
			minMoveTime = 1f;
			maxMoveTime = 2f;
			minThinkTime = 0.6f;
			maxThinkTime = 1.2f;
			randomMoveTime = 2f;
			sweepTestRange = 1f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			moveBackPercentage = 0.45f;
			moveBackZRange = 1f;
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			//sp-attacke
			if (characterData.specialAttacks.Count>0) {
				characterData.specialAttacks [0].enable = false ;
				characterData.specialAttacks [0].useFrequency = 0f;
				characterData.specialAttacks [0].enableFrequency = 0.55f;
			}
			break;
		// The top level has the shortest attackComboTime, 0.03, and the shortest think range, 0.4
		// to 0.8.
		case 4:
			//high
			//character data
			characterData.speed = 3.85f;						
			//ai
			fastMoveSpeed = 5.75f;
			fastMovePlaySpeed = 1.45f;		
			attackDelayTime = .25f;
			attackComboTime = 0.03f;
			minMoveTime = 1f;
			maxMoveTime = 2f;
			minThinkTime = 0.4f;
			maxThinkTime = 0.8f;
			randomMoveTime = 2f;
			sweepTestRange = 1f;
			moveTargeRandomRange = 8.5f;
			closestDistant = 7.5f;
			moveBackPercentage = 0.5f;
			moveBackZRange = 1f;
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			//sp-attacke
			if (characterData.specialAttacks.Count>0) {
				characterData.specialAttacks [0].enable = false ;
				characterData.specialAttacks [0].useFrequency = 0f;
				characterData.specialAttacks [0].enableFrequency = 0.65f;
			}
			break;
		default:
			break;
		}
	}
	#endregion	
}
