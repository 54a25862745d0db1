/*
 * Sets up an enemy as an EnemyAI1 subclass. Start fills characterData with movement tuning, one
 * normal attack and four special-attack entries, hooks SPAttack2 to the base class's CustomSP
 * event, then applies the AI level and refreshes the data. setAILevel overwrites speeds, think
 * times and special-attack frequencies for levels 0 to 4. The "sp-attack2" special runs as a
 * three-phase coroutine: rise, glide toward the target, then drop, with OnLerpEnd and
 * OnCollisionEnter handling the landing. Those phases read entries by fixed index 1 to 3, so the
 * order of the specialAttacks.Add calls in Start must be kept.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharController;

public class DemonAI : EnemyAI1, SetAI {
	/// <summary>
	/// Cleared when spAttack2 aborts because the demon went into recovery during the rise.
	/// </summary>
	bool _sp2Attacking = false;

	override public void Start ()
	{
		// Runs before the assignments below, so anything the base puts into these fields is
		// overwritten here.
		base.Start ();
		characterData.name="Demon";
		characterData.speed=3.85f;
		characterData.speedZ=2f;
		characterData.targetTags=new string[]{"player","allies"};	
		characterData.unAttackSpriteName=new string[]{"down"};
		// The landing pose "sp-attack2Grounded" is listed here together with the hit and getup
		// poses.
		characterData.recoverySpriteName=new string[]{"hit1","hit2","hitfly","down","getup","sp-attack2Grounded"};
		avoidTag = new string[]{"sceneObject","boss","obstacle"};
		maxCombo=1;
		baseComboTime=2.35f;
		doSweepTest=true;
		fastMoveSpeed=5.2f;
		fastMovePlaySpeed=1.45f;
		hpDmgCountTime=5;
		attackDelayTime=0.53f;
		attackComboTime=0.15f;
		minMoveTime=1.2f;
		maxMoveTime=3.6f;
		minThinkTime=1.6f;
		maxThinkTime=2f;
		randomMoveTime=2;
		sweepTestRange=1;
		moveTargeRandomRange=8.5f;
		closestDistant=7.5f;
		moveBackPercentage=0.1f;
		moveBackZRange=1;
		fastMoveToBack=true;
		thinkWhenFastMove=true;
		
		//normal attacks
		characterData.attackDatas = new List<AttackData>();
		characterData.attackDatas.Add(new AttackData("attack1",0.05f, -1, new Vector3[]{new Vector3(-0.2f,0.9f,0)}, true));		
		characterData.antiKnockdown=180;
		characterData.maxAntiKnockdown=180;
		characterData.antiKnockdownDEF=1.2f;
		characterData.knockDownRecovery=37;
		characterData.antiKnockdownSound=5;
		characterData.antiKnockdownSoundVol=1.2f;
		characterData.canFrost=false;
		characterData.dodgeEnable=false;
		characterData.dodgeDustIdx=0;
		characterData.dodgeDustPos=new Vector3(0,-1.1f,0);

		// Index 0 is the single normal attack added just above, since attackDatas was replaced
		// with a fresh list.
		characterData.attackDatas[0].damage=1;
		characterData.attackDatas[0].damageAir=0.8f;
		characterData.attackDatas[0].castSoundIdx=new int[]{0};
		characterData.attackDatas[0].hitSoundIdx=new int[]{1};
		characterData.attackDatas[0].castSoundVol=1;
		characterData.attackDatas[0].hitSoundVol=1;
		characterData.attackDatas[0].castSoundDelay=0.4f;	
		characterData.attackDatas[0].hitDown=true;
		characterData.attackDatas[0].shakeCamWhenHit=true;
		characterData.attackDatas[0].attackForce=new Vector3[]{new Vector3(3.5f,3.8f,0)};
		characterData.attackDatas[0].attackForceAir=new Vector3[]{new Vector3(7,3.8f,0)};

		/*-------assassinAttack-------*/
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
		characterData.specialAttacks[0].attackDatas.Add ( new AttackData("sp-attack1",0, -1, new Vector3[]{new Vector3(-0.2f,0.9f,0)}));
		characterData.specialAttacks[0].attackDatas[0].attackForce=new Vector3[]{new Vector3(12.9f,8.35f,0)};
		characterData.specialAttacks[0].attackDatas[0].attackForceAir=new Vector3[]{new Vector3(12.9f,7.7f,0)};
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock=new Vector3[]{new Vector3(15,0,0)};
		characterData.specialAttacks[0].attackDatas[0].hitDown=true;
		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime=0.25f;
		characterData.specialAttacks[0].attackDatas[0].damage=0.65f;
		characterData.specialAttacks[0].attackDatas[0].damageAir=0.5f;
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx=new int[]{0};
		characterData.specialAttacks[0].attackDatas[0].hitSoundIdx=new int[]{1};
		characterData.specialAttacks[0].attackDatas[0].castSoundDelay=0.76f;
		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit=true;
		characterData.specialAttacks[0].attackDatas[0].knockBackPower=25;
		characterData.specialAttacks[0].enable=true;
		characterData.specialAttacks[0].useFrequency=1;//When it can be triggered,how often prefare to trigger;
		characterData.specialAttacks[0].enableFrequency=1;//Each time the enemy attack,when start can be sp-attack,how often attack set true to enable trigger;
		// Reads move.x of this entry, which has not been assigned anywhere above, so the x offset
		// is -0.265 plus whatever move.x the AttackData holds at this point.
		characterData.specialAttacks[0].position=new Vector3 (-0.265f+characterData.specialAttacks[0].attackDatas[0].move.x,0f,0f);
		characterData.specialAttacks[0].size=new Vector3(3.45f,3f,4f);

		/*-------assassinSP2Attack-------*/
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack2Start", 0));
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 0));
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack2End", 0));
		characterData.specialAttacks[1].attackDatas.Add ( new AttackData("sp-attack2Start",0, -1, new Vector3[]{new Vector3(-0.2f,0.9f,0)}));
		// Entries 1 and 2 are marked thinkCustom; entry 3 keeps its default type and serves only
		// as motion data for the final drop.
		characterData.specialAttacks[1].type = SpecialAttackType.thinkCustom;
		characterData.specialAttacks[1].enable=true;
		characterData.specialAttacks[1].randomOffsetX=0.5f;
		characterData.specialAttacks[1].randomOffsetZ=0.5f;
		characterData.specialAttacks[1].minTriggerDistance=1.75f;
		characterData.specialAttacks[1].maxTriggerDistance=100;
		// Added to the current position in spAttack2, so a demon standing at y=0 rises to y=10.5.
		characterData.specialAttacks[1].attackDatas[0].move=new Vector3(0,10.5f,0);
		characterData.specialAttacks[1].attackDatas[0].moveSpeed=5.1f;
		characterData.specialAttacks[1].attackDatas[0].moveDelay=0.9f;
		characterData.specialAttacks[1].attackDatas[0].moveOffset=0.1f;
		characterData.specialAttacks[1].attackDatas[0].castSoundIdx=new int[]{3};
		characterData.specialAttacks[1].attackDatas[0].castSoundVol=1.8f;
		characterData.specialAttacks[1].attackDatas[0].castSoundDelay=1;
		characterData.specialAttacks[1].attackDatas[0].damage=1.2f;
		characterData.specialAttacks[1].attackDatas[0].damageAir=1;

		//attack fall down to then just like a bomb
		characterData.specialAttacks[2].attackDatas.Add ( new AttackData("sp-attack2",0, -1, new Vector3[]{new Vector3(-0.2f,0.9f,0)}));
		characterData.specialAttacks[2].type = SpecialAttackType.thinkCustom;
		characterData.specialAttacks[2].useFrequency=1;
		characterData.specialAttacks[2].minTriggerDistance=3.75f;
		characterData.specialAttacks[2].maxTriggerDistance=18;
		// Added to the captured target position with x scaled by faceDirection; with target
		// (5,0,0) and faceDirection 1 the glide ends at (3.25,4.75,0), with faceDirection -1 at
		// (6.75,4.75,0).
		characterData.specialAttacks[2].attackDatas[0].move=new Vector3(-1.75f,4.75f,0);
		characterData.specialAttacks[2].attackDatas[0].moveSpeed=4.5f;
		characterData.specialAttacks[2].attackDatas[0].moveDelay=1f;
		characterData.specialAttacks[2].attackDatas[0].moveOffset=0.1f;
		characterData.specialAttacks[2].attackDatas[0].attackForce=new Vector3[]{new Vector3(8.9f,6f,0)};
		characterData.specialAttacks[2].attackDatas[0].attackForceAir=new Vector3[]{new Vector3(8.9f,6.2f,0)};
		characterData.specialAttacks[2].attackDatas[0].attackForceBlock=new Vector3[]{new Vector3(15,0,0)};
		characterData.specialAttacks[2].attackDatas[0].hitDown=true;
		characterData.specialAttacks[2].attackDatas[0].hitFreezeTime=0.15f;
		characterData.specialAttacks[2].attackDatas[0].damage=0.7f;
		characterData.specialAttacks[2].attackDatas[0].damageAir=0.6f;
		characterData.specialAttacks[2].attackDatas[0].castSoundIdx=new int[]{4};
		characterData.specialAttacks[2].attackDatas[0].hitSoundIdx=new int[]{1};
		characterData.specialAttacks[2].attackDatas[0].castSoundDelay=0.7f;
		characterData.specialAttacks[2].attackDatas[0].shakeCamWhenHit=true;
		characterData.specialAttacks[2].attackDatas[0].knockBackPower=25;

		//attack down smash
		characterData.specialAttacks[3].attackDatas.Add ( new AttackData("sp-attack2End",0, -1, new Vector3[]{new Vector3(-0.2f,0.9f,0)}));
		// Relative drop of 11.5 below wherever the glide ended.
		characterData.specialAttacks[3].attackDatas[0].move=new Vector3(0,-11.5f,0);
		characterData.specialAttacks[3].attackDatas[0].moveSpeed=7.75f;
		characterData.specialAttacks[3].attackDatas[0].moveDelay=1.2f;
		characterData.specialAttacks[3].attackDatas[0].moveOffset=0.1f;
		// Each Start call adds one more subscription to CustomSP.
		GetComponent<EnemyAI1>().CustomSP+=SPAttack2;
		
		// Must follow the list setup, because setAILevel writes into entries 0 and 2. For levels
		// outside 0 to 4 the switch does nothing and the values set above remain.
		setAILevel(AILevel);
		initSPAttackData();
		// Transform.Find returns null when no child has this name, and reading .gameObject then
		// throws a NullReferenceException.
		atkRangeBox=transform.Find("BaseAttackRange").gameObject;
		refreshData();
		Debug.Log(gameObject.name+" init complete.");
	}
	IEnumerator getRange(){
		yield return new WaitForSeconds(0.1f);//wait for data init;
		getBaseAttackRange();
		refreshData();
	}
	/// <summary>
	/// Runs the base defaults first, then fixes this enemy's level, exp and stats.
	/// </summary>
	override public void initBaseData()
	{
		base.initBaseData();
		characterData.level=1;
		characterData.exp=5;
		characterData.STR=8;
		characterData.DEF=0;		
	}
	
	/// <summary>
	/// Stores the level and runs the base version first, so the values set in the switch win over
	/// it. Higher levels raise speed (2.75 to 3.2) and shorten attackDelayTime (0.88 down to 0.35)
	/// and think times.
	/// </summary>
	override public void setAILevel(int lv)
	{
		Debug.Log(this.ToString()+" called setAILevel("+lv+"), List status: "+characterData.specialAttacks.Count);
		AILevel = lv;
		base.setAILevel(lv);
		switch (lv)
		{
		case 0: 
			characterData.speed=2.75f;		
			fastMoveSpeed=2.9f;
			fastMovePlaySpeed=1.45f;
			attackDelayTime=0.88f;
			attackComboTime=0.15f;
			minMoveTime=0.8f;
			maxMoveTime=2.2f;
			minThinkTime=1;
			maxThinkTime=2;
			randomMoveTime=2;
			sweepTestRange=1;
			moveTargeRandomRange=8.5f;			
			closestDistant=7.5f;
			moveBackPercentage=0;
			moveBackZRange=1;
			fastMoveToBack=false;
			thinkWhenFastMove=true;
			if (characterData.attackDatas.Count>0){
			}
			// The check only tests for a non-empty list, yet index 2 is also written, so at least
			// three entries must exist by now. At level 0, entry 0 is switched off entirely.
			if (characterData.specialAttacks.Count>0) {	
					characterData.specialAttacks[0].enable=false;
					characterData.specialAttacks[0].useFrequency=0;
					characterData.specialAttacks[0].enableFrequency=0.45f;

				// Entry 2's useFrequency climbs by 0.1 per level, from 0.25 here to 0.65 at level
				// 4; entry 1 keeps the values from Start.
				characterData.specialAttacks[2].useFrequency=0.25f;
			}
			break;
		case 1:			
			characterData.speed=2.8f;			
			fastMoveSpeed=3.05f;
			fastMovePlaySpeed=1.45f;
			attackDelayTime=0.75f;
			attackComboTime=0.15f;
			minMoveTime=0.8f;
			maxMoveTime=2.2f;
			minThinkTime=0.8f;
			maxThinkTime=1.75f;
			randomMoveTime=2;
			sweepTestRange=1;
			moveTargeRandomRange=8.5f;			
			closestDistant=7.5f;
			moveBackPercentage=0;
			moveBackZRange=1;
			fastMoveToBack=true;
			thinkWhenFastMove=true;
			if (characterData.attackDatas.Count>0){
			}
			if (characterData.specialAttacks.Count>0) {	
					characterData.specialAttacks[0].enable=true;
					characterData.specialAttacks[0].useFrequency=0.05f;
					characterData.specialAttacks[0].enableFrequency=0.85f;
					
				characterData.specialAttacks[2].useFrequency=0.35f;
			}
			break;
		case 2:
			characterData.speed=3f;
			fastMoveSpeed=3.2f;
			fastMovePlaySpeed=1.45f;
			attackDelayTime=0.6f;
			attackComboTime=0.1f;
			minMoveTime=0.8f;
			maxMoveTime=2.2f;
			minThinkTime=0.7f;
			maxThinkTime=1.35f;
			randomMoveTime=2;
			sweepTestRange=1;
			moveTargeRandomRange=8.5f;			
			closestDistant=7.5f;
			moveBackPercentage=0;
			moveBackZRange=1;
			fastMoveToBack=true;
			thinkWhenFastMove=true;
			if (characterData.attackDatas.Count>0){
			}			
			if (characterData.specialAttacks.Count>0) {	
					characterData.specialAttacks[0].enable=true;
					characterData.specialAttacks[0].useFrequency=0.1f;
					characterData.specialAttacks[0].enableFrequency=0.85f;
										
				characterData.specialAttacks[2].useFrequency=0.45f;
			}
			break;
		case 3:
			characterData.speed=3.15f;			
			fastMoveSpeed=3.3f;
			fastMovePlaySpeed=1.45f;
			attackDelayTime=0.45f;
			attackComboTime=0.1f;
			minMoveTime=0.8f;
			maxMoveTime=2.2f;
			minThinkTime=0.5f;
			maxThinkTime=1.1f;
			randomMoveTime=2;
			sweepTestRange=1;
			moveTargeRandomRange=8.5f;			
			closestDistant=7.5f;
			moveBackPercentage=0;
			moveBackZRange=1;
			fastMoveToBack=true;
			thinkWhenFastMove=true;
			if (characterData.attackDatas.Count>0){
			}			
			if (characterData.specialAttacks.Count>0) {	
					characterData.specialAttacks[0].enable=true;
					characterData.specialAttacks[0].useFrequency=0.15f;
					characterData.specialAttacks[0].enableFrequency=0.85f;
					
				characterData.specialAttacks[2].useFrequency=0.55f;
			}			
			break;
		case 4:
			characterData.speed=3.2f;	
			fastMoveSpeed=3.5f;
			fastMovePlaySpeed=1.45f;
			attackDelayTime=0.35f;
			attackComboTime=0.1f;
			minMoveTime=0.8f;
			maxMoveTime=2.2f;
			minThinkTime=0;
			maxThinkTime=0.75f;
			randomMoveTime=2;
			sweepTestRange=1;
			moveTargeRandomRange=8.5f;			
			closestDistant=7.5f;
			moveBackPercentage=0;
			moveBackZRange=1;
			fastMoveToBack=true;
			thinkWhenFastMove=true;
			if (characterData.attackDatas.Count>0){
			}	
			if (characterData.specialAttacks.Count>0) {	
					characterData.specialAttacks[0].enable=true;
					characterData.specialAttacks[0].useFrequency=0.05f;
					characterData.specialAttacks[0].enableFrequency=0.85f;
										
				characterData.specialAttacks[2].useFrequency=0.65f;
			}		
			break;
		default:break;
		}
	}

	/// <summary>
	/// Receives every CustomSP call but only acts on the "sp-attack2" entry (index 2), even though
	/// the sequence it starts opens with entry 1's animation and motion.
	/// </summary>
	public void SPAttack2(Vector3 targetPos,SpecialAttack sp){
		if (sp.name=="sp-attack2") {
			Debug.Log("Assassin Elite SP Attack2 start.");
			StartCoroutine(spAttack2(targetPos));
		}
	}
	/// <summary>
	/// Phase 1 rises using entry 1, phase 2 glides to the target using entry 2, and phase 3 drops
	/// using entry 3. targetPos is taken once at trigger time, so the glide does not follow a
	/// target that moves afterwards.
	/// </summary>
	IEnumerator spAttack2(Vector3 targetPos){
		AttackData tmpData = characterData.specialAttacks[1].attackDatas[0];
		Debug.Log("Assassin Elite perform SP-Attack2");
		animator.Play("sp-attack2Start");
		// The lerp is started without waiting on it, so it runs alongside the animation loop
		// below, beginning after its 0.9 s moveDelay.
		StartCoroutine(lerpWithDelay(transform.position,transform.position+tmpData.move, tmpData.moveSpeed, tmpData.moveOffset,tmpData.moveDelay,easeType.linear,tmpData.moveTime));
		playSoundDelay(characterData.specialAttacks[1].attackDatas[0].castSoundIdx,characterData.specialAttacks[1].attackDatas[0].castSoundVol,characterData.specialAttacks[1].attackDatas[0].castSoundDelay);
		// Polls once per frame while the rise animation plays. If the demon is hit into recovery,
		// the coroutine ends here and the glide and drop never happen.
		while (animator.IsAnimationPlaying ("sp-attack2Start")) {			
			if (isRecoverying()){
				_sp2Attacking=false;
				yield break;
			}
			yield return null;
		}
		
		tmpData = characterData.specialAttacks[2].attackDatas[0];
		Vector3 lerpToPos = new Vector3(targetPos.x+tmpData.move.x*faceDirection,targetPos.y+tmpData.move.y,targetPos.z+tmpData.move.z);
		animator.Play("sp-attack2");

		// No recovery check runs from here on, so once the glide starts the drop always follows.
		StartCoroutine(lerpWithDelay(transform.position,lerpToPos, tmpData.moveSpeed, tmpData.moveOffset,tmpData.moveDelay,easeType.linear,tmpData.moveTime));
		// Only the glide phase waits for its movement to finish; the rise waits on its animation
		// instead, and the drop is left to OnLerpEnd and OnCollisionEnter.
		yield return StartCoroutine(GetComponent<MainControl>().waitLerpEnd());
		tmpData = characterData.specialAttacks[3].attackDatas[0];
		animator.Play("sp-attack2End");
		StartCoroutine(lerpWithDelay(transform.position,transform.position+tmpData.move, tmpData.moveSpeed, tmpData.moveOffset,tmpData.moveDelay,easeType.linear,tmpData.moveTime));
		// Entry 3 has no sound data of its own, so the drop plays entry 2's cast sound (index 4,
		// 0.7 s delay).
		playSoundDelay(characterData.specialAttacks[2].attackDatas[0].castSoundIdx,characterData.specialAttacks[2].attackDatas[0].castSoundVol,characterData.specialAttacks[2].attackDatas[0].castSoundDelay);
	}
	/// <summary>
	/// When the drop lerp ends, clearing isKinematic hands the body back to physics so it can fall
	/// and collide with the floor.
	/// </summary>
	override public void OnLerpEnd(string actionName, int lerpIdx){
		if (actionName=="sp-attack2End") {
			GetComponent<Rigidbody>().isKinematic=false;
		}
		base.OnLerpEnd(actionName,lerpIdx);
	}
	override public void OnCollisionEnter(Collision col){
		// Counts as a landing only on floor contact while the drop animation is still playing. It
		// stops all motion, switches to the grounded pose, and plays sound 2 with a camera shake.
		// The base handler still runs afterwards.
		if (col.gameObject.tag=="floor"&&animator.IsAnimationPlaying ("sp-attack2End")) {
			GetComponent<Rigidbody>().velocity=Vector3.zero;
			animator.Play("sp-attack2Grounded");//footSmoke
			playSound(2,1f);
			MainControl.shakeCam();
		}
		base.OnCollisionEnter(col);
	}
}
