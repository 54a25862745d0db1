/*
 * Sets up an elite Assassin that keeps the two-hit combo and dashing slash and adds a three-phase
 * drop slash run by its own coroutine. Start fills characterData, attaches SPAttack2 to the
 * CustomSP event, then applies level tuning and the base range and refresh calls. When the event
 * fires for the special named sp-attack2, spAttack2 plays the rise, leap and descent in turn,
 * reading each phase's data from specialAttacks slots 1, 2 and 3. OnLerpEnd and OnCollisionEnter
 * finish the descent by releasing the rigidbody and switching to a grounded animation on floor
 * contact.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharController;

public class assassinEliteAI : EnemyAI1, SetAI {
	/// <summary>
	/// Cleared in spAttack2 when recovery interrupts the rise phase.
	/// </summary>
	private bool _sp2Attacking;

	/// <summary>
	/// base.Start runs before these writes, so every value here replaces the base's; setAILevel
	/// later replaces most movement and timing values for levels 0 to 4.
	/// </summary>
	public override void Start(){
		base.Start ();

		characterData.name = "Assassin";


		characterData.speed = 3.85f;
		characterData.speedZ = 2f;
		characterData.targetTags = new string[]{"player", "allies"};
		characterData.unAttackSpriteName = new string[]{"down"};
		// sp-attack2Grounded is listed with the hit and getup names; it is the animation
		// OnCollisionEnter plays when the descent touches the floor.
		characterData.recoverySpriteName= new string[]{"hit1", "hit2", "hitfly", "down", "getup", "sp-attack2Grounded"};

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
		characterData.attackDatas.Add ( new AttackData("attack1", 0.05f, -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0) }, true));
		characterData.attackDatas.Add ( new AttackData("attack2", 0.1f, -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0) }, true));

		characterData.antiKnockdown=0f;
		characterData.maxAntiKnockdown=0f;
		characterData.knockDownRecovery=1f;
		// canFrost is turned off for this variant, while assassinAI does not set it.
		characterData.canFrost=false;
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

		characterData.attackDatas[1].hitDown = true;
		characterData.attackDatas[1].shakeCamWhenHit=true;
		// The second hit knocks back harder than in assassinAI (7.5 against 4.5 on the ground,
		// 12.0 against 6.0 in the air) at the same 5.8 height.
		characterData.attackDatas[1].attackForce= new Vector3[]{ new Vector3(7.5f, 5.8f, 0f) };
		characterData.attackDatas[1].attackForceAir= new Vector3[]{ new Vector3(12.0f, 5.8f, 0f) };
		
		// Special Attack
		
		// Special Attack - 	Twin Slash
		// Display name, should be unique
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
		characterData.specialAttacks[0].attackDatas.Add( new AttackData("sp-attack1", 0f , -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0)} ) );
		characterData.specialAttacks[0].attackDatas[0].attackForce = (new Vector3[]{new Vector3(8.9f, 6.0f, 0) });
		characterData.specialAttacks[0].attackDatas[0].attackForceAir = (new Vector3[]{new Vector3(8.9f, 6.2f, 0) });
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = (new Vector3[]{new Vector3(15f, 0f, 0) });
		characterData.specialAttacks[0].attackDatas[0].hitDown	= true;
		characterData.specialAttacks[0].attackDatas[0].move 	= new Vector3(3.5f, 0, 0);
		characterData.specialAttacks[0].attackDatas[0].moveSpeed= 6.5f;
		characterData.specialAttacks[0].attackDatas[0].moveDelay= 0.6f;
		characterData.specialAttacks[0].attackDatas[0].moveSpeedEnd= 2;	
		characterData.specialAttacks[0].attackDatas[0].moveOffset= 0.1f;

		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime=0.25f;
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
		characterData.specialAttacks[0].useFrequency=1.0f;
		characterData.specialAttacks[0].enableFrequency=1.0f;	// will modify later
		// As in assassinAI, the trigger box sits ahead by the dash distance: 0.725 + 3.5 gives an
		// x of 4.225, which is why move is set first.
		characterData.specialAttacks[0].position = new Vector3(0.725f + characterData.specialAttacks[0].attackDatas[0].move.x, 0.37f, 0);
		characterData.specialAttacks[0].size	  = new Vector3(2.45f, 0.85f, 2.0f);
		
		characterData.specialAttacks[0].attackDatas.Add( new AttackData("sp-attack1-end", 0f , -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0)} ) );
		characterData.specialAttacks[0].attackDatas[1].move 	= new Vector3(0.75f, 0, 0);
		characterData.specialAttacks[0].attackDatas[1].moveSpeed= 2.35f;
		characterData.specialAttacks[0].attackDatas[1].emitDust	= true;

		// Special Attack - 	Drop Slash
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack2Start", 0));
		// The drop slash takes three consecutive slots after Twin Slash: start at index 1, this
		// main strike at 2 and the end at 3. spAttack2 and setAILevel reach them by these indices,
		// so inserting another special before them would shift every phase.
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 0));
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack2End", 0));
			
		characterData.specialAttacks[1].attackDatas.Add( new AttackData("sp-attack2Start", 0f , -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0)} ) );

		// Slot 1 is the only drop-slash entry given enable here. It and the main strike both use
		// thinkCustom, with triggers between 2.75 and 25 for this one and between 3.75 and 18 for
		// the main strike.
		characterData.specialAttacks[1].type = SpecialAttackType.thinkCustom;
		characterData.specialAttacks[1].enable			= true;

		characterData.specialAttacks[1].randomOffsetX	= 0.5f;
		characterData.specialAttacks[1].randomOffsetZ	= 0.5f;
		characterData.specialAttacks[1].minTriggerDistance	= 2.75f;
		characterData.specialAttacks[1].maxTriggerDistance	= 25.0f;


		// The rise lifts the body straight up 3.5 units from wherever it stands when spAttack2
		// begins.
		characterData.specialAttacks[1].attackDatas[0].move 	= new Vector3(0, 3.5f, 0);
		characterData.specialAttacks[1].attackDatas[0].moveSpeed= 5.5f;
		characterData.specialAttacks[1].attackDatas[0].moveDelay= 0.5f;
		characterData.specialAttacks[1].attackDatas[0].moveOffset= 0.1f;


		// Cast sound 2 plays at volume 1.8 after a 0.5 delay, the same as the rise's moveDelay.
		characterData.specialAttacks[1].attackDatas[0].castSoundIdx 	= new int[]{2};	
		characterData.specialAttacks[1].attackDatas[0].castSoundVol		= 1.8f;	
		characterData.specialAttacks[1].attackDatas[0].castSoundDelay	= 0.5f;	

		characterData.specialAttacks[2].attackDatas.Add( new AttackData("sp-attack2", 0f , -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0)} ) );

		characterData.specialAttacks[2].type= SpecialAttackType.thinkCustom;
		// This useFrequency of 1 is only a default; setAILevel sets it per level, from 0.25 at
		// level 0 up to 0.7 at level 4.
		characterData.specialAttacks[2].useFrequency = 1f;
		characterData.specialAttacks[2].minTriggerDistance	= 3.75f;
		characterData.specialAttacks[2].maxTriggerDistance	= 18.0f;


		// spAttack2 adds this move to the target's position rather than the assassin's, and
		// multiplies x by faceDirection, so the leap ends 1.75 units off the target on x and 3.5
		// above it.
		characterData.specialAttacks[2].attackDatas[0].move 	= new Vector3(-1.75f, 3.5f, 0);

		characterData.specialAttacks[2].attackDatas[0].moveSpeed= 4.5f;
		characterData.specialAttacks[2].attackDatas[0].moveDelay= 0.6f;
		characterData.specialAttacks[2].attackDatas[0].moveOffset= 0.1f;

		characterData.specialAttacks[2].attackDatas[0].attackForce = (new Vector3[]{new Vector3(8.9f, 6.0f, 0) });
		characterData.specialAttacks[2].attackDatas[0].attackForceAir = (new Vector3[]{new Vector3(8.9f, 6.2f, 0) });
		characterData.specialAttacks[2].attackDatas[0].attackForceBlock = (new Vector3[]{new Vector3(15f, 0f, 0) });
		characterData.specialAttacks[2].attackDatas[0].hitDown	= true;
		characterData.specialAttacks[2].attackDatas[0].hitFreezeTime	= 0.15f;

		characterData.specialAttacks[2].attackDatas[0].damage 	= 1.2f;
		characterData.specialAttacks[2].attackDatas[0].damageAir= 0.8f;
		characterData.specialAttacks[2].attackDatas[0].castSoundIdx 	= new int[]{0};
		characterData.specialAttacks[2].attackDatas[0].hitSoundIdx 		= new int[]{1};
		characterData.specialAttacks[2].attackDatas[0].castSoundDelay	= 0.7f;
		characterData.specialAttacks[2].attackDatas[0].shakeCamWhenHit	=true;
		characterData.specialAttacks[2].attackDatas[0].knockBackPower	=25f;

		characterData.specialAttacks[3].attackDatas.Add( new AttackData("sp-attack2End", 0f , -1, new Vector3[]{ new Vector3(-0.2f, 0.9f, 0)} ) );
		// The 3.5 descent mirrors the 3.5 added to the target's y during the leap, bringing the
		// body back down to the target's height.
		characterData.specialAttacks[3].attackDatas[0].move 	= new Vector3(0, -3.5f, 0);
		characterData.specialAttacks[3].attackDatas[0].moveSpeed= 4.75f;
		characterData.specialAttacks[3].attackDatas[0].moveDelay= 0.6f;
		characterData.specialAttacks[3].attackDatas[0].moveOffset= 0.1f;

		// dispatch when spAttack2 is start.
		GetComponent<EnemyAI1>().CustomSP += SPAttack2;


		// Level tuning runs after the handler is attached and after all four special slots exist,
		// so its writes to slots 0 and 2 land on real entries and the defaults above cannot
		// overwrite them.
		setAILevel ( AILevel);



		getBaseAttackRange();

		initSPAttackData ();

		refreshData ();



		Debug.Log ( gameObject.name + " init complete.");
	}	

	/// <summary>
	/// Waits 0.1 seconds, then repeats the range and refresh calls from the end of Start.
	/// </summary>
	IEnumerator getRange(){
		yield return new WaitForSeconds( 0.1f);
		getBaseAttackRange();
		refreshData();
	}


	#region Set AI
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
	/// AILevel is stored and base.setAILevel runs before the switch, so for levels 0 to 4 every
	/// value set here replaces the base's; other levels keep what the base and Start left. Compared
	/// with assassinAI's table, the elite is faster, has a shorter attackDelayTime and shorter
	/// think spans, down to a minThinkTime of 0 at level 4.
	/// </summary>
	public override void setAILevel(int lv){
		Debug.Log ( this + " called setAILevel("+lv+"), List status: " + characterData.specialAttacks.Count );
		AILevel = lv;
		base.setAILevel( lv);

		switch( lv ){
		case 0:
			characterData.speed = 4.5f;
			fastMoveSpeed		= 5.5f;
			fastMovePlaySpeed	= 1.45f;

			attackDelayTime 	= 0.62f;
			attackComboTime		= 0.15f;

			//move random when idle
			minMoveTime		 	= 0.8f;
			maxMoveTime		 	= 2.2f;

			minThinkTime		= 0.9f;
			maxThinkTime		= 1.6f;

			randomMoveTime		= 2.0f;
			sweepTestRange		= 1.0f;

			moveTargeRandomRange= 8.5f;
			closestDistant		= 7.5f;

			moveBackPercentage	= 0.2f;
			moveBackZRange		= 1.0f;
			fastMoveToBack		= false;
			
			thinkWhenFastMove	= true;

			//attack data
			if( characterData.attackDatas.Count > 0 ){
			}

			//Sp attack data
			if( characterData.specialAttacks.Count > 0 ){
				characterData.specialAttacks[0].enable			= false;
				characterData.specialAttacks[0].useFrequency	= 0.0f;
				characterData.specialAttacks[0].enableFrequency	= 0.15f;	// for lock in animation

					// The main drop-slash strike's useFrequency rises with level: 0.25 here, then
					// 0.35, 0.45 and 0.55, and 0.7 at level 4.
					characterData.specialAttacks[2].useFrequency	= 0.25f;
			}
			break;
		case 1:
			characterData.speed = 4.75f;
			fastMoveSpeed		= 5.35f;
			fastMovePlaySpeed	= 1.45f;

			attackDelayTime 	= 0.52f;
			attackComboTime		= 0.15f;

			//move random when idle
			minMoveTime		 	= 0.8f;
			maxMoveTime		 	= 2.2f;

			minThinkTime		= 0.8f;
			maxThinkTime		= 1.4f;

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
				characterData.specialAttacks[0].enable = true;
				characterData.specialAttacks[0].useFrequency = 0.05f;

				characterData.specialAttacks[0].enableFrequency = 0.25f;

				characterData.specialAttacks[2].useFrequency	= 0.35f;
			}
			break;
		case 2:
			characterData.speed = 4.8f;
			fastMoveSpeed		= 5.5f;
			fastMovePlaySpeed	= 1.45f;

			attackDelayTime 	= 0.48f;
			attackComboTime		= 0.1f;

			//move random when idle
			minMoveTime		 	= 0.8f;
			maxMoveTime		 	= 2.2f;

			minThinkTime		= 0.7f;
			maxThinkTime		= 1.25f;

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
				characterData.specialAttacks[0].useFrequency = 0.1f;

				characterData.specialAttacks[0].enableFrequency = 0.3f;

				characterData.specialAttacks[2].useFrequency	= 0.45f;
			}
			break;
		case 3:
			characterData.speed = 4.95f;
			fastMoveSpeed		= 6.1f;
			fastMovePlaySpeed	= 1.45f;

			attackDelayTime 	= 0.42f;
			attackComboTime		= 0.1f;

			//move random when idle
			minMoveTime		 	= 0.8f;
			maxMoveTime		 	= 2.2f;

			minThinkTime		= 0.5f;
			maxThinkTime		= 1.1f;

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

				characterData.specialAttacks[0].enableFrequency = 0.35f;

				characterData.specialAttacks[2].useFrequency	= 0.55f;
			}
			break;
		case 4:
			characterData.speed = 5.35f;
			fastMoveSpeed		= 6.5f;
			fastMovePlaySpeed	= 1.45f;


			attackDelayTime 	= 0.35f;
			attackComboTime		= 0.1f;

			//move random when idle
			minMoveTime		 	= 0.8f;
			maxMoveTime		 	= 2.2f;

			// At level 4 the think range spans 0 to 0.75 seconds.
			minThinkTime		= 0f;
			maxThinkTime		= 0.75f;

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
				characterData.specialAttacks[0].useFrequency = 0.05f;

				characterData.specialAttacks[0].enableFrequency = 0.38f;

				characterData.specialAttacks[2].useFrequency	= 0.7f;
			}
			break;
		}
	}
	#endregion


	#region CustomSP Dispatch when Trigger
	// SP Attack 2
	public void SPAttack2( Vector3 targetPos, SpecialAttack sp){
		// CustomSP can fire for any special. Only a special named sp-attack2 starts the sequence,
		// so events for the start or end entries do nothing here.
		if (sp.name == "sp-attack2") {
			Debug.Log ("Assassin Elite SP Attack2 start.");
			StartCoroutine( spAttack2( targetPos) );
		}
	}

	/// <summary>
	/// Runs the drop slash as three phases, each taking its AttackData from a fixed slot: rise from
	/// slot 1, leap from slot 2, descent from slot 3. targetPos is captured once when the coroutine
	/// starts, so the leap aims where the target was at trigger time, not where it is after the
	/// rise.
	/// </summary>
	IEnumerator spAttack2(Vector3 targetPos){
		AttackData tmpData = characterData.specialAttacks[1].attackDatas[0];

		Debug.Log ( "Assassin Elite perform SP-Attack2" );

		animator.Play("sp-attack2Start");

		// The rise lerp is started without waiting, so the body moves while sp-attack2Start plays;
		// the loop below tracks the animation, not the lerp.
		StartCoroutine(lerpWithDelay( (transform.position), (transform.position + (tmpData.move)), tmpData.moveSpeed, tmpData.moveOffset, tmpData.moveDelay, easeType.linear, tmpData.moveTime ));
		// Waits for the rise animation to end before leaping; being hit clears the flag and
		// ends the sequence.
		while(animator.IsAnimationPlaying("sp-attack2Start")){
			if(isRecoverying()){
				_sp2Attacking=false;
				yield break;
			}
			yield return null;
		}
		tmpData = characterData.specialAttacks[2].attackDatas[0];
		// The leap destination is target x plus move.x times faceDirection, and target y plus 3.5.
		// With targetPos (10, 0, 2), faceDirection 1 and move (-1.75, 3.5, 0), the body aims for
		// (8.25, 3.5, 2); with faceDirection -1 it aims for (11.75, 3.5, 2).
		Vector3 lerpToPos = new Vector3( targetPos.x + ( tmpData.move.x * faceDirection), targetPos.y + tmpData.move.y, targetPos.z + tmpData.move.z);

		animator.Play("sp-attack2");

		StartCoroutine(lerpWithDelay( (transform.position), (lerpToPos), tmpData.moveSpeed, tmpData.moveOffset, tmpData.moveDelay, easeType.linear, tmpData.moveTime ));
		// Unlike the rise, the leap is awaited through MainControl.waitLerpEnd, so the descent
		// only starts once that coroutine completes.
		yield return StartCoroutine( GetComponent<MainControl>().waitLerpEnd());
		
		tmpData = characterData.specialAttacks[3].attackDatas[0];
		// The descent is the last step and is not awaited; OnLerpEnd and OnCollisionEnter handle
		// its end and its floor contact.
		animator.Play("sp-attack2End");
		StartCoroutine(lerpWithDelay( (transform.position), (transform.position + (tmpData.move)), tmpData.moveSpeed, tmpData.moveOffset, tmpData.moveDelay, easeType.linear, tmpData.moveTime ));
	}
	#endregion
	#region Static/Dynamic overrides
	/// <summary>
	/// When the lerp named sp-attack2End finishes, the rigidbody stops being kinematic so Unity
	/// physics moves it again. The base handler runs afterwards for every action.
	/// </summary>
	public override void OnLerpEnd(string actionName, int lerpIdx){
		if (actionName == "sp-attack2End") {
			GetComponent<Rigidbody>().isKinematic = false;
		}
		base.OnLerpEnd ( actionName, lerpIdx);
	}

	public override void OnCollisionEnter(Collision col){
		// Landing is handled only when the contact is tagged floor and sp-attack2End is playing:
		// velocity is zeroed so the body stops where it touched, and sp-attack2Grounded plays.
		// base.OnCollisionEnter is called for every collision either way.
		if (col.gameObject.tag == "floor" && (animator.IsAnimationPlaying("sp-attack2End") == true)) {
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			// Play anim
			animator.Play("sp-attack2Grounded");
		}
		base.OnCollisionEnter ( col );
	}


	#endregion
}
