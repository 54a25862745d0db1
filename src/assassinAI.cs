/*
 * Sets up an enemy as the Assassin. On start it fills the shared characterData with movement
 * values, a two-hit basic combo and one dashing special attack. It then applies per-difficulty
 * tuning through setAILevel, and only after that calls the base methods that compute attack range,
 * prepare special-attack data and refresh. For AILevel 0 through 4, setAILevel overwrites most of
 * the tuning fields set in Start, while speedZ, combo count, combo time, sweep test and
 * hpDmgCountTime keep their Start values. initBaseData separately fixes level, experience and
 * stats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharController;

public class assassinAI : EnemyAI1, SetAI {
	/// <summary>
	/// base.Start runs before every write below, so these values replace anything the base
	/// assigned, and the calls at the end of the method read them.
	/// </summary>
	public override void Start(){
		base.Start ();

		characterData.name = "Assassin";


		// This starting speed is replaced by setAILevel for levels 0 to 4 (for example 4.3 at
		// level 2), so it only lasts when AILevel is outside that range.
		characterData.speed = 3.85f;
		characterData.speedZ = 2f;
		characterData.targetTags = new string[]{"player", "allies"};
		characterData.unAttackSpriteName = new string[]{"down"};


		// setAILevel never changes avoidTag, maxCombo, baseComboTime, doSweepTest or
		// hpDmgCountTime, so these values hold at every level.
		avoidTag 			= new string[]{ "sceneObject", "boss", "obstacle" };

		maxCombo			= 2;
		baseComboTime		= 2.35f;
		doSweepTest			= true;
		fastMoveSpeed		= 5.2f;
		fastMovePlaySpeed	= 1.45f;
		hpDmgCountTime 		= 5;

		attackDelayTime 	= 0.53f;
		attackComboTime		= 0.15f;

		minMoveTime		 	= 1.2f;
		maxMoveTime		 	= 3.6f;
		minThinkTime		= 1.6f;
		maxThinkTime		= 2.0f;
		randomMoveTime		= 2.0f;
		sweepTestRange		= 1.0f;

		moveTargeRandomRange= 8.5f;
		closestDistant		= 7.5f;

		moveBackPercentage	= 0.1f;
		moveBackZRange		= 1.0f;
		fastMoveToBack		= true;

		thinkWhenFastMove	= true;


		// Attack Data
		characterData.attackDatas=new List<AttackData>();
		// The list is replaced with a fresh one, so these two adds make index 0 attack1 and index
		// 1 attack2; the indexed writes below depend on this order.
		characterData.attackDatas.Add ( new AttackData("attack1", 0.05f, -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0) }, true));
		characterData.attackDatas.Add ( new AttackData("attack2", 0.1f, -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0) }, true));

		characterData.antiKnockdown=0f;
		characterData.maxAntiKnockdown=0f;
		characterData.knockDownRecovery=1f;
		characterData.dodgeEnable=false;
		characterData.dodgeDustIdx=0;
		characterData.dodgeDustPos=new Vector3(0,-1.1f, 0);

		// Attack data
		characterData.attackDatas[0].damage= 0.75f;
		characterData.attackDatas[1].damage= 1f;
		
		characterData.attackDatas[0].damageAir = 0.8f;
		characterData.attackDatas[1].damageAir = 1f;

		characterData.attackDatas[0].castSoundIdx= new int[]{0};
		characterData.attackDatas[0].hitSoundIdx= new int[]{1};
		characterData.attackDatas[0].castSoundVol	= 0.4f;
		characterData.attackDatas[0].hitSoundVol	= 0.75f;

		characterData.attackDatas[1].castSoundIdx= new int[]{0};
		characterData.attackDatas[1].hitSoundIdx= new int[]{1};
		characterData.attackDatas[1].castSoundVol	= 0.4f;
		characterData.attackDatas[1].hitSoundVol	= 0.75f;

		// Only the second hit knocks down and shakes the camera. Its air force pushes farther
		// horizontally than its ground force (6.0 against 4.5) at the same 5.8 height.
		characterData.attackDatas[1].hitDown = true;
		characterData.attackDatas[1].shakeCamWhenHit=true;
		characterData.attackDatas[1].attackForce= new Vector3[]{ new Vector3(4.5f, 5.8f, 0f) };
		characterData.attackDatas[1].attackForceAir= new Vector3[]{ new Vector3(6.0f, 5.8f, 0f) };

		// Special Attack
		
		// Special Attack - 	Slash
		// Display name, should be unique
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
		// The first entry of the special. Its move of 3.5 on x is read again when the trigger
		// position is computed below, so move has to be set before that line.
		characterData.specialAttacks[0].attackDatas.Add( new AttackData("sp-attack1", 0f , -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0)} ) );
		characterData.specialAttacks[0].attackDatas[0].attackForce = (new Vector3[]{new Vector3(5.9f, 6.0f, 0) });
		characterData.specialAttacks[0].attackDatas[0].attackForceAir = (new Vector3[]{new Vector3(5.9f, 6.2f, 0) });
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = (new Vector3[]{new Vector3(15f, 0f, 0) });
		characterData.specialAttacks[0].attackDatas[0].hitDown	= true;
		characterData.specialAttacks[0].attackDatas[0].move 	= new Vector3(3.5f, 0, 0);
		characterData.specialAttacks[0].attackDatas[0].moveSpeed= 6.5f;
		characterData.specialAttacks[0].attackDatas[0].moveDelay= 0.6f;
		characterData.specialAttacks[0].attackDatas[0].moveSpeedEnd= 2;	
		characterData.specialAttacks[0].attackDatas[0].moveOffset= 0.1f;

		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime=0.2f;
		characterData.specialAttacks[0].attackDatas[0].damage 	= 1.2f;
		characterData.specialAttacks[0].attackDatas[0].damageAir= 0.8f;
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx 	= new int[]{0};
		characterData.specialAttacks[0].attackDatas[0].hitSoundIdx 		= new int[]{1};


		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit	=true;
		characterData.specialAttacks[0].attackDatas[0].edgeBouncing		=true;
		characterData.specialAttacks[0].attackDatas[0].edgeBounceTime	=1.5f;
		characterData.specialAttacks[0].attackDatas[0].emitDust			=true;
		characterData.specialAttacks[0].attackDatas[0].knockBackPower	=25f;
		characterData.specialAttacks[0].attackDatas[0].moveEase			=easeType.linear;
		
		// can use when player distance is far away
		characterData.specialAttacks[0].enable = true;
		// These frequencies of 1.0 only hold until setAILevel runs, which sets enable,
		// useFrequency and enableFrequency again for levels 0 to 4.
		characterData.specialAttacks[0].useFrequency=1.0f;
		characterData.specialAttacks[0].enableFrequency=1.0f;
		// The trigger box is pushed ahead by the dash distance: 0.725 + 3.5 gives an x of 4.225,
		// so changing move.x also moves this box.
		characterData.specialAttacks[0].position = new Vector3(0.725f + characterData.specialAttacks[0].attackDatas[0].move.x, 0.37f, 0);
		characterData.specialAttacks[0].size	  = new Vector3(2.45f, 0.85f, 2.0f);
		

		// Index 1 of the same special, named as the end part of sp-attack1, is a shorter 0.75 step
		// at a slower 2.15 speed.
		characterData.specialAttacks[0].attackDatas.Add( new AttackData("sp-attack1-end", 0f , -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0)} ) );
		characterData.specialAttacks[0].attackDatas[1].move 	= new Vector3(0.75f, 0, 0);
		characterData.specialAttacks[0].attackDatas[1].moveSpeed= 2.15f;

		characterData.specialAttacks[0].attackDatas[1].emitDust			=true;


		// Level tuning runs after all defaults and the special attack exist, so its Count check
		// finds the special and the defaults above cannot overwrite its values. The three calls
		// after it then work from the tuned values.
		setAILevel ( AILevel);



		getBaseAttackRange();

		initSPAttackData ();

		refreshData ();



		Debug.Log ( gameObject.name + " init complete.");
	}	

	/// <summary>
	/// Waits 0.1 seconds, then repeats the range and refresh calls made at the end of Start.
	/// </summary>
	IEnumerator getRange(){
		yield return new WaitForSeconds( 0.1f);
		getBaseAttackRange();
		refreshData();
	}



	/// <summary>
	/// The base runs first, then level 1, 5 exp, STR 8 and DEF 0 are written over whatever it
	/// assigned.
	/// </summary>
	public override void initBaseData(){
		base.initBaseData ();

		//init with base data
		characterData.level = 1;
		characterData.exp = 5;
		characterData.STR = 8;
		characterData.DEF = 0;
	}

	/// <summary>
	/// Stores lv in AILevel and rewrites movement, timing and special-attack settings from a fixed
	/// table. Any lv other than 0 to 4 only updates AILevel and logs, leaving earlier values in
	/// place. Higher levels raise speed, lower attackDelayTime (0.88 at level 0 down to 0.475 at
	/// level 4), shorten think times and raise moveBackPercentage from 0.2 to 0.8.
	/// </summary>
	public void setAILevel(int lv){
		Debug.Log ( this + " called setAILevel("+lv+"), List status: " + characterData.specialAttacks.Count );
		AILevel = lv;

		switch( lv ){
		case 0:
			characterData.speed = 3.95f;
			fastMoveSpeed		= 4.75f;
			fastMovePlaySpeed	= 1.45f;

			attackDelayTime 	= 0.88f;
			attackComboTime		= 0.15f;

			//move random when idle
			minMoveTime		 	= 1.2f;
			maxMoveTime		 	= 3.5f;

			minThinkTime		= 1.3f;
			maxThinkTime		= 2.0f;

			randomMoveTime		= 2.0f;
			sweepTestRange		= 1.0f;

			moveTargeRandomRange= 8.5f;
			closestDistant		= 7.5f;

			moveBackPercentage	= 0.2f;
			moveBackZRange		= 1.0f;
			// fastMoveToBack is false only at level 0; levels 1 to 4 set it true, as Start does.
			fastMoveToBack		= false;
			
			thinkWhenFastMove	= true;

			//attack data
			if( characterData.attackDatas.Count > 0 ){
			}

			//Sp attack data
			if( characterData.specialAttacks.Count > 0 ){
				// Level 0 turns the slash off with zero useFrequency. The Count check skips these
				// writes when the method runs before any special attack has been added.
				characterData.specialAttacks[0].enable = false;
				characterData.specialAttacks[0].useFrequency = 0.0f;

				characterData.specialAttacks[0].enableFrequency = 0.25f;
			}
			break;
		case 1:
			characterData.speed = 4.15f;
			fastMoveSpeed		= 4.85f;
			fastMovePlaySpeed	= 1.45f;

			attackDelayTime 	= 0.75f;
			attackComboTime		= 0.15f;

			//moving
			minMoveTime		 	= 1.2f;
			maxMoveTime		 	= 3.5f;
			minThinkTime		= 1.1f;
			maxThinkTime		= 1.9f;

			randomMoveTime		= 2.0f;
			sweepTestRange		= 1.0f;

			moveTargeRandomRange= 8.5f;
			closestDistant		= 7.5f;

			moveBackPercentage	= 0.35f;
			moveBackZRange		= 1.0f;
			fastMoveToBack		= true;
			
			thinkWhenFastMove	= true;

			//attack data
			if( characterData.attackDatas.Count > 0 ){
			}


			//Sp attack data
			if( characterData.specialAttacks.Count > 0 ){
				// From level 1 the slash is enabled, and enableFrequency climbs 0.36, 0.41, 0.55
				// and 0.65 across levels 1 to 4.
				characterData.specialAttacks[0].enable = true;
				characterData.specialAttacks[0].useFrequency = 0.05f;

				characterData.specialAttacks[0].enableFrequency = 0.36f;
			}
			break;
		case 2:
			characterData.speed = 4.3f;
			fastMoveSpeed		= 5.05f;
			fastMovePlaySpeed	= 1.45f;

			attackDelayTime 	= 0.6f;
			attackComboTime		= 0.1f;

			//moving
			minMoveTime		 	= 1.2f;
			maxMoveTime		 	= 3.5f;
			minThinkTime		= 1.0f;
			maxThinkTime		= 1.9f;

			randomMoveTime		= 2.0f;
			sweepTestRange		= 1.0f;

			moveTargeRandomRange= 8.5f;
			closestDistant		= 7.5f;

			moveBackPercentage	= 0.5f;
			moveBackZRange		= 1.0f;
			fastMoveToBack		= true;
			
			thinkWhenFastMove	= true;

			//attack data
			if( characterData.attackDatas.Count > 0 ){
			}

			//Sp attack data
			if( characterData.specialAttacks.Count > 0 ){
				characterData.specialAttacks[0].enable = true;
				characterData.specialAttacks[0].useFrequency = 0.10f;

				characterData.specialAttacks[0].enableFrequency = 0.41f;
			}
			break;
		case 3:
			characterData.speed = 4.45f;
			fastMoveSpeed		= 5.15f;
			fastMovePlaySpeed	= 1.45f;

			attackDelayTime 	= 0.54f;
			attackComboTime		= 0.1f;

			//moving
			minMoveTime		 	= 1.2f;
			maxMoveTime		 	= 3.5f;
			minThinkTime		= 0.9f;
			maxThinkTime		= 1.8f;

			randomMoveTime		= 2.0f;
			sweepTestRange		= 1.0f;

			moveTargeRandomRange= 8.5f;
			closestDistant		= 7.5f;

			moveBackPercentage	= 0.7f;
			moveBackZRange		= 1.0f;
			fastMoveToBack		= true;

			thinkWhenFastMove	= true;

			//attack data
			if( characterData.attackDatas.Count > 0 ){
			}

			//Sp attack data
			if( characterData.specialAttacks.Count > 0 ){
				characterData.specialAttacks[0].enable = true;
				characterData.specialAttacks[0].useFrequency = 0.15f;

				characterData.specialAttacks[0].enableFrequency = 0.55f;
			}
			break;
		case 4:
			characterData.speed = 4.65f;
			fastMoveSpeed		= 5.35f;
			fastMovePlaySpeed	= 1.45f;


			attackDelayTime 	= 0.475f;
			attackComboTime		= 0.10f;

			//moving
			minMoveTime		 	= 1.2f;
			maxMoveTime		 	= 3.5f;
			minThinkTime		= 0.75f;
			maxThinkTime		= 1.5f;

			randomMoveTime		= 2.0f;
			sweepTestRange		= 1.0f;

			moveTargeRandomRange= 8.5f;
			closestDistant		= 7.5f;

			moveBackPercentage	= 0.8f;
			moveBackZRange		= 1.0f;
			fastMoveToBack		= true;

			thinkWhenFastMove	= true;


			//attack data
			if( characterData.attackDatas.Count > 0 ){
			}

			//Sp attack data
			if( characterData.specialAttacks.Count > 0 ){
				characterData.specialAttacks[0].enable = true;
				// Level 4 sets useFrequency to 0.05, the same as level 1, while enableFrequency
				// still rises to 0.65.
				characterData.specialAttacks[0].useFrequency = 0.05f;

				characterData.specialAttacks[0].enableFrequency = 0.65f;
			}
			break;
		}
	}


}
