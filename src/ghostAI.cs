/*
 * Configures one enemy type on top of EnemyAI1. Start runs the base setup first, then sets
 * movement, timing, avoidance and knockdown values and builds one basic and one special attack. It
 * then hands off to setAILevel, which overwrites much of that tuning for levels 0 to 4 and leaves
 * it unchanged for other levels. Attack ranges and data are recomputed after that. initBaseData
 * sets level, experience and stats after the base values.
 */
using UnityEngine;
using CharController;
using System.Collections.Generic;

public class ghostAI : EnemyAI1, SetAI {
	
	public override void Update () {
		base.Update ();
	}
	
	// Use this for initialization
	public override void Start () {
		
		// Runs first so that every value assigned below overrides the base defaults.
		base.Start();
		
		// For AI levels 0 to 4, setAILevel later replaces speed and most of the timing values
		// below.
		characterData.speed = 3.5f; //meter/sec.
		characterData.speedZ = 1.75f; //meter/sec.
		
		
		
		characterData.targetTags = new string[]{"player","allies"};
		
		characterData.unAttackSpriteName = new string[]{"down"};
		
		avoidTag = new string[]{"sceneObject","boss","obstacle"};
		
		maxCombo = 1;
		
		baseComboTime = 2.5f;
		
		
		doSweepTest = true;

	
		fastMoveSpeed = 5.2f;
		fastMovePlaySpeed = 1.45f;
		
		
		hpDmgCountTime = 5f;
		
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
		
		moveBackPercentage = 0.1f;
		moveBackZRange = 1f;
		
		fastMoveToBack = true;
		thinkWhenFastMove = true;
		
		flashWhenHit = true;
		
		
		characterData.canFrost = false;
		

		
		characterData.antiKnockdownSound = 3;
		characterData.antiKnockdownSoundVol = 1.0f;


		characterData.dodgeEnable = false;
		characterData.antiKnockdown = 100f;
		characterData.maxAntiKnockdown = 100f;
		
		characterData.knockDownRecovery = 100f;
		
		
		
		// Replaces any base list with a single basic attack; a castSoundIdx of length one holds
		// the default index 0.
		characterData.attackDatas = new List<AttackData>();
		characterData.attackDatas.Add(new AttackData("attack1",0.15f,-1,new Vector3[1]{new Vector3(-0.2f,0.9f,0f)},true));
		characterData.attackDatas[0].damage = 1.0f;
		characterData.attackDatas[0].castSoundIdx = new int[1];
		characterData.attackDatas[0].hitSoundIdx = new int[]{2};
		characterData.attackDatas[0].castSoundVol = 1.5f;
		// This 4 is later lowered to 0.8 by the loop after the special attack setup.
		characterData.attackDatas[0].hitSoundVol = 4f;
		characterData.attackDatas[0].castSoundDelay = 0.1f;
		
		// Appended, not replaced, so index 0 below is this entry only if the list was empty.
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1",0f,-1,new Vector3[1]{new Vector3(-0.2f,0.9f,0f)}));
		
		characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[]{new Vector3(7.9f,0f,0.0f)};
		characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[]{new Vector3(6.9f,6.2f,0.0f)};
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[]{new Vector3(15f,0f,0.0f)};
		characterData.specialAttacks[0].attackDatas[0].hitDown = false;
		
		characterData.specialAttacks[0].attackDatas[0].move = new Vector3(2.75f,0f,0f);
		characterData.specialAttacks[0].attackDatas[0].moveSpeed = 4.75f;
		characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.86f;
		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.35f;
		
		characterData.specialAttacks[0].attackDatas[0].damage = 1.2f;
		characterData.specialAttacks[0].attackDatas[0].damageAir = 0.9f;
		
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[]{1};
		characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[]{2};
		
		characterData.specialAttacks[0].attackDatas[0].castSoundVol = 1.5f;
		characterData.specialAttacks[0].attackDatas[0].hitSoundVol = 3.5f;
		
		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
		characterData.specialAttacks[0].attackDatas[0].emitDust = true;
		
		characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25f;
		
		
		// Every level case of setAILevel switches this back off and sets useFrequency to 0, so it
		// stays enabled only for other AI levels.
		characterData.specialAttacks[0].enable = true;
		characterData.specialAttacks[0].useFrequency = 1f;
		characterData.specialAttacks[0].enableFrequency = 0.5f;
		// The hit box sits ahead by the lunge distance: 0.83 + move.x 2.75 = 3.58.
		characterData.specialAttacks[0].position = new Vector3(0.83f + characterData.specialAttacks[0].attackDatas[0].move.x,0.57f,0f);
		characterData.specialAttacks[0].size = new Vector3(2.8f,0.88f,1.5f);
		
		// Only the basic attack list is affected; the special attack keeps its 3.5 hit volume.
		foreach (var item in characterData.attackDatas) {
			item.hitSoundVol = 0.8f;
		}
		
		// Called after the attacks exist so that its specialAttacks guard finds an entry.
		setAILevel(AILevel);
		
		getBaseAttackRange();
		initSPAttackData();
		
		// Runs after all values above and the level settings are assigned.
		refreshData();

		
		Debug.Log(gameObject.name + " init complete.");
	}
	
	/// <summary>
	/// Base defaults are set first, then level 1, 5 experience, STR 8 and DEF 0 overwrite whatever
	/// the base set for them.
	/// </summary>
	public override void initBaseData(){
		base.initBaseData();
		
		characterData.level = 1;
		
		characterData.exp = 5;
		
		characterData.STR = 8;
		characterData.DEF = 0;
	}
	
