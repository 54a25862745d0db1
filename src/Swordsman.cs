/*
 * Sets up the swordsman player character's stats and move list, then adds swordsman-specific
 * reactions to animation, lerp and collision events on top of the player base class. Start calls
 * CreateData, which assigns the scalar stats and then calls initAttackData. That builds the attack
 * lists, input commands and special attacks inside characterData before base.Start runs. Positions
 * in those lists matter: dodgeAttackIdx, jumpAttackIdx and jumpAttack2Idx point at entries by
 * index, and the setup code itself indexes attackDatas and specialAttacks directly. The runtime
 * overrides match animation, action and frame-event names as plain strings, so those strings must
 * agree with the names registered in initAttackData and in the sprite data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SpriteFactory;
using CharController;
using DG.Tweening;

/// <summary>
/// Player subclass whose tuning lives entirely in characterData and a few inherited fields; the
/// overrides further down call into the base implementation for every case they do not handle
/// themselves.
/// </summary>
public class swordsman : player, initData
{
	/// <summary>
	/// Starts false; spAttack3Effect reads it to decide whether the sp3 sound plays immediately.
	/// </summary>
	bool _isSP3Preparing = false;
	/// <summary>
	/// Fills the inherited battle fields and the basic characterData stats, then hands off to
	/// initAttackData. Start calls it before base.Start, so these values are in place by the time
	/// the base start logic runs.
	/// </summary>
	public void CreateData()
	{
		// Runs before maxCombo is assigned below, so the log shows whatever value maxCombo held on
		// entry, not 4.
		print("Started. maxCombo=" + maxCombo);
		//battle data
		totalHitCountTime = 4;
		speed = 3.5f;
		// Four matches the four basic combo entries attack1 to attack4, which initAttackData adds
		// at indices 0 to 3.
		maxCombo = 4;
		getItemRange = 4.5f;
		//basic data
		characterData.level = 0;
		characterData.hp = 90;
		characterData.maxHp = 90;
		characterData.sp = 80;
		characterData.maxSp = 80;
		// initAttackData assigns spRecovery again with the same value, so changing it here alone
		// has no effect.
		characterData.spRecovery = 1;
		characterData.next = 50;
		characterData.STR = 12;
		characterData.DEF = 0;
		characterData.DEX = 0;

		// Must stay last, because initAttackData reads nothing from here but replaces the attack
		// lists wholesale.
		initAttackData();
	}

	/// <summary>
	/// Creates fresh attackDatas and specialAttacks lists before adding to them. Calling it again
	/// rebuilds the moves from scratch rather than appending duplicates. Every later index such as
	/// attackDatas[4] or specialAttacks[2] depends on the exact order of the Add calls below.
	/// </summary>
	public void initAttackData()
	{
		//combo1
		characterData.name = "Swordsman";
		characterData.inventory.maxSpace = 4;
		characterData.dodgeEnable = true;
		characterData.blockEnable = false;
		// A new list here discards any attacks loaded or added earlier, including data that
		// LoadJSON may have put into characterData.
		characterData.attackDatas = new List<AttackData>();
		characterData.specialAttacks = new List<SpecialAttack>();
		characterData.speed = 4.2f;
		characterData.dodgeSpeed = 3.55f;
		characterData.dodgeSoundVol = 2.0f;
		characterData.dodgeSoundIdx = 2;
		characterData.dodgeCostEP = 30;
		characterData.dodgeDustIdx = 1;
		characterData.dodgeDistant = new Vector3(3.2f, 0, 0);
		characterData.dodgeDustPos = new Vector3(0, -1.1f, 0);
		characterData.dodgeForce = new Vector3(7.75f, 2.75f, 5.75f);
		characterData.ep = 100;
		characterData.maxEp = 100;
		characterData.epRecovery = 33;
		characterData.epRecoveryMove = 13;
		characterData.jumpEnable = true;
		characterData.jumpDelay = 0.1f;
		characterData.jumpPowerX = 3.75f;
		characterData.jumpPowerY = 5.9f;
		characterData.jumpAttackEnable = true;
		characterData.jumpAttack2Enable = true;
		characterData.jumpAttackIdx = 5;
		characterData.jumpAttack2Idx = 6;
		characterData.antiKnockdownDEF = 1;
		characterData.runEnable = true;
		characterData.runSpeed = 1.98f;
		characterData.runCostEP = 20;
		characterData.runEndVelocity = 9.5f;
		characterData.runJumpPowerX = 5.75f;
		characterData.hitParticleIdx = 0;
		characterData.blockParticleIdx = 5;
		characterData.spCastSoundIdx = 5;
		characterData.spCastParticleIdx = 2;
		characterData.reversalParticleIdx = 2;
		characterData.spRecovery = 1;
		characterData.damageSPRecovery = 3;
		characterData.reversalEnable = true;
		characterData.reversalForce = new Vector3(2.52f, 5.35f, 0);
		// Must equal the name of the third SpecialAttack added below and the literal that spAttack
		// checks for the special call path.
		characterData.ultraAttackName = "sp-attack3";
		// Tags of the objects this character's attacks target; renaming a scene tag requires
		// changing it here too.
		characterData.targetTags = new string[] { "enemy", "boss", "breakable" };

		// Added in order, these become indices 0 to 3. Only these four pass the trailing true
		// argument, which the dodge and jump attacks leave off.
		characterData.attackDatas.Add(new AttackData("attack1", 0.15f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }, true));
		characterData.attackDatas.Add(new AttackData("attack2", 0.15f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }, true));
		characterData.attackDatas.Add(new AttackData("attack3", 0.25f, -1, new Vector3[] { new Vector3(-0.1f, -0.1f, 0) }, true));
		characterData.attackDatas.Add(new AttackData("attack4", 0.4f, -1, new Vector3[] { new Vector3(-0.3f, 1.1f, 0) }, true));
		//normal attack data
		characterData.attackDatas[0].attackForceAir = new Vector3[] { new Vector3(0.75f, 4.75f, 0) };
		characterData.attackDatas[1].attackForceAir = new Vector3[] { new Vector3(0.75f, 4.75f, 0) };
		characterData.attackDatas[2].attackForceAir = new Vector3[] { new Vector3(0.75f, 5.75f, 0) };
		// attack4 is the only basic combo hit that uses hitDown and shakes the camera. It also
		// gets the strongest ground force, 8 by 14.5.
		characterData.attackDatas[3].hitDown = true;
		characterData.attackDatas[3].attackForce = new Vector3[] { new Vector3(8, 14.5f, 0) };
		characterData.attackDatas[3].attackForceAir = new Vector3[] { new Vector3(6.95f, 12.7f, 0) };

		//sprite events
		characterData.recoverySpriteName = new string[]{
												"hit1", 
												"hit2", 
												"hitfly",
												"down",
												"getup",
												"getItem",
												"jumpEnd",
												"jump-attack2End",
												"runStop",
												"dodge"};//recovery sprite names
		characterData.ultraCancelSpriteName = new string[]{
												"hit1",
												"hit2",
												"getup",
												"jumpEnd",
												"throwItem1",
												"jump-attack2End",
												"dodge"};//animation that ultra attack can cancel them
		// Lists the sprites during which attacking is refused; down also appears in
		// recoverySpriteName above.
		characterData.unAttackSpriteName = new string[] { "down" };//can't attack sprite names
		characterData.attackAreaName = new string[] { "hit" };//attack area sprite names

		//attack status
		characterData.attackDatas[0].shakeCamWhenHit = false;
		characterData.attackDatas[1].shakeCamWhenHit = false;
		characterData.attackDatas[2].shakeCamWhenHit = false;
		characterData.attackDatas[3].shakeCamWhenHit = true;

		characterData.attackDatas[0].damage = 0.55f;
		characterData.attackDatas[1].damage = 0.55f;
		characterData.attackDatas[2].damage = 0.85f;
		characterData.attackDatas[3].damage = 1.1f;

		characterData.attackDatas[0].damageAir = 0.5f;
		characterData.attackDatas[1].damageAir = 0.5f;
		characterData.attackDatas[2].damageAir = 0.75f;
		characterData.attackDatas[3].damageAir = 0.85f;

		// attack3 and attack4 list two cast sound indices each, while attack1 and attack2 list
		// one.
		characterData.attackDatas[0].castSoundIdx = new int[] { 0 };
		characterData.attackDatas[0].hitSoundIdx = new int[] { 1 };
		characterData.attackDatas[0].castSoundVol = 0.5f;
		characterData.attackDatas[0].hitSoundVol = 0.3f;

		// attackDatas[1] sets no castSoundVol, so it keeps the constructor's value instead of
		// attack1's 0.5.
		characterData.attackDatas[1].castSoundIdx = new int[] { 0 };
		characterData.attackDatas[1].hitSoundIdx = new int[] { 1 };
		characterData.attackDatas[1].hitSoundVol = 0.3f;

		characterData.attackDatas[2].castSoundIdx = new int[] { 0, 9 };
		characterData.attackDatas[2].hitSoundIdx = new int[] { 1 };
		characterData.attackDatas[2].castSoundVol = 2.0f;
		characterData.attackDatas[2].hitSoundVol = 0.3f;

		characterData.attackDatas[3].castSoundIdx = new int[] { 2, 10 };
		characterData.attackDatas[3].hitSoundIdx = new int[] { 3 };
		characterData.attackDatas[3].castSoundVol = 2.0f;
		characterData.attackDatas[3].hitSoundVol = 0.7f;

		// Only attack3 and attack4 set antiForceFreezeTime and knockBackPower among the basic
		// combo; attack1 and attack2 keep the defaults.
		characterData.attackDatas[2].antiForceFreezeTime = 0.2f;
		characterData.attackDatas[2].knockBackPower = 15;
		characterData.attackDatas[3].antiForceFreezeTime = 0.5f;
		characterData.attackDatas[3].hitChecking = 1.0f;
		characterData.attackDatas[3].knockBackPower = 25;

		//dodge attack
		characterData.dodgeAttackIdx = 4;
		// The move vector of 8.5 by 1.75 carries the character forward and slightly up during the
		// dodge attack. isBasicCombo is set false below so it stays out of the normal combo.
		characterData.attackDatas.Add(new AttackData("dodge-attack", 0.25f, -1, new Vector3[] { new Vector3(-0.3f, 0.7f, 0) }));

		characterData.attackDatas[4].attackForce = new Vector3[] { new Vector3(10.8f, 6.6f, 0) };
		characterData.attackDatas[4].attackForceAir = new Vector3[] { new Vector3(9.5f, 6.3f, 0) };
		characterData.attackDatas[4].attackForceBlock = new Vector3[] { new Vector3(6.7f, 0) };
		characterData.attackDatas[4].move = new Vector3(8.5f, 1.75f, 0);
		characterData.attackDatas[4].hitDown = true;
		characterData.attackDatas[4].shakeCamWhenHit = false;
		characterData.attackDatas[4].emitDust = true;
		characterData.attackDatas[4].isBasicCombo = false;
		characterData.attackDatas[4].edgeBouncing = false;
		characterData.attackDatas[4].edgeBounceTime = 1;

		characterData.attackDatas[4].damage = 0.8f;
		characterData.attackDatas[4].damageAir = 0.65f;

		characterData.attackDatas[4].castSoundIdx = new int[] { 0, 13 };
		characterData.attackDatas[4].castSoundVol = 2.5f;
		characterData.attackDatas[4].hitSoundIdx = new int[] { 4 };
		characterData.attackDatas[4].knockBackPower = 30;
		characterData.attackDatas[4].antiForceFreezeTime = 0.35f;

		// Becomes index 5, which jumpAttackIdx refers to. Its block force, 16.7, is much larger
		// than the dodge attack's 6.7 despite identical hit forces.
		characterData.attackDatas.Add(new AttackData("jump-attack1", 0.35f, -1, new Vector3[] { new Vector3(-0.3f, 0.7f, 0) }));
		characterData.attackDatas[5].attackForce = new Vector3[] { new Vector3(10.8f, 6.6f, 0) };
		characterData.attackDatas[5].attackForceAir = new Vector3[] { new Vector3(9.5f, 6.3f, 0) };
		characterData.attackDatas[5].attackForceBlock = new Vector3[] { new Vector3(16.7f, 0) };
		characterData.attackDatas[5].hitDown = true;
		characterData.attackDatas[5].shakeCamWhenHit = false;
		characterData.attackDatas[5].emitDust = false;
		characterData.attackDatas[5].isBasicCombo = false;
		characterData.attackDatas[5].edgeBouncing = false;
		characterData.attackDatas[5].edgeBounceTime = 1;

		characterData.attackDatas[5].damage = 0.6f;
		characterData.attackDatas[5].damageAir = 0.5f;

		characterData.attackDatas[5].castSoundIdx = new int[] { 2, 10 };
		characterData.attackDatas[5].hitSoundIdx = new int[] { 3 };
		characterData.attackDatas[5].castSoundVol = 2.3f;
		characterData.attackDatas[5].knockBackPower = 25;
		characterData.attackDatas[5].antiForceFreezeTime = 0.5f;

		// Becomes index 6, which jumpAttack2Idx refers to. Its strongly downward move pairs with
		// OnCollisionEnter, which waits for the floor contact while this animation plays and then
		// switches to jump-attack2End.
		characterData.attackDatas.Add(new AttackData("jump-attack2", 0.1f, -1, new Vector3[] { new Vector3(-0.3f, 0.7f, 0) }));
		characterData.attackDatas[6].attackForce = new Vector3[] { new Vector3(1.8f, 18f, 0) };
		characterData.attackDatas[6].attackForceAir = new Vector3[] { new Vector3(1.2f, 14.75f, 0) };
		characterData.attackDatas[6].attackForceBlock = new Vector3[] { new Vector3(12.7f, 0) };
		// With a moveDelay of 0.5, the downward move of -30 starts after the hold frames.
		// OnSpriteFrameStart sets an upward velocity of 4 at the jump-attack2Hold frame event.
		characterData.attackDatas[6].move = new Vector3(0, -30, 0);
		characterData.attackDatas[6].moveEase = easeType.velocity;
		characterData.attackDatas[6].moveDelay = 0.5f;
		characterData.attackDatas[6].hitDown = true;
		characterData.attackDatas[6].shakeCamWhenHit = false;
		characterData.attackDatas[6].emitDust = false;
		characterData.attackDatas[6].isBasicCombo = false;
		characterData.attackDatas[6].edgeBouncing = false;
		characterData.attackDatas[6].edgeBounceTime = 1;

		characterData.attackDatas[6].damage = 0.35f;
		characterData.attackDatas[6].damageAir = 0.35f;

		characterData.attackDatas[6].castSoundIdx = new int[] { 12 };
		characterData.attackDatas[6].hitSoundIdx = new int[] { 4 };
		characterData.attackDatas[6].castSoundVol = 2.5f;
		characterData.attackDatas[6].knockBackPower = 15;
		characterData.attackDatas[6].antiForceFreezeTime = 0.42f;

		// Each entry maps an input sequence to an animation name. Entries sharing a name differ
		// only in direction, so the same move triggers whichever way the character faces.
		characterData.commandList = new List<specialMoveInput>();
		//run
		characterData.commandList.Add(new specialMoveInput("Run", "run", 0.8f, 0, new inputKey[] { inputKey.right, inputKey.right}));
		characterData.commandList.Add(new specialMoveInput("Run", "run", 0.8f, 0, new inputKey[] { inputKey.left, inputKey.left }));
		//sp-attack
		characterData.commandList.Add(new specialMoveInput("Special Attack 2", "sp-attack2", 1.0f, 4, new inputKey[] { inputKey.down, inputKey.up, inputKey.attack }));
		characterData.commandList.Add(new specialMoveInput("Special Attack 1", "sp-attack1", 0.45f, 1, new inputKey[] { inputKey.down, inputKey.right, inputKey.attack }));
		characterData.commandList.Add(new specialMoveInput("Special Attack 1", "sp-attack1", 0.45f, 1, new inputKey[] { inputKey.down, inputKey.left, inputKey.attack }));
		//special attack
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));//empty sp(normal move)
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 0));//empty sp(normal move)
		characterData.specialAttacks.Add(new SpecialAttack("sp-attack3", 35));//sp
		//cooldown
		characterData.specialAttacks[0].coolDownTime = 2;
		characterData.specialAttacks[0].castSPEffect = false;
		characterData.specialAttacks[1].coolDownTime = 2;
		characterData.specialAttacks[1].castSPEffect = false;
		characterData.specialAttacks[2].coolDownTime = 2;
		characterData.specialAttacks[2].castSPEffect = true;
		characterData.specialAttacks[2].ultraCancel = true;
		//special/ultra attack:art of sword sp1
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1-1", 0.15f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
		characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1-2", 0.15f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));

		characterData.specialAttacks[0].attackDatas[0].move = new Vector3(1, 0, 0);
		characterData.specialAttacks[0].attackDatas[0].moveSpeed = 5.85f;
		characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] { new Vector3(5, 0, 0) };
		characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(1.95f, 5, 0) };
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(5, 0, 0) };
		characterData.specialAttacks[0].attackDatas[0].moveOffset = 0.05f;
		characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.15f;
		characterData.specialAttacks[0].attackDatas[0].damage = 0.5f;
		characterData.specialAttacks[0].attackDatas[0].damageAir = 0.4f;
		characterData.specialAttacks[0].attackDatas[0].knockBackPower = 5;
		characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[] { 0 };
		characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[] { 1 };
		characterData.specialAttacks[0].attackDatas[0].hitSoundVol = 0.7f;
		// The first hit leaves setGrounded false and the second sets it true, so the finishing hit
		// of sp-attack1 is the one that grounds.
		characterData.specialAttacks[0].attackDatas[0].setGrounded = false;
		characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = false;
		characterData.specialAttacks[0].attackDatas[0].emitDust = true;
		characterData.specialAttacks[0].attackDatas[0].createObject = true;
		characterData.specialAttacks[0].attackDatas[0].createObjectName = "sp1-slash1";
		characterData.specialAttacks[0].attackDatas[0].createObjectDelay = 0.02f;
		characterData.specialAttacks[0].attackDatas[0].createObjectLifeTime = 1.32f;
		characterData.specialAttacks[0].attackDatas[0].createObjectOffset = new Vector3(2.7f, 0.45f, 0);
		characterData.specialAttacks[0].attackDatas[0].createObjectType = CreateObjectType.sprite;
		characterData.specialAttacks[0].attackDatas[0].createObjectAttackType = ObjectAttackType.simple;
		characterData.specialAttacks[0].attackDatas[0].createObjectUseLocator = false;
		characterData.specialAttacks[0].attackDatas[0].createObjectUseLocatorRotation = false;
		
		// The second hit moves further, 1.2 against 1, adds hitDown and camera shake, and roughly
		// doubles the launch force compared with the first hit.
		characterData.specialAttacks[0].attackDatas[1].move = new Vector3(1.2f, 0, 0);
		characterData.specialAttacks[0].attackDatas[1].moveSpeed = 5.25f;
		characterData.specialAttacks[0].attackDatas[1].attackForce = new Vector3[] { new Vector3(7.75f, 10.0f, 0) };
		characterData.specialAttacks[0].attackDatas[1].attackForceAir = new Vector3[] { new Vector3(2.35f, 12.75f, 0) };
		characterData.specialAttacks[0].attackDatas[1].attackForceBlock = new Vector3[] { new Vector3(10.0f, 0) };
		characterData.specialAttacks[0].attackDatas[1].hitDown = true;
		characterData.specialAttacks[0].attackDatas[1].hitFreezeTime = 0.15f;
		characterData.specialAttacks[0].attackDatas[1].damage = 0.8f;
		characterData.specialAttacks[0].attackDatas[1].damageAir = 0.65f;
		characterData.specialAttacks[0].attackDatas[1].castSoundIdx = new int[] { 0 };
		characterData.specialAttacks[0].attackDatas[1].hitSoundIdx = new int[] { 1 };
		characterData.specialAttacks[0].attackDatas[1].hitSoundVol = 0.7f;
		characterData.specialAttacks[0].attackDatas[1].setGrounded = true;
		characterData.specialAttacks[0].attackDatas[1].shakeCamWhenHit = true;
		characterData.specialAttacks[0].attackDatas[1].edgeBouncing = false;
		characterData.specialAttacks[0].attackDatas[1].edgeBounceTime = 1;
		characterData.specialAttacks[0].attackDatas[1].knockBackPower = 5;
		characterData.specialAttacks[0].attackDatas[1].createObject = true;
		characterData.specialAttacks[0].attackDatas[1].createObjectName = "sp1-slash2";
		characterData.specialAttacks[0].attackDatas[1].createObjectDelay = 0.05f;
		characterData.specialAttacks[0].attackDatas[1].createObjectLifeTime = 1.30f;
		characterData.specialAttacks[0].attackDatas[1].createObjectOffset = new Vector3(2.7f, 0.3f, 0);
		characterData.specialAttacks[0].attackDatas[1].createObjectType = CreateObjectType.sprite;
		characterData.specialAttacks[0].attackDatas[1].createObjectAttackType = ObjectAttackType.simple;
		characterData.specialAttacks[0].attackDatas[1].createObjectUseLocator = false;
		characterData.specialAttacks[0].attackDatas[1].createObjectUseLocatorRotation = false;

		// sp-attack2 uses an AttackData constructor overload without the -1 argument for all four
		// of its hits.
		characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-1", 0.1f, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
		characterData.specialAttacks[1].attackDatas[0].attackForce = new Vector3[] { new Vector3(15f, 0f, 0) };
		characterData.specialAttacks[1].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(6f, 5f, 0) };
		characterData.specialAttacks[1].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(10.0f, 0) };
		characterData.specialAttacks[1].attackDatas[0].move = new Vector3(2.95f, 0, 0);
		characterData.specialAttacks[1].attackDatas[0].moveSpeed = 4.5f;
		characterData.specialAttacks[1].attackDatas[0].hitDown = false;
		characterData.specialAttacks[1].attackDatas[0].damage = 0.3f;
		characterData.specialAttacks[1].attackDatas[0].damageAir = 0.38f;
		characterData.specialAttacks[1].attackDatas[0].castSoundIdx = new int[] { 2, 11 };
		characterData.specialAttacks[1].attackDatas[0].hitSoundIdx = new int[] { 1 };
		characterData.specialAttacks[1].attackDatas[0].hitSoundVol = 0.5f;
		characterData.specialAttacks[1].attackDatas[0].castSoundVol = 2.5f;
		characterData.specialAttacks[1].attackDatas[0].shakeCamWhenHit = false;
		characterData.specialAttacks[1].attackDatas[0].emitDust = true;
		characterData.specialAttacks[1].attackDatas[0].knockBackPower = 15;
		// OnLerpEnd matches this exact action name to set the rigidbody back to non-kinematic.
		// Renaming the hit requires changing that string too.
		characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-2", 0.1f, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
		characterData.specialAttacks[1].attackDatas[1].attackForce = new Vector3[] { new Vector3(12f, 0f, 0) };
		characterData.specialAttacks[1].attackDatas[1].attackForceAir = new Vector3[] { new Vector3(4f, 7f, 0) };
		characterData.specialAttacks[1].attackDatas[1].attackForceBlock = new Vector3[] { new Vector3(10.0f, 0) };
		// This hit moves 2.4 up; OnCollisionEnter's sp-attack2 branch handles the landing that
		// follows.
		characterData.specialAttacks[1].attackDatas[1].move = new Vector3(0.3f, 2.4f, 0);
		characterData.specialAttacks[1].attackDatas[1].moveSpeed = 4f;
		characterData.specialAttacks[1].attackDatas[1].setGrounded = false;
		characterData.specialAttacks[1].attackDatas[1].damage = 0.3f;
		characterData.specialAttacks[1].attackDatas[1].damageAir = 0.38f;
		characterData.specialAttacks[1].attackDatas[1].hitSoundIdx = new int[] { 1 };
		characterData.specialAttacks[1].attackDatas[1].hitSoundVol = 0.5f;
		characterData.specialAttacks[1].attackDatas[1].shakeCamWhenHit = false;
		characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-3", 0.1f, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
		characterData.specialAttacks[1].attackDatas[2].attackForce = new Vector3[] { new Vector3(8f, 0f, 0) };
		characterData.specialAttacks[1].attackDatas[2].attackForceAir = new Vector3[] { new Vector3(4f, 8f, 0) };
		characterData.specialAttacks[1].attackDatas[2].attackForceBlock = new Vector3[] { new Vector3(10.0f, 0) };
		characterData.specialAttacks[1].attackDatas[2].damage = 0.3f;
		characterData.specialAttacks[1].attackDatas[2].damageAir = 0.38f;
		characterData.specialAttacks[1].attackDatas[2].hitSoundIdx = new int[] { 1 };
		characterData.specialAttacks[1].attackDatas[2].hitSoundVol = 0.5f;
		characterData.specialAttacks[1].attackDatas[2].shakeCamWhenHit = true;
		// The last sp-attack2 hit launches nearly straight up, 3 by 18. It shares hitChecking of
		// 1.15 with the sp-attack3 finishers.
		characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-4", 0.5f, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
		characterData.specialAttacks[1].attackDatas[3].attackForce = new Vector3[] { new Vector3(3f, 18f, 0) };
		characterData.specialAttacks[1].attackDatas[3].attackForceAir = new Vector3[] { new Vector3(3f, 18.5f, 0) };
		characterData.specialAttacks[1].attackDatas[3].attackForceBlock = new Vector3[] { new Vector3(10.0f, 0) };
		characterData.specialAttacks[1].attackDatas[3].damage = 0.9f;
		characterData.specialAttacks[1].attackDatas[3].damageAir = 1.0f;
		characterData.specialAttacks[1].attackDatas[3].hitChecking = 1.15f;
		characterData.specialAttacks[1].attackDatas[3].hitSoundIdx = new int[] { 3 };
		characterData.specialAttacks[1].attackDatas[3].hitSoundVol = 0.5f;
		characterData.specialAttacks[1].attackDatas[3].shakeCamWhenHit = true;
		characterData.specialAttacks[1].attackDatas[3].hitDown = true;
		characterData.specialAttacks[1].attackDatas[3].setGrounded = false;
		// sp-attack3 has four entries. The last two, 3-3 and 3-3b, are mirror twins whose forces
		// differ only in the sign of x.
		characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3-1", 0.2f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
		characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3-2", 0.2f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
		characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3-3", 0.5f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
		characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3-3b", 0.5f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));

		characterData.specialAttacks[2].attackDatas[0].attackForce = new Vector3[] { new Vector3(8, 0, 0) };
		// Assigns the same array object, not a copy. Changing an element of attackForce later
		// therefore also changes attackForceAir for this hit, and the same holds for the other
		// three sp-attack3 hits.
		characterData.specialAttacks[2].attackDatas[0].attackForceAir = characterData.specialAttacks[2].attackDatas[0].attackForce;
		characterData.specialAttacks[2].attackDatas[0].move = new Vector3(0, 0, 0);
		characterData.specialAttacks[2].attackDatas[0].hitSoundIdx = new int[] { 4 };
		characterData.specialAttacks[2].attackDatas[0].moveSpeed = 4;
		characterData.specialAttacks[2].attackDatas[0].hitFreezeTime = 0.1f;
		characterData.specialAttacks[2].attackDatas[0].damage = 0.5f;
		characterData.specialAttacks[2].attackDatas[0].damageAir = 0.6f;
		characterData.specialAttacks[2].attackDatas[0].knockBackPower = 5;
		characterData.specialAttacks[2].attackDatas[0].castSoundIdx = new int[] { 12 };
		characterData.specialAttacks[2].attackDatas[0].castSoundVol = 2.5f;
		characterData.specialAttacks[2].attackDatas[0].setGrounded = false;
		characterData.specialAttacks[2].attackDatas[0].emitDust = true;
		characterData.specialAttacks[2].attackDatas[0].shakeCamWhenHit = true;
		characterData.specialAttacks[2].attackDatas[0].pauseParticleWhenHit = true;

		characterData.specialAttacks[2].attackDatas[1].attackForce = new Vector3[] { new Vector3(6, 0, 0) };
		characterData.specialAttacks[2].attackDatas[1].attackForceAir = characterData.specialAttacks[2].attackDatas[1].attackForce;
		characterData.specialAttacks[2].attackDatas[1].move = new Vector3(0, 0, 0);
		characterData.specialAttacks[2].attackDatas[1].moveSpeed = 0;
		characterData.specialAttacks[2].attackDatas[1].castSoundIdx = new int[] { 0 };
		characterData.specialAttacks[2].attackDatas[1].hitSoundIdx = new int[] { 4 };
		characterData.specialAttacks[2].attackDatas[1].hitFreezeTime = 0.1f;
		characterData.specialAttacks[2].attackDatas[1].damage = 0.5f;
		characterData.specialAttacks[2].attackDatas[1].damageAir = 0.6f;
		characterData.specialAttacks[2].attackDatas[1].knockBackPower = 5;
		characterData.specialAttacks[2].attackDatas[1].shakeCamWhenHit = true;
		characterData.specialAttacks[2].attackDatas[1].pauseParticleWhenHit = true;

		// The finishers deal the highest damage in the kit, 1.1 both grounded and airborne, along
		// with knockBackPower 45 and a 0.4 hit freeze.
		characterData.specialAttacks[2].attackDatas[2].attackForce = new Vector3[] { new Vector3(0.15f, 15.5f, 0) };
		characterData.specialAttacks[2].attackDatas[2].attackForceAir = characterData.specialAttacks[2].attackDatas[2].attackForce;
		characterData.specialAttacks[2].attackDatas[2].attackForceBlock = new Vector3[] { new Vector3(9.0f, 0) };
		characterData.specialAttacks[2].attackDatas[2].hitDown = true;
		characterData.specialAttacks[2].attackDatas[2].damage = 1.1f;
		characterData.specialAttacks[2].attackDatas[2].damageAir = 1.1f;
		characterData.specialAttacks[2].attackDatas[2].hitFreezeTime = 0.4f;
		characterData.specialAttacks[2].attackDatas[2].hitChecking = 1.15f;
		characterData.specialAttacks[2].attackDatas[2].move = new Vector3(0, 0, 0);
		characterData.specialAttacks[2].attackDatas[2].moveSpeed = 0;
		characterData.specialAttacks[2].attackDatas[2].moveOffset = 0.15f;
		characterData.specialAttacks[2].attackDatas[2].hitSoundIdx = new int[] { 4 };
		characterData.specialAttacks[2].attackDatas[2].setGrounded = true;
		characterData.specialAttacks[2].attackDatas[2].shakeCamWhenHit = true;
		characterData.specialAttacks[2].attackDatas[2].pauseParticleWhenHit = true;
		characterData.specialAttacks[2].attackDatas[2].knockBackPower = 45;

		// Mirror of the previous finisher: x force -0.15 against 0.15 and block force -9 against
		// 9; every other setting is identical.
		characterData.specialAttacks[2].attackDatas[3].attackForce = new Vector3[] { new Vector3(-0.15f, 15.5f, 0) };
		characterData.specialAttacks[2].attackDatas[3].attackForceAir = characterData.specialAttacks[2].attackDatas[3].attackForce;
		characterData.specialAttacks[2].attackDatas[3].attackForceBlock = new Vector3[] { new Vector3(-9.0f, 0) };
		characterData.specialAttacks[2].attackDatas[3].hitDown = true;
		characterData.specialAttacks[2].attackDatas[3].damage = 1.1f;
		characterData.specialAttacks[2].attackDatas[3].damageAir = 1.1f;
		characterData.specialAttacks[2].attackDatas[3].hitFreezeTime = 0.4f;
		characterData.specialAttacks[2].attackDatas[3].hitChecking = 1.15f;
		characterData.specialAttacks[2].attackDatas[3].move = new Vector3(0, 0, 0);
		characterData.specialAttacks[2].attackDatas[3].moveSpeed = 0;
		characterData.specialAttacks[2].attackDatas[3].moveOffset = 0.15f;
		characterData.specialAttacks[2].attackDatas[3].hitSoundIdx = new int[] { 4 };
		characterData.specialAttacks[2].attackDatas[3].setGrounded = true;
		characterData.specialAttacks[2].attackDatas[3].shakeCamWhenHit = true;
		characterData.specialAttacks[2].attackDatas[3].pauseParticleWhenHit = true;
		characterData.specialAttacks[2].attackDatas[3].knockBackPower = 45;

		// Runs after all per-attack settings, so it replaces every hitSoundVol assigned above
		// (0.3, 0.7) with 0.7 for all seven basic, dodge and jump attacks. Any new per-attack
		// hitSoundVol must be set after this loop to take effect.
		foreach (AttackData attackData in characterData.attackDatas)
		{
			attackData.hitSoundVol = 0.7f;
			attackData.blockSoundIdx = 7;
			attackData.blockSoundVol = 1.0f;
			attackData.breakSoundIdx = 8;
			attackData.breakSoundVol = 1.5f;
		}
		// Same pattern for every special-attack hit: hitSoundVol becomes 1.0, overriding the 0.7
		// and 0.5 set above, and the break sound is louder here at 2 than for normal attacks at
		// 1.5.
		foreach (SpecialAttack sp in characterData.specialAttacks)
		{
			foreach (AttackData attackData in sp.attackDatas)
			{
				attackData.hitSoundVol = 1.0f;
				attackData.blockSoundIdx = 7;
				attackData.blockSoundVol = 1.0f;
				attackData.breakSoundIdx = 8;
				attackData.breakSoundVol = 2f;
			}
		}

		//attributes saving
		characterData.saveMode = SaveFileMode.text;
	}

	/// <summary>
	/// The order is required: CreateData fills characterData first, so the base start code sees the
	/// swordsman values rather than empty lists.
	/// </summary>
	public override void Start()
	{
		CreateData();
		base.Start();
	}

	/// <summary>
	/// Save, load and delete all use the same file name, so renaming it in one place and not the
	/// others breaks round trips.
	/// </summary>
	public override void SaveJSON()
	{
		characterData.saveJSON("Swordsman.json");
	}

	public override void LoadJSON()
	{
		// Replaces the whole characterData reference with the loaded object, discarding the values
		// CreateData built unless the file holds them.
		characterData = characterData.loadJSON("Swordsman.json");
	}

	public override void DeleteData()
	{
		characterData.deleteFile("Swordsman.json");
	}

	/// <summary>
	/// Routes an sp-attack3 request through the two-argument base overload with 0.15 only when that
	/// animation is not already playing, the character is not recovering, and the skill is not
	/// cooling down. All other names, and sp-attack3 requests failing any check, use the
	/// one-argument overload, which does its own handling.
	/// </summary>
	public override void spAttack(string spName)
	{
		if (spName == "sp-attack3" && !animator.IsAnimationPlaying("sp-attack3") && !isRecoverying()
			&& !characterData.isSkillCoolingDown("sp-attack3"))
		{
			base.spAttack(spName, 0.15f);
		}
		else
		{
			base.spAttack(spName);
		}
	}

	#region Animator Event
	/// <summary>
	/// Runs for every lerp end. Only sp-attack2-2 gets extra work, and it happens before the base
	/// handler so that base logic sees the rigidbody already non-kinematic.
	/// </summary>
	public override void OnLerpEnd(string actionName, int lerpIdx)
	{
		if (actionName == "sp-attack2-2")
		{
			Rigidbody.isKinematic = false;
		}
		base.OnLerpEnd(actionName, lerpIdx);
		// Logs each lerp end for every action, not only sp-attack2-2.
		Debug.Log("sword " + actionName + " End. ");
	}
	/// <summary>
	/// Intercepts floor contacts only for jump-attack2 and sp-attack2. In those two cases
	/// base.OnCollisionEnter is not called at all, so base floor handling is skipped.
	/// </summary>
	public override void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "floor")
		{
			if (animator.IsAnimationPlaying("jump-attack2"))
			{
				// Landing from jump-attack2 zeroes the velocity, clears the jump state, and plays
				// the end animation with a sound and a camera shake.
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				setJumpingFalse();
				animator.Play("jump-attack2End");
				playSound(6, 1);
				MainControl.shakeCam();
			}
			else if (animator.IsAnimationPlaying("sp-attack2"))
			{
				// A floor hit during sp-attack2 counts only near the end of the clip. With 20
				// frames, frame indices 16 to 19 land the character, while earlier contact is
				// ignored and neither lands nor reaches the base handler.
				int[] frameCounts = animator.GetAnimationFrameCounts();
				if (animator.currentFrameIndex >= frameCounts[animator.currentAnimationIndex] - 4)
				{
					GetComponent<Rigidbody>().velocity = Vector3.zero;
					animator.Play("jumpEnd");
				}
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
	/// <summary>
	/// The base handler runs first for every frame event, and the swordsman-specific strings are
	/// then checked independently. A single event string can therefore trigger at most one of these
	/// branches.
	/// </summary>
	public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
	{
		base.OnSpriteFrameStart(frameEvent);
		if (frameEvent.eventString == "jump-attack2Hold")
		{
			// Overwrites the whole velocity, so any horizontal motion is cleared during the hold,
			// and the character drifts up at 4.
			GetComponent<Rigidbody>().velocity = new Vector3(0, 4f, 0);
		}
		if (frameEvent.eventString == "sp3Voice")
		{
			playSound(12, 2.5f);
		}
		if (frameEvent.eventString == "spExplode")
		{
			// The particle is placed 1.77 below the character's position. childEffect is only
			// replaced when emitParticleSystem returns an object, so a null result keeps the
			// previous value.
			GameObject pNode = emitParticleSystem(4,
				new Vector3(transform.position.x, transform.position.y - 1.77f, transform.position.z),
				true, false);
			playSound(6, 1f);
			MainControl.shakeCam();
			if (pNode != null)
			{
				childEffect = pNode.GetComponent<ParticleSystem>();
			}
		}
		if (frameEvent.eventString == "playFalling")
		{
			// Switches the animation directly from a frame event, bypassing the other state checks
			// in this class.
			animator.Play("falling");
		}
	}

   /// <summary>
   /// Coroutine that must be started with StartCoroutine to run. The sound plays unless
   /// _isSP3Preparing is true and the sp-attack3 state checks fail; while the flag is false, as it
   /// starts, the sound always plays.
   /// </summary>
   IEnumerator spAttack3Effect()
   {
		if (!_isSP3Preparing || (!isRecoverying() && isSPAttacking() && animator.IsAnimationPlaying("sp-attack3")))
		{
				playSound(12, 2.5f);
		}
		// Suspends for half a second of scaled game time before re-checking the sp-attack3 state
		// with the stricter condition below.
		yield return new WaitForSeconds(0.5f);
		if (_isSP3Preparing && !isRecoverying() && isSPAttacking() && animator.IsAnimationPlaying("sp-attack3"))
		{
		}
	}
	#endregion
}
