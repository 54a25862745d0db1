/*
 * Sets up one melee enemy on top of EnemyAI1. Start fills characterData with a three-hit basic
 * combo, three special-attack entries, and movement and timing values. It then calls setAILevel,
 * which overwrites most movement and timing fields for the chosen difficulty, and finally runs the
 * range and refresh calls. At runtime, two hooks tie the first special attack to its landing: the
 * SP1End sprite frame event switches to sp-attack1End, and OnCollisionEnter, while that animation
 * plays and the ground check is on, stops the rigidbody and plays onGround. initBaseData sets
 * level and stats and re-enables the second and third special entries.
 */
using UnityEngine;
using System.Collections.Generic;
using CharController;

	public class greatSwordsManAI : EnemyAI1, SetAI
	{
	
		// Use this for initialization
		override public void Start ()
		{
			// base.Start runs first, so every value assigned below replaces what the base set. The
			// attack list at the next step is a new List, so characterData no longer points at any
			// basic attacks the base had added.
			base.Start ();	

			characterData.name = "Erik";
				
			characterData.attackDatas = new List<AttackData> ();
			
			// Entries are addressed later by position: index 0 is attack1, 1 is attack2 and 2 is
			// attack3. maxCombo 3 equals this count. Reordering or removing an Add shifts every
			// later index used below.
			characterData.attackDatas.Add (new AttackData ("attack1", 0.1f, -1, new Vector3[]{new Vector3 (-0.2f, 0.9f, 0)},true));
			//攻击动画1
			characterData.attackDatas.Add (new AttackData ("attack2", 0.1f, -1, new Vector3[]{new Vector3 (-0.2f, 0.9f, 0)},true));
			//攻击动画2
			characterData.attackDatas.Add (new AttackData ("attack3", 0.25f, -1, new Vector3[]{new Vector3 (-0.1f, -0.1f, 0)},true));
			//攻击动画3

			characterData.speed = 6.5f;
			// These are start-up defaults. setAILevel, called near the end of Start, replaces
			// speed (4.25 up to 4.85 for levels 0 to 4) and most of the timing and movement fields
			// below. Because its switch has no default branch, these values only survive when
			// AILevel is outside 0 to 4.
			characterData.speedZ = 1.6f;

			characterData.targetTags = new string[]{"player", "allies"};

			//受击状态的action名字
			characterData.recoverySpriteName = new string[]{"hit1", "hit2", "hitfly", "down", "getup","onGround"};
			//在这些状态下不能进行攻击
			characterData.unAttackSpriteName = new string[]{"down"};
			//躲避对象的tag
			avoidTag = new string[]{"sceneObject", "boss", "obstacle"};

			//组合攻击次数
			maxCombo = 3;

			//攻击组合的基础时间，当时间超过的时候下次攻击就只会播放当前动作
			baseComboTime = 2.35f;

			doSweepTest = true;

			fastMoveSpeed = 5.2f;
			fastMovePlaySpeed = 1.45f;

			hpDmgCountTime = 5;

			//攻击动作之前等待的时间
			attackDelayTime = 0.8f;
			attackComboTime = 0.25f;


			// In every branch of this file, each min time stays below its max, for example 1.15
			// and 2 here and 0.25 and 0.5 for think time at level 4.
			minMoveTime = 1.15f;
			maxMoveTime = 2;

			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;

			randomMoveTime = 1.5f;

			//向前探测障碍物的长度
			sweepTestRange = 1;

			//随机移动位置，用于随机选择目标点用
			moveTargeRandomRange = 8.5f;
			//接近目标的结束距离
			closestDistant = 9.5f;

			//后退概率
			moveBackPercentage = 0.1f;
			//后退时z轴可浮动范围
			moveBackZRange = 1f;

			//后退的时候是否要用快速移动
			fastMoveToBack = true;
			//快速移动途中是否可以进行决策
			thinkWhenFastMove = true;

			//可以无敌
			canInvincible = true;

			characterData.dodgeEnable = false;
			characterData.dodgeDustIdx=0;
			characterData.dodgeDustPos = new Vector3(0,-1.7f,0);

			//攻击伤害
			characterData.attackDatas [0].damage = 0.7f;
			characterData.attackDatas [1].damage = 0.7f;
			characterData.attackDatas [2].damage = 1f;

			// The second damage figure is the air value. The first two hits rise from 0.7 to 0.8
			// in the air, while the third keeps 1 for both.
			characterData.attackDatas [0].damageAir = 0.8f;
			characterData.attackDatas [1].damageAir = 0.8f;
			characterData.attackDatas [2].damageAir = 1f;

			//攻击声音索引
			characterData.attackDatas [0].castSoundIdx = new int[] { 0,6};
			//挥剑音效
			characterData.attackDatas [0].hitSoundIdx = new int[] { 1 };
			//击中音效
			characterData.attackDatas [0].castSoundDelay= 0.2f;
			characterData.attackDatas [0].castSoundVol = 2.5f;
			characterData.attackDatas [0].hitSoundVol=1;


			characterData.attackDatas [1].castSoundIdx = new int[] { 0,6};
			//挥剑音效
			characterData.attackDatas [1].hitSoundIdx = new int[] { 1 };
			//击中音效
			characterData.attackDatas [1].castSoundDelay= 0.13f;
			characterData.attackDatas [1].castSoundVol = 2.5f;
			characterData.attackDatas [1].hitSoundVol=1;

			characterData.attackDatas [2].castSoundIdx = new int[] { 5,7};
			//喊叫音效
			characterData.attackDatas [2].hitSoundIdx = new int[] { 1 };
			//击中音效
			characterData.attackDatas [2].castSoundVol = 2.7f;
			characterData.attackDatas [2].hitSoundVol=5;

			// The third hit finishes the combo. It is the only basic hit given hitDown and camera
			// shake, and the only one given a force: (8, 6.8) on the ground and (11, 4.8) in the
			// air.
			characterData.attackDatas [2].hitDown=true;
			characterData.attackDatas [2].shakeCamWhenHit=true;
			//抖动镜头

			characterData.attackDatas [2].attackForce=new Vector3[] { new Vector3(8,6.8f,0) };
			characterData.attackDatas [2].attackForceAir=new Vector3[] { new Vector3(11,4.8f,0) };


			//特殊技能
			characterData.specialAttacks.Add (new SpecialAttack ("sp-attack1", 0));
			characterData.specialAttacks.Add (new SpecialAttack ("sp-attack2", 0));

			characterData.specialAttacks.Add (new SpecialAttack ("sp-attack1End", 0));


			// Three AttackData entries are added to sp-attack1 in the order 1-1, 1-2, 1-3. Their
			// move vectors are 3.95 and then 0.75 along x, and finally 2.75 along y. For this
			// first stage, castSoundDelay 0.5 equals moveDelay 0.5.
			characterData.specialAttacks [0].attackDatas.Add(new AttackData ("sp-attack1-1", 0.03f, -1, new Vector3[]{new Vector3 (-0.2f, 0.9f, 0)}));

			characterData.specialAttacks [0].attackDatas[0].attackForce=new Vector3[] { new Vector3(6.5f,0,0) };
			characterData.specialAttacks [0].attackDatas[0].attackForceAir=new Vector3[] { new Vector3(1.5f,6.2f,0) };
			characterData.specialAttacks [0].attackDatas[0].attackForceBlock=new Vector3[] { new Vector3(15f,0,0) };

			characterData.specialAttacks [0].attackDatas[0].hitDown=false;
			characterData.specialAttacks [0].attackDatas[0].move=new Vector3 (3.95f,0,0);
			characterData.specialAttacks [0].attackDatas[0].moveSpeed=5.75f;
			characterData.specialAttacks [0].attackDatas[0].moveDelay=0.5f;
			characterData.specialAttacks [0].attackDatas[0].moveOffset=0.1f;
			//设置遇到目标是停止移动时的命中时间
			characterData.specialAttacks [0].attackDatas[0].hitFreezeTime=0.35f;

			characterData.specialAttacks [0].attackDatas[0].damage=0.75f;
			characterData.specialAttacks [0].attackDatas[0].damageAir=0.75f;

			characterData.specialAttacks [0].attackDatas[0].castSoundIdx=new int[] { 3,4,8 };
			characterData.specialAttacks [0].attackDatas[0].hitSoundIdx=new int[] { 1 };
			characterData.specialAttacks [0].attackDatas[0].castSoundDelay=0.5f;

			characterData.specialAttacks [0].attackDatas[0].castSoundVol=2.7f;

			characterData.specialAttacks [0].attackDatas[0].shakeCamWhenHit=true;
			characterData.specialAttacks [0].attackDatas[0].emitDust=true;
			characterData.specialAttacks [0].attackDatas[0].knockBackPower=25;
			//贴图缓动类型
			characterData.specialAttacks [0].attackDatas[0].moveEase = easeType.linear;


			characterData.specialAttacks [0].attackDatas.Add (new AttackData ("sp-attack1-2", 0.03f, -1, new Vector3[]{new Vector3 (-0.2f, 0.9f, 0)}));
			characterData.specialAttacks [0].attackDatas[1].move=new Vector3 (0.75f,0,0);
			characterData.specialAttacks [0].attackDatas[1].moveSpeed=5.75f;

			// The second stage's force is mostly vertical with a small negative x, and it is the
			// same on the ground and in the air.
			characterData.specialAttacks [0].attackDatas[1].attackForce=new Vector3[] { new Vector3(-1.5f,8.5f,0) };
			characterData.specialAttacks [0].attackDatas[1].attackForceAir=new Vector3[] { new Vector3(-1.5f,8.5f,0) };
			characterData.specialAttacks [0].attackDatas[1].attackForceBlock=new Vector3[] { new Vector3(10f,0,0) };

			characterData.specialAttacks [0].attackDatas[1].hitDown=false;
			characterData.specialAttacks [0].attackDatas[1].hitFreezeTime=0.15f;

			characterData.specialAttacks [0].attackDatas[1].damage=0.75f;
			characterData.specialAttacks [0].attackDatas[1].damageAir=0.75f;

			characterData.specialAttacks [0].attackDatas[1].hitSoundIdx=new int[] { 1 };
			characterData.specialAttacks [0].attackDatas[1].hitSoundVol=1;
			//如果为false，攻击空中对象的时候不设置为axisY=0
			characterData.specialAttacks [0].attackDatas[1].setGrounded=false;


			characterData.specialAttacks [0].attackDatas.Add (new AttackData ("sp-attack1-3", 0.2f, -1, new Vector3[]{new Vector3 (-0.2f, 0.9f, 0)}));
			characterData.specialAttacks [0].attackDatas[2].move=new Vector3 (0,2.75f,0);
			characterData.specialAttacks [0].attackDatas[2].moveSpeed=3.75f;

			characterData.specialAttacks [0].attackDatas[2].attackForce=new Vector3[] { new Vector3(7.75f,9.75f,0) };
			characterData.specialAttacks [0].attackDatas[2].attackForceAir=new Vector3[] { new Vector3(2.35f,9.75f,0) };
			characterData.specialAttacks [0].attackDatas[2].attackForceBlock=new Vector3[] { new Vector3(10f,0,0) };

			// Only the last stage of sp-attack1 sets hitDown to true; stages one and two set it to
			// false.
			characterData.specialAttacks [0].attackDatas[2].hitDown=true;
			characterData.specialAttacks [0].attackDatas[2].hitFreezeTime=0.15f;

			characterData.specialAttacks [0].attackDatas[2].damage=1;
			characterData.specialAttacks [0].attackDatas[2].damageAir=1;

			characterData.specialAttacks [0].attackDatas[2].hitSoundIdx=new int[] { 1 };
			characterData.specialAttacks [0].attackDatas[2].hitSoundVol=1.2f;
			//如果为false，攻击空中对象的时候不设置为axisY=0
			characterData.specialAttacks [0].attackDatas[2].setGrounded=false;
			
			
			characterData.specialAttacks [0].enable = true;
			characterData.specialAttacks [0].useFrequency = 1;
			//启动随机时间
			characterData.specialAttacks [0].enableFrequency = 1;

			// The area for this attack is placed from stage one's move rather than a copied
			// number: x is move.x plus 1, so 3.95 + 1 = 4.95, at height 0.38, with size (5, 6, 3).
			// Editing that move value shifts this position with it.
			characterData.specialAttacks [0].position=new Vector3 (characterData.specialAttacks[0].attackDatas[0].move.x+1,0.38f,0);
			characterData.specialAttacks [0].size=new Vector3 (5,6,3);



			// sp-attack2 holds a single AttackData, so the dash is one hit.
			characterData.specialAttacks [1].attackDatas.Add (new AttackData ("sp-attack2", 0.3f, -1, new Vector3[]{new Vector3 (-0.2f, 0.9f, 0)}));
			//特殊技能-冲刺，Z轴移动修正
			characterData.specialAttacks [1].type=SpecialAttackType.moveUseMyFaceDir;
			//特殊技能-冲刺，触发距离范围
			characterData.specialAttacks [1].minTriggerDistance = 7.25f;
			// With this window, a target 10 away lies inside it, while one 5 or 20 away does not.
			characterData.specialAttacks [1].maxTriggerDistance = 18.5f;

			characterData.specialAttacks[1].randomOffsetX=0;
			characterData.specialAttacks[1].randomOffsetZ=0.5f;
			
			characterData.specialAttacks [1].attackDatas[0].attackForce=new Vector3[] { new Vector3(8.9f,5,0) };
			characterData.specialAttacks [1].attackDatas[0].attackForceAir=new Vector3[] { new Vector3(9.9f,5.2f,0) };
			characterData.specialAttacks [1].attackDatas[0].attackForceBlock=new Vector3[] { new Vector3(15,0,0) };
			
			characterData.specialAttacks [1].attackDatas[0].hitDown=true;
			// At 1.35 on the ground, this is the strongest hit defined in this file; the air value
			// is 1.
			characterData.specialAttacks [1].attackDatas[0].damage=1.35f;
			characterData.specialAttacks [1].attackDatas[0].damageAir=1;
			characterData.specialAttacks [1].attackDatas[0].move=new Vector3 (5.9f,0,0);
			characterData.specialAttacks [1].attackDatas[0].moveSpeed=3.25f;
			characterData.specialAttacks [1].attackDatas[0].moveDelay=0.42f;
			//指定移动时间
			characterData.specialAttacks [1].attackDatas[0].moveTime=0.75f;
			characterData.specialAttacks [1].attackDatas[0].moveEase = easeType.linear;
			characterData.specialAttacks [1].attackDatas[0].castSoundIdx=new int[] { 0,9 };
			characterData.specialAttacks [1].attackDatas[0].hitSoundIdx=new int[] { 2 };
			characterData.specialAttacks [1].attackDatas[0].castSoundVol=2.7f;
			characterData.specialAttacks [1].attackDatas[0].emitDust=true;
			
			characterData.specialAttacks [1].enable = true;
			characterData.specialAttacks [1].useFrequency = 1;


			//根据AILevel特设置行动
			setAILevel (AILevel);

			
			// This runs after setAILevel and after every attack entry exists, so the range and
			// refresh calls operate on the final values. initSPAttackData follows, and refreshData
			// runs last.
			getBaseAttackRange ();
			
			//刷新所有特殊技能的距离范围为他的子类sp-1的距离
			initSPAttackData();
			
			refreshData ();

			Debug.Log(this.gameObject.name + " init complete.");
		}


		public void OnDestroy ()
		{
			Debug.Log("Destory Great Sword Man event.");	
			base.OnDestroy();
		}

		//重写碰撞当前人物和对方人物发生碰撞，可用于调整Rigidbody的参数。
		override public void OnCollisionEnter (Collision col)
		{
			// There are three outcomes. During sp-attack1End with the ground check on, velocity is
			// zeroed, onGround plays and base handling is skipped. During sp-attack2 the collision
			// is ignored entirely. In every other case, including sp-attack1End with the ground
			// check off, base.OnCollisionEnter runs.
			if (animator.IsAnimationPlaying ("sp-attack1End")&&isGroundCheckEnable())
			{
				// Velocity is zeroed before the animation switch, so the rigidbody stops at the
				// moment of contact.
				GetComponent<Rigidbody> ().velocity = Vector3.zero;
				animator.Play ("onGround");
			}else if(!animator.IsAnimationPlaying ("sp-attack2"))
			{
				base.OnCollisionEnter (col);
			}
		}
		
		
		//每一帧开始的时候触发
		override public void OnSpriteFrameStart (SpriteFactory.Sprite.FrameEvent frameEvent)
		{
			// Only two event strings are handled here. Every event, matched or not, is then passed
			// to base.OnSpriteFrameStart after the switch.
			switch (frameEvent.eventString) {

			case "sp3Sound":
				playSound(0,2);
				break;

			// Playing sp-attack1End here is what makes the landing branch in OnCollisionEnter
			// reachable.
			case "SP1End":
				//将行动切换到落地动画
				animator.Play ("sp-attack1End");
				break;
			}
			base.OnSpriteFrameStart (frameEvent);
		}

		/// <summary>
		/// Base values are set first and then overwritten. The Count check only rules out an empty
		/// list while indexes 1 and 2 are used, so a non-empty list must already hold all three
		/// entries Start adds.
		/// </summary>
		public override void initBaseData ()
		{
			base.initBaseData ();
			
			characterData.level = 1;
			
			characterData.exp = 5;
			characterData.STR=8;
			characterData.DEF=0;
			
			//在刷新角色数据的时候重新刷一下行动时间
			if(characterData.specialAttacks.Count>0){
				characterData.specialAttacks [1].enable = true;
				characterData.specialAttacks [1].useFrequency = 1;
				characterData.specialAttacks [2].enable = true;
				characterData.specialAttacks [2].useFrequency = 1;
			}
			
		}
		
		
		/// <summary>
		/// Levels 0 to 4 scale this enemy up: speed goes from 4.25 to 4.85, attackDelayTime from
		/// 0.6 to 0.1 and moveBackPercentage from 0.1 to 0.5, while think times shrink. Levels 0
		/// and 1 turn fastMoveToBack off. Fields absent from every case, such as baseComboTime and
		/// maxCombo, keep their Start values. Any other lv only stores AILevel.
		/// </summary>
		public void setAILevel(int lv){
			
			Debug.Log(this.ToString()+" called setAILevel("+lv+"), List status: "+characterData.specialAttacks.Count);
			
			AILevel = lv;
			switch (lv) {
			  case 0:
				
				characterData.speed = 4.25f;

			    fastMoveSpeed = 5;
			    fastMovePlaySpeed = 1.45f;
			
			    attackDelayTime = 0.6f;
			    attackComboTime = 0.1f;
			
			    minMoveTime = 1.5f;
			    maxMoveTime = 2.2f;
			
			    minThinkTime = 1.2f;
			    maxThinkTime = 1.8f;
			
			    randomMoveTime = 2;
			
			    sweepTestRange = 1.5f;
			    moveTargeRandomRange = 8.5f;
			    closestDistant = 9.5f;
			    moveBackPercentage = 0.1f;
			    moveBackZRange = 1;
			    fastMoveToBack=false;
			    thinkWhenFastMove=true;
			
			    if (characterData.attackDatas.Count > 0) {
			
			    }
			    // Level 0 is the only case that sets specialAttacks[0].useFrequency. Across levels
			    // 0 to 4, enableFrequency runs 0.5, 0.6, 0.7, 0.7, 0.8.
			    if (characterData.specialAttacks.Count > 0) {
				    characterData.specialAttacks [0].enable = true;
				    characterData.specialAttacks [0].enableFrequency = 0.5f;
				    characterData.specialAttacks [0].useFrequency = 1;
				    characterData.specialAttacks [1].useFrequency = 1;
			    }
				break;
			
			  case 1:
			
				characterData.speed = 4.35f;
			
			    fastMoveSpeed = 5.2f;
			    fastMovePlaySpeed = 1.45f;
			
			    attackDelayTime = 0.45f;
			    attackComboTime = 0.1f;
			
			    minMoveTime = 1;
			    maxMoveTime = 2.2f;
			
			    minThinkTime = 0.75f;
			    maxThinkTime = 1.15f;
			
			    randomMoveTime = 2;
			
			    sweepTestRange = 1.5f;
			    moveTargeRandomRange = 8.5f;
			    closestDistant = 9.5f;
			
			    moveBackPercentage = 0.2f;
			
			    moveBackZRange = 1;

			    fastMoveToBack=false;
			    thinkWhenFastMove=true;
			
			    if (characterData.attackDatas.Count > 0) {
			
			    }
				
			    if (characterData.specialAttacks.Count > 0) {
				    characterData.specialAttacks [0].enable = true;
				    characterData.specialAttacks [0].enableFrequency = 0.6f;
				
				    characterData.specialAttacks [1].useFrequency = 0.6f;
			    }	
				  
				break;
			
			case 2:
				
				
				characterData.speed = 4.5f;
				
				fastMoveSpeed = 5.4f;
				fastMovePlaySpeed = 1.45f;
				
				attackDelayTime = 0.35f;
				attackComboTime = 0.05f;
				
				minMoveTime = 0.9f;
				maxMoveTime = 1.75f;
				
				minThinkTime = 0.65f;
				maxThinkTime = 0.9f;
				
				randomMoveTime = 2;
				
				sweepTestRange = 1.5f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 9.5f;
				moveBackPercentage = 0.2f;
				moveBackZRange = 1;
				fastMoveToBack=true;
				thinkWhenFastMove=true;
				if (characterData.attackDatas.Count > 0) {

			}
			if (characterData.specialAttacks.Count > 0) {
				characterData.specialAttacks [0].enable = true;
				characterData.specialAttacks [0].enableFrequency = 0.7f;
				
				characterData.specialAttacks [1].useFrequency = 0.7f;
			}		
				break;
			
			case 3:
				
				characterData.speed = 4.65f;
				
				fastMoveSpeed = 5.8f;
				fastMovePlaySpeed = 1.45f;
				
				attackDelayTime = 0.25f;
				attackComboTime = 0.05f;
				
				minMoveTime = 0.8f;
				maxMoveTime = 1.5f;
				
				minThinkTime = 0.5f;
				maxThinkTime = 0.8f;
				
				randomMoveTime = 2;
				
				sweepTestRange = 1.5f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 9.5f;
				
				moveBackPercentage = 0.3f;
				
				moveBackZRange = 1;
				
				fastMoveToBack = true;
				thinkWhenFastMove=true;
				
				if (characterData.attackDatas.Count > 0) {
									
				}
				if (characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks [0].enable = true;
					characterData.specialAttacks [0].enableFrequency = 0.7f;

					characterData.specialAttacks [1].useFrequency = 0.7f;
				}	
				break;
			case 4:
				
				characterData.speed = 4.85f;
				
				fastMoveSpeed = 6;
				fastMovePlaySpeed = 1.45f;
				
				attackDelayTime = 0.1f;
				attackComboTime = 0.05f;
				
				minMoveTime = 0.65f;
				maxMoveTime = 1.15f;
				
				minThinkTime = 0.25f;
				maxThinkTime = 0.5f;
				
				randomMoveTime = 2;
				
				sweepTestRange = 1.5f;
				moveTargeRandomRange = 8.5f;
				// Level 4 is the only level that lowers closestDistant, to 8.5 from 9.5.
				closestDistant = 8.5f;
				
				moveBackPercentage = 0.5f;
				
				moveBackZRange = 1;
				
				fastMoveToBack=true;
				thinkWhenFastMove=true;
				
				
				if (characterData.attackDatas.Count > 0) {
					
				}
				if (characterData.specialAttacks.Count > 0) {
					characterData.specialAttacks [0].enable = true;
					characterData.specialAttacks [0].enableFrequency = 0.8f;
					
					characterData.specialAttacks [1].useFrequency =0.75f;
				}	
				break;
			}
			
			
		}
	}