	/// <summary>
	/// Stores the level, then overwrites the tuning from Start with that level's values. From level
	/// 0 to 4, speed rises from 2.4 to 3.95, attackDelayTime falls from 1.35 to 0.55 and the
	/// special attack's enableFrequency rises from 0.25 to 0.55.
	/// </summary>
	public override void setAILevel(int lv){

		Debug.Log(this.ToString() + " called setAILevel(" + lv + ")");
		AILevel = lv;
		
		switch(lv){
		case 0:
			characterData.speed = 2.4f; //meter/sec.
			
			fastMoveSpeed = 2.5f;
			fastMovePlaySpeed = 1.45f;
			
			attackDelayTime = 1.35f;
			
			// Combo time shrinks with level, from 2.2 at level 0 down to 1.4 at level 4.
			attackComboTime = 2.2f;
			
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			
			randomMoveTime = 2f;
			
			sweepTestRange = 1f;
			
			moveTargeRandomRange = 8.5f;
			
			closestDistant = 7.5f;
			
			// moveBackPercentage grows with level: 0.25, 0.35, 0.45, 0.45, 0.5.
			moveBackPercentage = 0.25f;
			moveBackZRange = 1f;
			
			// Level 0 is the only level that does not fast-move to the back.
			fastMoveToBack = false;
			thinkWhenFastMove = true;
			// Guards against an empty list, for example when this is called before Start has added
			// the special attack.
			if(characterData.specialAttacks.Count > 0){
				characterData.specialAttacks[0].enable = false;
				characterData.specialAttacks[0].useFrequency = 0f;
				
				characterData.specialAttacks[0].enableFrequency = 0.25f;
			}
			break;
		case 1:
			characterData.speed = 2.6f; //meter/sec.
			
			fastMoveSpeed = 2.75f;
			fastMovePlaySpeed = 1.45f;
			
			attackDelayTime = 1.1f;
			
			attackComboTime = 2.15f;
			
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			
			minThinkTime = 1.2f;
			maxThinkTime = 2.2f;
			
			randomMoveTime = 2f;
			
			sweepTestRange = 1f;
			
			moveTargeRandomRange = 8.5f;
			
			closestDistant = 7.5f;
			
			moveBackPercentage = 0.35f;
			moveBackZRange = 1f;
			
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			if(characterData.specialAttacks.Count > 0){
				characterData.specialAttacks[0].enable = false;
				characterData.specialAttacks[0].useFrequency = 0f;
				
				characterData.specialAttacks[0].enableFrequency = 0.25f;
			}
			break;
		case 2:
			characterData.speed = 2.8f; //meter/sec.
			
			fastMoveSpeed = 3.15f;
			fastMovePlaySpeed = 1.45f;
			
			attackDelayTime = 0.95f;
			
			attackComboTime = 2.1f;
			
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			
			minThinkTime = 1.0f;
			maxThinkTime = 1.8f;
			
			randomMoveTime = 2f;
			
			sweepTestRange = 1f;
			
			moveTargeRandomRange = 8.5f;
			
			closestDistant = 7.5f;
			
			moveBackPercentage = 0.45f;
			moveBackZRange = 1f;
			
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			if(characterData.specialAttacks.Count > 0){
				characterData.specialAttacks[0].enable = false;
				characterData.specialAttacks[0].useFrequency = 0f;
				
				characterData.specialAttacks[0].enableFrequency = 0.35f;
			}
			break;
		case 3:
			characterData.speed = 3.0f; //meter/sec.
			
			fastMoveSpeed = 3.5f;
			fastMovePlaySpeed = 1.45f;
			
			attackDelayTime = 0.85f;
			
			attackComboTime = 1.8f;
			
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			
			minThinkTime = 0.8f;
			maxThinkTime = 1.5f;
			
			randomMoveTime = 2f;
			
			sweepTestRange = 1f;
			
			moveTargeRandomRange = 8.5f;
			
			closestDistant = 7.5f;
			
			moveBackPercentage = 0.45f;
			moveBackZRange = 1f;
			
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			if(characterData.specialAttacks.Count > 0){
				characterData.specialAttacks[0].enable = false;
				characterData.specialAttacks[0].useFrequency = 0f;
				
				characterData.specialAttacks[0].enableFrequency = 0.45f;
			}
			break;
		case 4:
			characterData.speed = 3.95f; //meter/sec.
			
			fastMoveSpeed = 4.0f;
			fastMovePlaySpeed = 1.45f;
			
			attackDelayTime = 0.55f;
			
			attackComboTime = 1.4f;
			
			minMoveTime = 1.5f;
			maxMoveTime = 3.0f;
			
			minThinkTime = 0.8f;
			maxThinkTime = 1.5f;
			
			randomMoveTime = 2f;
			
			sweepTestRange = 1f;
			
			moveTargeRandomRange = 8.5f;
			
			closestDistant = 7.5f;
			
			moveBackPercentage = 0.5f;
			moveBackZRange = 1f;
			
			fastMoveToBack = true;
			thinkWhenFastMove = true;
			if(characterData.specialAttacks.Count > 0){
				characterData.specialAttacks[0].enable = false;
				characterData.specialAttacks[0].useFrequency = 0f;
				
				characterData.specialAttacks[0].enableFrequency = 0.55f;
			}
			break;
			
		// Any other level only records AILevel and keeps the values set in Start.
		default:
			break;
		}
	}
	


	
	
}
