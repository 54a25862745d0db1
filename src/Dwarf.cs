/*
 * Builds the Dwarf character's complete stat and attack table in code and layers a few
 * character-specific reactions on top of the inherited player behaviour. Start calls CreateData,
 * which sets movement and HP/SP values and then calls initAttackData to rebuild characterData:
 * basic combo, counter, jump and dodge attacks, three special attacks, and the input commands that
 * trigger them. Several fields point into these lists by position, such as jumpAttackIdx,
 * dodgeAttackIdx and ultraAttackName, so the order of the Add calls is part of the contract. The
 * overrides add a landing bounce after the third phase of sp-attack3, shield effects on block
 * frames, and a floor-contact exit from that bounce. SaveJSON, LoadJSON and DeleteData persist
 * characterData under one fixed file name.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using CharController;

public class dwarf : player,initData
	{
		#region Data 데이터

		bool _isSP3Preparing = false;

		/// <summary>
		/// Fills both the inherited player fields and characterData with this character's base
		/// values, then builds the attack table. Start calls it before base.Start, so the values
		/// are in place when the base setup runs.
		/// </summary>
		public void CreateData()
		{
			// This line runs before maxCombo is assigned below, so it logs whatever value maxCombo
			// held when the method was entered.
			print("Started. maxCombo="+maxCombo);

			totalHitCountTime = 4f;
			speed = 2.98f;
			// Four combo steps, matching the four basic entries "attack1" to "attack4" that
			// initAttackData adds at attackDatas indices 0 to 3.
			maxCombo = 4;
			getItemRange = 3.5f;
			//Hp, Sp
			characterData.level = 0;
			// hp starts equal to maxHp (95), and sp starts equal to maxSp (70), so the character
			// begins with both bars full.
			characterData.hp = 95f;
			characterData.maxHp = 95f;
			characterData.sp = 70f;
			characterData.maxSp = 70f;
			characterData.spRecovery = 1;
			characterData.next = 50;
			characterData.STR = 14;
			characterData.DEF = 0;
			characterData.DEX = 0;
			//attack data 공격데이터
			initAttackData();
		}
		
		/// <summary>
		/// Builds every AttackData and SpecialAttack for the character. Both lists are replaced
		/// with new instances, so calling this again rebuilds the table instead of appending
		/// duplicates. Entries are reached by index right after each Add, so each index must match
		/// the number of Adds made before it: 0 to 3 combo, 4 counter, 5 and 6 jump attacks, 7
		/// dodge attack.
		/// </summary>
		public void initAttackData()
		{
			blockLockTime = 3f;

			characterData.name = "Dwarf";
			// Writes through the existing inventory object and does not create one, so
			// characterData.inventory must already exist when this runs.
			characterData.inventory.maxSpace = 4;
			characterData.dodgeEnable = false;
			characterData.blockEnable = true;
			// The new lists must be created before any Add or index access below, because
			// everything after this point writes into them.
			characterData.attackDatas = new List<AttackData>();
			characterData.specialAttacks = new List<SpecialAttack>();
			characterData.speed = 3.45f;
			characterData.dodgeDustIdx = 1;
			characterData.dodgeDistant = new Vector3(3.2f, 0, 0);//회피 거리
			characterData.dodgeDustPos = new Vector3(0, -1.1f, 0);//회피 먼지 표시
			characterData.dodgeSoundIdx = 7;//회피 사운드 효과
			//EPs 잔류증기 에너지?
			characterData.ep = 100; //잔류증기를 사용해서 일정수치 이상의 에너지가 있어야 함.
			// ep starts at maxEp (100). Running and blocking spend EP (runCostEP 17, blockCostEP
			// 40, blockHitCostEP 25), and it refills at epRecovery per second, or epRecoveryMove
			// while moving.
			characterData.maxEp = 100;
			characterData.epRecovery = 32;//-초당 대쉬 회복량
			characterData.epRecoveryMove = 12;//초당 회복량, 이동시
			//Jump
			characterData.jumpEnable = true;//점프가능
			characterData.jumpDelay = 0.2f;
			characterData.jumpPowerX = 3.15f;//X이동량
			characterData.jumpPowerY = 6.15f;//높이
			characterData.jumpAttackEnable = true;//공중공격 스크래치
			characterData.jumpAttack2Enable = true;//공중공격 물어뜯기
			// These indices refer to the "jump-attack1" and "jump-attack2" entries added further
			// down at attackDatas positions 5 and 6. If Adds are inserted earlier in the list,
			// both numbers must shift with them.
			characterData.jumpAttackIdx = 5;
			characterData.jumpAttack2Idx = 6;
			characterData.antiKnockdownDEF = 1f;//슈퍼아머
			//Run
			characterData.runEnable = true;//대쉬
			characterData.runSpeed = 1.9f;//기존속도 배율
			characterData.runCostEP = 17f;//잔류증기 사용 비율
			characterData.runEndVelocity = 9f;
			characterData.runJumpPowerX = 5.15f;
			//SP Bar SP바, 특수기 게이지
			characterData.spRecovery = 1;//회복량
			characterData.damageSPRecovery = 2;//맞으면 획득하는 회복량?
			//Block 방어
			characterData.hitParticleIdx = 0;//피격시 파티클
			characterData.blockCostEP = 40;//방어시 잔류증기 사용
			characterData.blockHitCostEP = 25;//방어후 잔류증기 사용량
			characterData.blockSPRecovery = 3;//방어시 sp게이지 회복량
			characterData.blockHitSoundIdx = 12;//방어시 사운드
			characterData.blockHitSoundVol = 1f;//배율
			// Index 3 is also the particle that OnSpriteFrameStart emits on the "ShieldImpact"
			// frame of the blockhit animation.
			characterData.blockParticleIdx = 3;//방어후 파티클
			characterData.spCastSoundIdx = 6;
			characterData.spCastParticleIdx = 2;
			//Reversal 리버설
			characterData.reversalParticleIdx = 2;
			characterData.reversalEnable = true;
			characterData.reversalForce = new Vector3(2.52f, 5.65f, 0);//잠깐 멍?

			// This must equal the name passed to specialAttacks[1] below ("sp-attack2"). Unlike
			// sp-attack1 and sp-attack3, it has no entry in commandList.
			characterData.ultraAttackName = "sp-attack2";
			characterData.targetTags = new string[] { "enemy", "boss", "breakable" };

			// The four combo steps must be added first and in this order, because the code below
			// sets their properties by index 0 to 3.
			characterData.attackDatas.Add(new AttackData("attack1", 0.2f, -1, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0f) }, true));
			characterData.attackDatas.Add(new AttackData("attack2", 0.2f, -1, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0f) }, true));
			characterData.attackDatas.Add(new AttackData("attack3", 0.35f, -1, new Vector3[1] { new Vector3(-0.1f, -0.1f, 0f) }, true));
			characterData.attackDatas.Add(new AttackData("attack4", 0.4f, -1, new Vector3[1] { new Vector3(-0.3f, 1.1f, 0f) }, true));
			
			// Only entries 0 to 2 get their ground and air forces here. Entry 3, the finisher,
			// gets its larger launch forces together with hitDown further down.
			characterData.attackDatas[0].attackForce = new Vector3[] { new Vector3(0.75f, 0, 0) };
			characterData.attackDatas[1].attackForce = new Vector3[] { new Vector3(7.75f, 0, 0) };
			characterData.attackDatas[2].attackForce = new Vector3[] { new Vector3(0.75f, 0, 0) };
			characterData.attackDatas[0].attackForceAir = new Vector3[] { new Vector3(0.75f, 6.75f, 0) };
			characterData.attackDatas[1].attackForceAir = new Vector3[] { new Vector3(0.75f, 7.75f, 0) };
			characterData.attackDatas[2].attackForceAir = new Vector3[] { new Vector3(0.45f, 7.95f, 0) };
			// Only the second combo step moves the character: 1.5 units forward, starting after a
			// 0.13 delay, at speed 4.8.
			characterData.attackDatas[1].move = new Vector3(1.5f, 0, 0);
			characterData.attackDatas[1].moveDelay = 0.13f;
			characterData.attackDatas[1].moveSpeed = 4.8f;
			// Of the basic combo, only the fourth hit has hitDown and camera shake, and it uses
			// the strongest launch (6.5, 15.75).
			characterData.attackDatas[3].hitDown = true;
			characterData.attackDatas[3].attackForce = new Vector3[] { new Vector3(6.5f, 15.75f, 0) };
			characterData.attackDatas[3].attackForceAir = new Vector3[] { new Vector3(6.15f, 12.8f, 0) };

			// Animation names checked by name elsewhere in the base player. They must match clip
			// names in the sprite data exactly.
			characterData.recoverySpriteName = new string[] { "hit1", "hit2", "hitfly", "down", "getup", "getItem", "jumpEnd", "blockrelease", "runStop" };
			characterData.ultraCancelSpriteName = new string[] { "hit1", "hit2", "getup", "jumpEnd", "throwItem1", "blockrelease" };
			characterData.unAttackSpriteName = new string[] { "down" };
			characterData.attackAreaName = new string[] { "hit", "block" };
			characterData.blockColliderName = new string[] { "block" };

			characterData.attackDatas[0].shakeCamWhenHit = false;
			characterData.attackDatas[1].shakeCamWhenHit = false;
			characterData.attackDatas[2].shakeCamWhenHit = false;
			characterData.attackDatas[3].shakeCamWhenHit = true;

			characterData.attackDatas[0].damage = 0.62f;
			characterData.attackDatas[1].damage = 0.62f;
			characterData.attackDatas[2].damage = 0.85f;
			characterData.attackDatas[3].damage = 1f;
			characterData.attackDatas[0].damageAir = 0.6f;
			characterData.attackDatas[1].damageAir = 0.6f;
			characterData.attackDatas[2].damageAir = 0.65f;
			characterData.attackDatas[3].damageAir = 0.85f;

			// new int[1] with no initializer holds a single 0, so this entry plays cast sound
			// index 0. The same pattern is used for jump-attack2.
			characterData.attackDatas[0].castSoundIdx = new int[1];
			characterData.attackDatas[0].hitSoundIdx = new int[1] {1};
			characterData.attackDatas[0].castSoundDelay = 0.23f;
			characterData.attackDatas[0].castSoundVol = 0.8f;
			// Two indices, so this step lists two cast sounds. The castSoundVol of 2.5 scales them
			// above the default.
			characterData.attackDatas[1].castSoundIdx = new int[2] {4,15};
			characterData.attackDatas[1].castSoundVol = 2.5f;
			characterData.attackDatas[1].hitSoundIdx = new int[1] {5};
			characterData.attackDatas[2].castSoundIdx = new int[1] {4};
			characterData.attackDatas[2].hitSoundIdx = new int[] { 5 };
			characterData.attackDatas[3].castSoundIdx = new int[] { 2 , 16};
			characterData.attackDatas[3].hitSoundIdx = new int[] { 3 };
			characterData.attackDatas[3].castSoundDelay = 0.33f;
			characterData.attackDatas[3].castSoundVol = 3.5f;

			// The finisher (index 3) has a longer antiForceFreezeTime, 0.25 against 0.1 for the
			// other combo steps.
			characterData.attackDatas[0].antiForceFreezeTime = 0.1f;
			characterData.attackDatas[0].knockBackPower = 5f;
			characterData.attackDatas[1].antiForceFreezeTime = 0.1f;
			characterData.attackDatas[1].knockBackPower = 25f;
			characterData.attackDatas[2].antiForceFreezeTime = 0.1f;
			characterData.attackDatas[2].knockBackPower = 20f;
			characterData.attackDatas[3].antiForceFreezeTime = 0.25f;
			characterData.attackDatas[3].knockBackPower = 15f;
			//counter attack
			characterData.attackDatas.Add(new AttackData("counter", 0.3f, -1, new Vector3[1] { new Vector3(-0.3f, 0.7f, 0f) }, false));
			characterData.attackDatas[4].attackForce = new Vector3[] { new Vector3(3f, 6f, 0) };
			characterData.attackDatas[4].attackForceAir = new Vector3[] { new Vector3(4f, 9f, 0) };
			// attackForceBlock is set for the counter, both jump attacks, the dodge attack and the
			// special attacks. Each of these block vectors has no vertical part, so only
			// horizontal force is applied.
			characterData.attackDatas[4].attackForceBlock = new Vector3[] { new Vector3(8f, 0, 0) };
			characterData.attackDatas[4].hitDown = true;
			characterData.attackDatas[4].shakeCamWhenHit = true;
			characterData.attackDatas[4].emitDust = true;
			characterData.attackDatas[4].isBasicCombo = false;
			characterData.attackDatas[4].edgeBouncing = false;
			characterData.attackDatas[4].edgeBounceTime = 1f;
			characterData.attackDatas[4].damage = 1f;
			characterData.attackDatas[4].damageAir = 0.8f;
			characterData.attackDatas[4].particleIdx = 4;
			characterData.attackDatas[4].castSoundIdx = new int[3] { 14,4,16 };
			characterData.attackDatas[4].hitSoundIdx = new int[1] { 1 };
			characterData.attackDatas[4].castSoundVol = 2.8f;
			characterData.attackDatas[4].knockBackPower = 20f;
			// The counter and sp-attack1-1 are the only entries given hitChecking and
			// hitFreezeTime values in this table.
			characterData.attackDatas[4].hitChecking = 1.15f;
			characterData.attackDatas[4].hitFreezeTime = 0.47f;
			characterData.attackDatas[4].antiForceFreezeTime = 0.6f;
			//jump attack1
			characterData.attackDatas.Add(new AttackData("jump-attack1", 0.35f, -1, new Vector3[1] { new Vector3(-0.3f, 0.7f, 0f) }));
			characterData.attackDatas[5].attackForce = new Vector3[] { new Vector3(10.8f, 6.6f, 0) };
			characterData.attackDatas[5].attackForceAir = new Vector3[] { new Vector3(9.5f, 6.3f, 0) };
			characterData.attackDatas[5].attackForceBlock = new Vector3[] { new Vector3(17f, 0, 0) };
			characterData.attackDatas[5].hitDown = true;
			characterData.attackDatas[5].shakeCamWhenHit = false;
			characterData.attackDatas[5].emitDust = false;
			characterData.attackDatas[5].isBasicCombo = false;
			characterData.attackDatas[5].edgeBouncing = false;
			characterData.attackDatas[5].edgeBounceTime = 1f;
			characterData.attackDatas[5].damage = 0.6f;
			characterData.attackDatas[5].damageAir = 0.5f;
			characterData.attackDatas[5].castSoundIdx = new int[2] {2,16};//내려찍기 사운드 
			characterData.attackDatas[5].hitSoundIdx = new int[1] { 3};
			characterData.attackDatas[5].castSoundVol = 2.3f;
			characterData.attackDatas[5].knockBackPower = 25f;
			characterData.attackDatas[5].antiForceFreezeTime = 0.35f;
			//jump attack2
			characterData.attackDatas.Add(new AttackData("jump-attack2", 0.35f, -1, new Vector3[1] { new Vector3(-0.3f, 0.7f, 0f) }));
			characterData.attackDatas[6].attackForce = new Vector3[] { new Vector3(1.8f, 12f, 0) };
			characterData.attackDatas[6].attackForceAir = new Vector3[] { new Vector3(1.2f, 10.75f, 0) };
			characterData.attackDatas[6].attackForceBlock = new Vector3[] { new Vector3(9.7f, 0, 0) };
			characterData.attackDatas[6].hitDown = true;
			characterData.attackDatas[6].shakeCamWhenHit = false;
			characterData.attackDatas[6].emitDust = false;
			characterData.attackDatas[6].isBasicCombo = false;
			characterData.attackDatas[6].edgeBouncing = false;
			characterData.attackDatas[6].edgeBounceTime = 1f;
			characterData.attackDatas[6].damage = 0.35f;
			characterData.attackDatas[6].damageAir = 0.35f;
			characterData.attackDatas[6].castSoundIdx = new int[1];
			characterData.attackDatas[6].hitSoundIdx = new int[1] { 1 };
			characterData.attackDatas[6].knockBackPower = 5f;
			characterData.attackDatas[6].antiForceFreezeTime = 0.35f;
			//dodge attack
			characterData.dodgeAttackIdx = 7;
			//attackDatas 7
			characterData.attackDatas.Add(new AttackData("dodge-attack", 0.25f, -1, new Vector3[1] { new Vector3(-0.3f, 0.7f, 0f) }));
			characterData.attackDatas[7].attackForce = new Vector3[] { new Vector3(10.8f, 6.6f, 0) };
			characterData.attackDatas[7].attackForceAir = new Vector3[] { new Vector3(9.5f, 6.7f, 0) };
			characterData.attackDatas[7].attackForceBlock = new Vector3[] { new Vector3(6.7f, 0, 0) };
			// Moves the character 6.15 forward and 1.5 up using the velocity ease. Of the basic
			// attackDatas, only this entry sets moveEase.
			characterData.attackDatas[7].move = new Vector3(6.15f, 1.5f, 0);
			characterData.attackDatas[7].moveEase = easeType.velocity;
			characterData.attackDatas[7].hitDown = true;
			characterData.attackDatas[7].shakeCamWhenHit = true;
			characterData.attackDatas[7].emitDust = true;
			characterData.attackDatas[7].isBasicCombo = false;
			characterData.attackDatas[7].edgeBouncing = false;
			characterData.attackDatas[7].edgeBounceTime = 1f;
			characterData.attackDatas[7].damage = 0.8f;
			characterData.attackDatas[7].damageAir = 0.65f;
			characterData.attackDatas[7].castSoundIdx = new int[2] { 0,16};
			characterData.attackDatas[7].castSoundVol = 2.5f;
			characterData.attackDatas[7].hitSoundIdx = new int[1] { 1 };
			characterData.attackDatas[7].knockBackPower = 30f;
			characterData.attackDatas[7].antiForceFreezeTime = 0.35f;
			
			//SpecialAttacks 특수기
			#region Command 특수기 커멘드
			//commandList
			characterData.commandList = new List<specialMoveInput>();
			// Run is listed once per direction, so either a right-right or a left-left sequence
			// starts it with the same "run" action.
			characterData.commandList.Add(new specialMoveInput("Run", "run", 0.8f, 0, new inputKey[] { inputKey.right, inputKey.right }));
			characterData.commandList.Add(new specialMoveInput("Run", "run", 0.8f, 0, new inputKey[] { inputKey.left, inputKey.left }));
			// Down, up, attack starts sp-attack3. sp-attack1 is listed twice, with right or left
			// as the middle key, so it works from either side.
			characterData.commandList.Add(new specialMoveInput("Special Attack 3", "sp-attack3", 1f, 4, new inputKey[] { inputKey.down, inputKey.up, inputKey.attack }));
			characterData.commandList.Add(new specialMoveInput("Special Attack 1", "sp-attack1", 0.45f, 1, new inputKey[] { inputKey.down, inputKey.right, inputKey.attack }));
			characterData.commandList.Add(new specialMoveInput("Special Attack 1", "sp-attack1", 0.45f, 1, new inputKey[] { inputKey.down, inputKey.left, inputKey.attack }));
			//special attack1 씬, 스매쉬
			characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
			//special attack2 레인보우 폭탄
			characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 35));
			//special attack3 낙하공격
			characterData.specialAttacks.Add(new SpecialAttack("sp-attack3", 0));

			characterData.specialAttacks[0].coolDownTime = 2f;
			characterData.specialAttacks[0].castSPEffect = false;
			characterData.specialAttacks[2].coolDownTime = 2.5f;
			characterData.specialAttacks[2].castSPEffect = false;

			// Only sp-attack2, the ultra attack, shows the SP cast effect and has ultraCancel set.
			characterData.specialAttacks[1].coolDownTime = 3f;
			characterData.specialAttacks[1].castSPEffect = true;
			characterData.specialAttacks[1].ultraCancel = true;

			//1 smash
			characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1-1", 0.5f, -1, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0f) }));

			characterData.specialAttacks[0].attackDatas[0].move = new Vector3(5.25f, 0, 0);
			characterData.specialAttacks[0].attackDatas[0].moveSpeed = 4.15f;
			characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.16f;
			characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] { new Vector3(4f, 15f, 0) };
			characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(3.25f, 16f , 0) };
			characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(8f, 0, 0) };
			characterData.specialAttacks[0].attackDatas[0].moveOffset = 0.05f;
			characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.35f;
			characterData.specialAttacks[0].attackDatas[0].hitChecking = 1.2f;
			characterData.specialAttacks[0].attackDatas[0].damage = 1f;
			characterData.specialAttacks[0].attackDatas[0].damageAir = 0.85f;
			characterData.specialAttacks[0].attackDatas[0].knockBackPower = 5f;
			characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[2] {0,18};
			characterData.specialAttacks[0].attackDatas[0].castSoundVol = 3f;
			characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[] { 1 };
			characterData.specialAttacks[0].attackDatas[0].setGrounded = true;
			characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
			characterData.specialAttacks[0].attackDatas[0].emitDust = true;
			characterData.specialAttacks[0].attackDatas[0].hitDown = true;

			//2 ultra attack
			characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-1", 0.25f, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0f) }));

			characterData.specialAttacks[1].attackDatas[0].attackForce = new Vector3[] { new Vector3(1.75f, 5f, 0) };
			characterData.specialAttacks[1].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(1.25f, 5f , 0) };
			characterData.specialAttacks[1].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(15f , 0, 0) };
			characterData.specialAttacks[1].attackDatas[0].hitDown = true;
			characterData.specialAttacks[1].attackDatas[0].hitFreezeTime = 0.25f;
			characterData.specialAttacks[1].attackDatas[0].damage = 0.7f;
			characterData.specialAttacks[1].attackDatas[0].damageAir = 0.6f;
			characterData.specialAttacks[1].attackDatas[0].castSoundIdx = new int[1] { 2};
			characterData.specialAttacks[1].attackDatas[0].hitSoundIdx = new int[] { 1 };
			characterData.specialAttacks[1].attackDatas[0].shakeCamWhenHit = true;
			characterData.specialAttacks[1].attackDatas[0].knockBackPower =15f;
			characterData.specialAttacks[1].attackDatas[0].createObject = true;
			characterData.specialAttacks[1].attackDatas[0].createObjectName = "spbomb";
			// Each bomb is created 0.2 after the step starts and lasts 5. Its collider is enabled
			// 0.05 after creation and stays on for 0.6.
			characterData.specialAttacks[1].attackDatas[0].createObjectDelay = 0.2f;
			characterData.specialAttacks[1].attackDatas[0].createObjectLifeTime = 5f;
			characterData.specialAttacks[1].attackDatas[0].createObjectColliderStart = 0.05f;
			characterData.specialAttacks[1].attackDatas[0].createObjectColliderDuration = 0.6f;
			// With x = 3 and y = -1, the first bomb travels forward and slightly downward. The
			// next entries change only force and offset.
			characterData.specialAttacks[1].attackDatas[0].createObjectForce = new Vector3(3f, -1f, 0);
			characterData.specialAttacks[1].attackDatas[0].createObjectType = CreateObjectType.prefab;
			characterData.specialAttacks[1].attackDatas[0].createObjectAttackType = ObjectAttackType.bomb;
			characterData.specialAttacks[1].attackDatas[0].createObjectOffset = new Vector3(0.9f, 0.26f, 0);
			characterData.specialAttacks[1].attackDatas[0].createObjectExplodeSoundIdx = 13;
			characterData.specialAttacks[1].attackDatas[0].createObjectExplodeSoundVol = 0.5f;
			characterData.specialAttacks[1].attackDatas[0].createObjectUseLocatorRotation = false;

			characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-2", 0.25f, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0f) }));

			characterData.specialAttacks[1].attackDatas[1].attackForce = new Vector3[] { new Vector3(1.75f, 5f, 0) };
			characterData.specialAttacks[1].attackDatas[1].attackForceAir = new Vector3[] { new Vector3(1.25f, 5f , 0) };
			characterData.specialAttacks[1].attackDatas[1].attackForceBlock = new Vector3[] { new Vector3(15f , 0, 0) };
			characterData.specialAttacks[1].attackDatas[1].hitDown = true;
			characterData.specialAttacks[1].attackDatas[1].hitFreezeTime = 0.25f;
			characterData.specialAttacks[1].attackDatas[1].damage = 0.7f;
			characterData.specialAttacks[1].attackDatas[1].damageAir = 0.6f;
			characterData.specialAttacks[1].attackDatas[1].castSoundIdx = new int[1] { 2 };
			characterData.specialAttacks[1].attackDatas[1].hitSoundIdx = new int[] { 1 };
			characterData.specialAttacks[1].attackDatas[1].shakeCamWhenHit = true;
			characterData.specialAttacks[1].attackDatas[1].knockBackPower = 15f;
			characterData.specialAttacks[1].attackDatas[1].createObject = true;
			characterData.specialAttacks[1].attackDatas[1].createObjectName = "spbomb";
			characterData.specialAttacks[1].attackDatas[1].createObjectDelay = 0.2f;
			characterData.specialAttacks[1].attackDatas[1].createObjectLifeTime = 5f;
			characterData.specialAttacks[1].attackDatas[1].createObjectColliderStart = 0.05f;
			characterData.specialAttacks[1].attackDatas[1].createObjectColliderDuration = 0.6f;
			characterData.specialAttacks[1].attackDatas[1].createObjectForce = new Vector3(6f, 0f, 0);
			characterData.specialAttacks[1].attackDatas[1].createObjectType = CreateObjectType.prefab;
			characterData.specialAttacks[1].attackDatas[1].createObjectAttackType = ObjectAttackType.bomb;
			characterData.specialAttacks[1].attackDatas[1].createObjectOffset = new Vector3(1.2f, 0.26f, 0);
			characterData.specialAttacks[1].attackDatas[1].createObjectExplodeSoundIdx = 13;
			characterData.specialAttacks[1].attackDatas[1].createObjectExplodeSoundVol = 0.5f;
			characterData.specialAttacks[1].attackDatas[1].createObjectUseLocatorRotation = false;

			characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-3", 0.25f, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0f) }));

			characterData.specialAttacks[1].attackDatas[2].attackForce = new Vector3[] { new Vector3(1.75f, 5f, 0) };
			characterData.specialAttacks[1].attackDatas[2].attackForceAir = new Vector3[] { new Vector3(1.25f, 5f , 0) };
			characterData.specialAttacks[1].attackDatas[2].attackForceBlock = new Vector3[] { new Vector3(15f , 0, 0) };
			characterData.specialAttacks[1].attackDatas[2].hitDown = true;
			characterData.specialAttacks[1].attackDatas[2].hitFreezeTime = 0.25f;
			characterData.specialAttacks[1].attackDatas[2].damage = 0.7f;
			characterData.specialAttacks[1].attackDatas[2].damageAir = 0.6f;
			characterData.specialAttacks[1].attackDatas[2].castSoundIdx = new int[1] { 2 };
			characterData.specialAttacks[1].attackDatas[2].hitSoundIdx = new int[] { 1 };
			characterData.specialAttacks[1].attackDatas[2].shakeCamWhenHit = true;
			characterData.specialAttacks[1].attackDatas[2].knockBackPower = 15f;
			characterData.specialAttacks[1].attackDatas[2].createObject = true;
			characterData.specialAttacks[1].attackDatas[2].createObjectName = "spbomb";
			characterData.specialAttacks[1].attackDatas[2].createObjectDelay = 0.2f;
			characterData.specialAttacks[1].attackDatas[2].createObjectLifeTime = 5f;
			characterData.specialAttacks[1].attackDatas[2].createObjectColliderStart = 0.05f;
			characterData.specialAttacks[1].attackDatas[2].createObjectColliderDuration = 0.6f;
			characterData.specialAttacks[1].attackDatas[2].createObjectForce = new Vector3(-3f, -1f, 0);
			characterData.specialAttacks[1].attackDatas[2].createObjectType = CreateObjectType.prefab;
			characterData.specialAttacks[1].attackDatas[2].createObjectAttackType = ObjectAttackType.bomb;
			characterData.specialAttacks[1].attackDatas[2].createObjectOffset = new Vector3(-1.2f, 0.26f, 0);
			characterData.specialAttacks[1].attackDatas[2].createObjectExplodeSoundIdx = 13;
			characterData.specialAttacks[1].attackDatas[2].createObjectExplodeSoundVol = 0.5f;
			characterData.specialAttacks[1].attackDatas[2].createObjectUseLocatorRotation = false;

			characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-4", 0.25f, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0f) }));

			characterData.specialAttacks[1].attackDatas[3].attackForce = new Vector3[] { new Vector3(1.75f, 5f, 0) };
			characterData.specialAttacks[1].attackDatas[3].attackForceAir = new Vector3[] { new Vector3(1.25f, 5f , 0) };
			characterData.specialAttacks[1].attackDatas[3].attackForceBlock = new Vector3[] { new Vector3(15f , 0, 0) };
			characterData.specialAttacks[1].attackDatas[3].hitDown = true;
			characterData.specialAttacks[1].attackDatas[3].hitFreezeTime = 0.25f;
			characterData.specialAttacks[1].attackDatas[3].damage = 0.7f;
			characterData.specialAttacks[1].attackDatas[3].damageAir = 0.6f;
			characterData.specialAttacks[1].attackDatas[3].castSoundIdx = new int[1] { 2 };
			characterData.specialAttacks[1].attackDatas[3].hitSoundIdx = new int[] { 1 };
			characterData.specialAttacks[1].attackDatas[3].shakeCamWhenHit = true;
			characterData.specialAttacks[1].attackDatas[3].knockBackPower = 15f;
			characterData.specialAttacks[1].attackDatas[3].createObject = true;
			characterData.specialAttacks[1].attackDatas[3].createObjectName = "spbomb";
			characterData.specialAttacks[1].attackDatas[3].createObjectDelay = 0.2f;
			characterData.specialAttacks[1].attackDatas[3].createObjectLifeTime = 5f;
			characterData.specialAttacks[1].attackDatas[3].createObjectColliderStart = 0.05f;
			characterData.specialAttacks[1].attackDatas[3].createObjectColliderDuration = 0.6f;
			characterData.specialAttacks[1].attackDatas[3].createObjectForce = new Vector3(-6f, 0f, 0);
			characterData.specialAttacks[1].attackDatas[3].createObjectType = CreateObjectType.prefab;
			characterData.specialAttacks[1].attackDatas[3].createObjectAttackType = ObjectAttackType.bomb;
			characterData.specialAttacks[1].attackDatas[3].createObjectOffset = new Vector3(-1.45f, 0.26f, 0);
			characterData.specialAttacks[1].attackDatas[3].createObjectExplodeSoundIdx = 13;
			characterData.specialAttacks[1].attackDatas[3].createObjectExplodeSoundVol = 0.5f;
			characterData.specialAttacks[1].attackDatas[3].createObjectUseLocatorRotation = false;
			//3
			characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3-1",0.15f, -1, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0f) }));
			characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3-2", 0.15f, -1, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0f) }));
			characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3-3", 0.3f, -1, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0f) }));
			characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3-4", 0.05f, -1, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0f) }));

			characterData.specialAttacks[2].attackDatas[0].attackForce = new Vector3[] { new Vector3(1.5f, 12.75f, 0) };
			characterData.specialAttacks[2].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(1.5f, 12.75f, 0) };
			characterData.specialAttacks[2].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(9f, 0, 0) };
			 
			characterData.specialAttacks[2].attackDatas[0].damage = 0.55f;
			characterData.specialAttacks[2].attackDatas[0].damageAir = 0.45f;
			// The rise starts after a 0.26 delay and lasts moveTime 0.45. setGrounded stays false
			// in all four phases, so the move is not snapped to the ground.
			characterData.specialAttacks[2].attackDatas[0].move = new Vector3(1.05f, 3f, 0);
			characterData.specialAttacks[2].attackDatas[0].moveSpeed = 3.8f;
			characterData.specialAttacks[2].attackDatas[0].moveDelay = 0.26f;
			characterData.specialAttacks[2].attackDatas[0].setGrounded = false;
			characterData.specialAttacks[2].attackDatas[0].moveTime = 0.45f;
			characterData.specialAttacks[2].attackDatas[0].moveOffset = 0.05f;
			characterData.specialAttacks[2].attackDatas[0].castSoundIdx = new int[1] {17};
			characterData.specialAttacks[2].attackDatas[0].castSoundVol = 3.5f;
			characterData.specialAttacks[2].attackDatas[0].hitSoundIdx = new int[1] { 10 };
			characterData.specialAttacks[2].attackDatas[0].hitDown = true;
			characterData.specialAttacks[2].attackDatas[0].emitDust = true;

			characterData.specialAttacks[2].attackDatas[1].attackForce = new Vector3[] { new Vector3(1.5f, 13.5f, 0) };
			characterData.specialAttacks[2].attackDatas[1].attackForceAir = new Vector3[] { new Vector3(1.75f, 14.5f, 0) };
			characterData.specialAttacks[2].attackDatas[1].attackForceBlock = new Vector3[] { new Vector3(9f, 0, 0) };
			characterData.specialAttacks[2].attackDatas[1].damage = 0.55f;
			characterData.specialAttacks[2].attackDatas[1].damageAir = 0.45f;
			characterData.specialAttacks[2].attackDatas[1].move = new Vector3(0.25f, 0.75f, 0);
			characterData.specialAttacks[2].attackDatas[1].moveSpeed = 4.5f;
			characterData.specialAttacks[2].attackDatas[1].setGrounded = false;
			characterData.specialAttacks[2].attackDatas[1].hitSoundIdx = new int[1] { 10 };
			characterData.specialAttacks[2].attackDatas[1].hitDown = true;

			// A negative y force drives the target downward during the dive, unlike the upward
			// launches used elsewhere.
			characterData.specialAttacks[2].attackDatas[2].attackForce = new Vector3[] { new Vector3(2.25f, -4, 0) };
			// Arrays are reference types, so attackForceAir and attackForce share one array here.
			// Changing an element through either field changes both.
			characterData.specialAttacks[2].attackDatas[2].attackForceAir = characterData.specialAttacks[2].attackDatas[2].attackForce;
			characterData.specialAttacks[2].attackDatas[2].attackForceBlock = new Vector3[] { new Vector3(5f, 0, 0) };
			characterData.specialAttacks[2].attackDatas[2].hitDown = true;
			characterData.specialAttacks[2].attackDatas[2].damage = 0.7f;
			characterData.specialAttacks[2].attackDatas[2].damageAir = 0.7f;
			characterData.specialAttacks[2].attackDatas[2].move = new Vector3(1.45f, -3.5f, 0);
			characterData.specialAttacks[2].attackDatas[2].moveSpeed = 5.25f;
			characterData.specialAttacks[2].attackDatas[2].moveOffset = 0.1f;
			characterData.specialAttacks[2].attackDatas[2].hitSoundIdx = new int[1] { 5 };
			characterData.specialAttacks[2].attackDatas[2].setGrounded = false;
			characterData.specialAttacks[2].attackDatas[2].hitSoundIdx = new int[1] { 10 };
			characterData.specialAttacks[2].attackDatas[2].knockBackPower = 5f;

			characterData.specialAttacks[2].attackDatas[3].attackForce = new Vector3[] { new Vector3(2.5f, 18f, 0) };
			// Shares the same array as attackForce, as in phase 3. The largest knockBackPower in
			// the table (35) and force (2.5, 18) make this the launching hit.
			characterData.specialAttacks[2].attackDatas[3].attackForceAir = characterData.specialAttacks[2].attackDatas[3].attackForce;
			characterData.specialAttacks[2].attackDatas[3].attackForceBlock = new Vector3[] { new Vector3(10f, 0, 0) };
			characterData.specialAttacks[2].attackDatas[3].damage = 1.05f;
			characterData.specialAttacks[2].attackDatas[3].damageAir = 0.9f;
			characterData.specialAttacks[2].attackDatas[3].hitDown = true;
			characterData.specialAttacks[2].attackDatas[3].hitSoundIdx = new int[1] { 10 };
			characterData.specialAttacks[2].attackDatas[3].setGrounded = false;
			// The negative x moves the character backward while rising. A moveSpeed of 0.65 with
			// the velocity ease and moveTime 0.42 shapes this short arc.
			characterData.specialAttacks[2].attackDatas[3].move = new Vector3(-1.25f, 4.55f, 0);
			characterData.specialAttacks[2].attackDatas[3].moveSpeed = 0.65f;
			characterData.specialAttacks[2].attackDatas[3].moveEase = easeType.velocity;
			characterData.specialAttacks[2].attackDatas[3].moveTime = 0.42f;
			characterData.specialAttacks[2].attackDatas[3].knockBackPower = 35f;

			#endregion

			//공통 설정
			foreach (AttackData data in characterData.attackDatas)//기본
			{
				// Basic attacks play hit sounds at 0.7 volume, and special attacks at 1.0. Block
				// and break sounds are the same for both groups.
				data.hitSoundVol = 0.7f;
				data.blockSoundIdx = 8;
				data.blockSoundVol = 1f;
				data.breakSoundIdx = 9;
				data.breakSoundVol = 2f;
			}

			foreach (SpecialAttack sa in characterData.specialAttacks)//특수기
			{
				foreach (AttackData data in sa.attackDatas)
				{
					data.hitSoundVol = 1f;
					data.blockSoundIdx = 8;
					data.blockSoundVol = 1f;
					data.breakSoundIdx = 9;
					data.breakSoundVol = 2f;
				}
			}
			// Tells characterData's save calls to write text, which SaveJSON then uses for
			// "Dwarf.json".
			characterData.saveMode = SaveFileMode.text;
			#endregion
		}
		/// <summary>
		/// The data is built first so that characterData is fully populated when the inherited
		/// Start runs.
		/// </summary>
		public override void Start()
		{
			CreateData();
			base.Start();
		}

		/// <summary>
		/// Writes the current characterData, including any runtime changes, under the fixed name
		/// "Dwarf.json".
		/// </summary>
		public virtual void SaveJSON()
		{
			characterData.saveJSON("Dwarf.json");
		}
		public virtual void LoadJSON()
		{
			// Replaces characterData with the loaded object, so every value set by CreateData is
			// overwritten by the file's contents.
			characterData = characterData.loadJSON("Dwarf.json");
		}
		public virtual void DeleteData()
		{
			characterData.deleteFile("Dwarf.json");
		}

		/// <summary>
		/// Passes straight through to the base implementation. Special attacks for this character
		/// are driven by the table data, not by extra logic here.
		/// </summary>
		public override void spAttack(string spName)
		{
			base.spAttack(spName);

		}

		/// <summary>
		/// Runs the base handling first, then adds the landing effect for sp-attack3's dive. When
		/// the "sp-attack3-3" movement ends, it plays sound 11, shakes the camera, starts
		/// disableGroundCheck with 0.35 and false, and switches to the sp3bounce animation, which
		/// OnCollisionEnter later ends on floor contact.
		/// </summary>
		public override void OnLerpEnd(string actionName, int lerpIdx)
		{
			base.OnLerpEnd(actionName, lerpIdx);
			Debug.Log("dwarf " + actionName + " End. ");

			if (actionName == "sp-attack3-3")
			{
				Debug.Log("sp3Effect call.");
				playSound(11, 1f);
				MainControl.shakeCam();
				StartCoroutine(disableGroundCheck(0.35f , false));
				// Playing sp3bounce here is what lets OnCollisionEnter recognise the bounce. That
				// check uses IsAnimationPlaying("sp3bounce").
				animator.Play("sp3bounce");
			}

		}
		/// <summary>
		/// Adds blockhit-specific frame events before the base handler runs. Other animations and
		/// events go to the base method unchanged.
		/// </summary>
		public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
		{
			if (frameEvent.animationName == "blockhit" )
			{
				if (frameEvent.eventString == "ShieldImpact")
				{
					// Emits particle 3 at the "blockflash" locator, so the blockhit animation must
					// define that locator.
					emitParticleSystem(3, animator.GetLocator("blockflash").position, true,false);
				}
				if (frameEvent.eventString == "setInvincible")
				{
					// Two coroutines are started together when the frame fires: one for the
					// invincibility state and one for its visual effect.
					StartCoroutine(setInvincible());
					StartCoroutine(invincibleEffect());
				}
			}
			base.OnSpriteFrameStart(frameEvent);
		}

		/// <summary>
		/// Intercepts floor contact only while the sp3bounce animation plays. All other collisions,
		/// and floor contacts outside the bounce, go to the base handler.
		/// </summary>
		public override void OnCollisionEnter(Collision col)
		{
			if (col.gameObject.tag == "floor")
			{
				// Both conditions are required: the bounce animation must be playing and
				// isOnGroundChecking must return true. If either fails, the base floor handling
				// runs instead.
				if (animator.IsAnimationPlaying("sp3bounce") && isOnGroundChecking())
				{
					// Clears any leftover velocity from the bounce and switches to jumpEnd. The
					// base collision handler is skipped for this contact.
					GetComponent<Rigidbody>().velocity = Vector3.zero;
					animator.Play("jumpEnd");
				}
				else
				{
					base.OnCollisionEnter(col);
				}
			}
			else
			{
				base.OnCollisionEnter(col);
			}
			
		}
	}
