/*
 * Sets up a second EnemyAI1 enemy. Start sets movement, combo and knockdown values, builds a
 * three-hit basic combo and a single special attack that moves towards the target. It then calls
 * setAILevel, getBaseAttackRange, initSPAttackData and refreshData in that order. setAILevel
 * rewrites speed, timing and retreat values for levels 0 to 4 but leaves the special attack
 * untouched. OnLerpEnd returns the character to stand when the sp-attack1 movement finishes, and a
 * runEffect frame event plays a sound and emits dust at the runDust locator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharController;

	public class hereticAI : EnemyAI1, SetAI
	{
		/// <summary>
		/// This flag is cleared in OnLerpEnd when the sp-attack1 movement ends.
		/// </summary>
		bool _sp1Attacking=false;
		// Use this for initialization
		override public void Start ()
		{
			// base.Start runs first, so the values below replace the base ones, and the attack
			// list is rebuilt further down.
			base.Start ();
			characterData.name = "Heretic";


			// setAILevel replaces this with 3.45 up to 4.1 for levels 0 to 4, so 3 only remains
			// for a level outside that range.
			characterData.speed = 3;

			characterData.targetTags = new string[]{"player", "allies"};

			//在这些状态下不能进行攻击
			characterData.unAttackSpriteName = new string[]{"down"};
			//躲避对象的tag
		    avoidTag = new string[]{"sceneObject", "boss", "obstacle"};

			//组合攻击次数
			maxCombo = 3;

			//攻击组合的基础时间，当时间超过的时候下次攻击就只会播放当前动作
			baseComboTime = 1.5f;

			doSweepTest = true;

			fastMoveSpeed = 4.25f;
			fastMovePlaySpeed = 1.35f;

			hpDmgCountTime = 5;

			//攻击动作之前等待的时间
			attackDelayTime = 0.8f;

			attackComboTime = 0.25f;
			
			minMoveTime = 1.5f;
			maxMoveTime = 2.5f;
			
			minThinkTime = 1.5f;
			maxThinkTime = 2.2f;
			
			randomMoveTime = 2;

			//向前探测障碍物的长度
			sweepTestRange=1;

			//随机移动位置，用于随机选择目标点用
			moveTargeRandomRange = 8.5f;
			//接近目标的结束距离
			closestDistant = 7.5f;

			//后退概率
			moveBackPercentage = 0;
			//后退时z轴可浮动范围
			moveBackZRange = 1f;

			//后退的时候是否要用快速移动
			fastMoveToBack=true;
			//快速移动途中是否可以进行决策
			thinkWhenFastMove=true;

			characterData.antiKnockdown = 0;
			characterData.maxAntiKnockdown = 0;
			characterData.knockDownRecovery = 0;
			characterData.antiKnockdownDEF = 2.5f;

			characterData.dodgeEnable = false;
			characterData.dodgeDustIdx=0;
			characterData.dodgeDustPos = new Vector3(0,-1.1f,0);

			characterData.hitParticleIdx = 1;
		

			// The list is rebuilt after the settings above, and every index used below follows
			// this Add order.
			characterData.attackDatas = new List<AttackData> ();
			
			characterData.attackDatas.Add (new AttackData ("attack1", 0.1f, -1, new Vector3[]{new Vector3 (-0.2f, 0.9f, 0)},true));
			//攻击动画1
			characterData.attackDatas.Add (new AttackData ("attack2", 0.1f, -1, new Vector3[]{new Vector3 (-0.2f, 0.9f, 0)},true));
			//攻击动画2
			characterData.attackDatas.Add (new AttackData ("attack3", 0.1f, -1, new Vector3[]{new Vector3 (-0.2f, 0.9f, 0)},true));
			//攻击动画3
			

			
			//攻击伤害
			characterData.attackDatas [0].damage = 0.7f;
			characterData.attackDatas [1].damage = 0.7f;
			characterData.attackDatas [2].damage = 1;
			
			//攻击声音索引
			characterData.attackDatas [0].shakeCamWhenHit=true;
			characterData.attackDatas [0].hitDown=false;			

			characterData.attackDatas [0].castSoundIdx = new int[] { 0 };
			//挥剑音效
			characterData.attackDatas [0].hitSoundIdx = new int[] { 1 };
			//击中音效
			characterData.attackDatas [0].castSoundVol = 2;
			characterData.attackDatas [0].hitSoundVol=3;
			characterData.attackDatas [0].castSoundDelay=0.46f;
			// The first two hits push with a zero force vector. attack3 is the only basic hit with
			// a non-zero force and hitDown set to true.
			characterData.attackDatas [0].attackForce=new Vector3[] { new Vector3(0,0,0) };

			
			characterData.attackDatas [1].castSoundIdx = new int[] { 0 };
			//挥剑音效
			characterData.attackDatas [1].hitSoundIdx = new int[] { 1 };
			//击中音效
			characterData.attackDatas [1].castSoundVol = 1;
			characterData.attackDatas [1].hitSoundVol=3;
			characterData.attackDatas [1].shakeCamWhenHit=true;			
			characterData.attackDatas [1].attackForce=new Vector3[] { new Vector3(0,0,0) };
			
			characterData.attackDatas [2].castSoundIdx = new int[] { 0 };
			//喊叫音效
			characterData.attackDatas [2].hitSoundIdx = new int[] { 1 };
			//击中音效
			characterData.attackDatas [2].castSoundVol = 1;
			characterData.attackDatas [2].hitSoundVol=5;
			characterData.attackDatas [2].hitDown=true;
			characterData.attackDatas [2].shakeCamWhenHit=true;
			//抖动镜头
			characterData.attackDatas [2].attackForce=new Vector3[] { new Vector3(4,5.8f,0) };
			characterData.attackDatas [2].attackForceAir=new Vector3[] { new Vector3(5,6.8f,0) };

			//特殊技能
			characterData.specialAttacks.Add (new SpecialAttack ("sp-attack1", 0));

			
			//特殊技能-冲刺，Z轴移动修正
			characterData.specialAttacks [0].type=SpecialAttackType.moveTowardsTarget;

			// The trigger window that follows runs from 6.15 to 85. For example, a target 20 away
			// qualifies, and one 5 away does not.
			characterData.specialAttacks [0].moveType=MoveType.TargetDirection;
			//特殊技能-冲刺，触发距离范围
			characterData.specialAttacks [0].minTriggerDistance = 6.15f;
			characterData.specialAttacks [0].maxTriggerDistance = 85;

			characterData.specialAttacks[0].randomOffsetX=1.5f;
			characterData.specialAttacks[0].randomOffsetZ=2.5f;
			//sp1必须是一个空的攻击区域，随便放上去的
			characterData.specialAttacks [0].attackDatas.Add(new AttackData ("sp-attack1", 0, -1, new Vector3[]{new Vector3 (-0.2f, 0.9f, 0)}));
			characterData.specialAttacks [0].attackDatas[0].moveEase = easeType.linear;
			
			characterData.specialAttacks [0].attackDatas[0].move=new Vector3 (5.75f,0,0);
			// This move goes 5.75 forward at speed 1.15 with no delay before it starts.
			characterData.specialAttacks [0].attackDatas[0].moveSpeed=1.15f;
			characterData.specialAttacks [0].attackDatas[0].moveDelay=0;
			characterData.specialAttacks [0].attackDatas[0].moveOffset=0.15f;
			characterData.specialAttacks [0].attackDatas[0].castSoundIdx = new int[] { -1 };
			//挥剑音效
			characterData.specialAttacks [0].attackDatas[0].hitSoundIdx = new int[] { 2 };


			characterData.specialAttacks [0].attackDatas[0].emitDust=true;
			//固定Z轴移动
			characterData.specialAttacks [0].attackDatas[0].followTarget=FollowTarget.fixZ;


			characterData.specialAttacks [0].enable = true;
			characterData.specialAttacks [0].useFrequency = 1;
			//启动随机时间
			characterData.specialAttacks [0].enableFrequency = 1;
			
			
			//根据AILevel特设置行动
			setAILevel (AILevel);
			
			// Same order as the other enemy: setAILevel first, then the range is read, then
			// special data is initialised, then refreshData runs last.
			getBaseAttackRange ();
			
			//初始化特殊技能
			initSPAttackData();

			refreshData ();

			Debug.Log(this.gameObject.name + " init complete.");
		}
		
		/// <summary>
		/// Waits 0.1 seconds of scaled time before recomputing the base attack range and refreshing
		/// data. As an iterator, it only runs when started as a coroutine.
		/// </summary>
		IEnumerator getRange(){
			
			yield return new WaitForSeconds (0.1f);
			getBaseAttackRange ();
			refreshData ();
		}



		/// <summary>
		/// Sets level 0 here, and unlike the other enemy it touches no special attack entries.
		/// </summary>
		public override void initBaseData ()
		{
			base.initBaseData ();

			
			characterData.level = 0;
			
			characterData.exp = 5;
			characterData.STR=8;
			characterData.DEF=0;
		}
		
		
		/// <summary>
		/// Unlike the other enemy's version, this one overrides the base and changes no special
		/// attack. Across levels 0 to 4, speed rises from 3.45 to 4.1, attackDelayTime falls from
		/// 0.95 to 0.5 and moveBackPercentage rises from 0.1 to 0.5. closestDistant stays 7.5 and
		/// sweepTestRange stays 1 throughout. Levels 0 and 1 share speed 3.45 and fastMoveSpeed
		/// 3.8. Any other lv only stores AILevel.
		/// </summary>
		public override void setAILevel(int lv){
			
			AILevel = lv;
			switch (lv) {
			case 0:
				
				characterData.speed = 3.45f;

			    fastMoveSpeed = 3.8f;
			    fastMovePlaySpeed = 1.45f;
			
			    attackDelayTime = 0.95f;
			    attackComboTime = 0.2f;
			
			    minMoveTime = 1.5f;
			    maxMoveTime = 3;
			
			    minThinkTime = 1.1f;
			    maxThinkTime = 1.9f;
			
			    randomMoveTime = 2;
			
			    sweepTestRange = 1f;
			    moveTargeRandomRange = 8.5f;
			    closestDistant = 7.5f;
			    moveBackPercentage = 0.1f;
			    moveBackZRange = 1;
			    fastMoveToBack=false;
			    thinkWhenFastMove=true;
			
			    if (characterData.attackDatas.Count > 0) {
			
			    }
				
				break;
				
			case 1:
				
				characterData.speed =3.45f;
				
				fastMoveSpeed = 3.8f;
				fastMovePlaySpeed = 1.45f;
				
				attackDelayTime = 0.8f;
				attackComboTime = 0.15f;
				
				minMoveTime = 1;
				maxMoveTime = 2.5f;
				
				minThinkTime = 0.9f;
				maxThinkTime = 1.8f;
				
				randomMoveTime = 2;
				
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				
				moveBackPercentage = 0.25f;
				
				moveBackZRange = 1;
				
				fastMoveToBack=false;
				thinkWhenFastMove=true;

				break;
				
			case 2:
				
				
				characterData.speed = 3.75f;

				fastMoveSpeed = 4.3f;
				fastMovePlaySpeed = 1.45f;
				
				attackDelayTime = 0.7f;
				attackComboTime = 0.1f;
				
				minMoveTime = 1;
				maxMoveTime = 2.5f;
				
				minThinkTime = 0.8f;
				maxThinkTime = 1.6f;
				
				randomMoveTime = 2;
				
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				moveBackPercentage = 0.35f;
				moveBackZRange = 1;
				fastMoveToBack=true;
				thinkWhenFastMove=true;
				
				break;
				
			case 3:
				
				characterData.speed = 3.9f;
				
				fastMoveSpeed = 4.4f;
				fastMovePlaySpeed = 1.45f;
				
				attackDelayTime = 0.62f;
				attackComboTime = 0.05f;
				
				minMoveTime = 1;
				maxMoveTime = 2.5f;
				
				minThinkTime = 0.5f;
				maxThinkTime = 1.5f;
				
				randomMoveTime = 2;
				
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				
				moveBackPercentage = 0.35f;
				
				moveBackZRange = 1;
				
				fastMoveToBack = true;
				thinkWhenFastMove=true;
				

				break;
			case 4:
				
				characterData.speed = 4.1f;
				
				fastMoveSpeed = 4.75f;
				fastMovePlaySpeed = 1.45f;
				
				attackDelayTime = 0.5f;
				attackComboTime = 0.05f;
				
				minMoveTime = 1;
				maxMoveTime = 2.5f;
				
				minThinkTime = 0.5f;
				maxThinkTime = 1.2f;
				
				randomMoveTime = 2;
				
				sweepTestRange = 1f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 7.5f;
				
				moveBackPercentage = 0.5f;
				
				moveBackZRange = 1;
				
				fastMoveToBack=true;
				thinkWhenFastMove=true;
				

				break;
			}
			
			
		}
		/// <summary>
		/// Only the lerp end of sp-attack1 is intercepted: the flag is cleared and stand plays
		/// before base.OnLerpEnd runs with the same arguments. Every other action goes straight to
		/// the base.
		/// </summary>
		public override void OnLerpEnd (string actionName,int lerpIdx)
		{
			if (actionName == "sp-attack1") {
				_sp1Attacking=false;
				//将行动切换到着陆动画
				animator.Play ("stand");
			}
			base.OnLerpEnd (actionName,lerpIdx);
		}

		//每一帧开始的时候触发
		override public void OnSpriteFrameStart (SpriteFactory.Sprite.FrameEvent frameEvent)
		{


			// On runEffect, a sound plays and dust is emitted at the runDust locator's current
			// position. Every event then reaches the base handler.
			switch (frameEvent.eventString) {
			case "runEffect":			
				playSound(2,2);
				emitDust(animator.GetLocator("runDust").position);
				break;

			}
			base.OnSpriteFrameStart (frameEvent);
		}

	}
