/*
 * Builds the monk player character. It fills the inherited characterData with fixed stats and
 * movement tuning, normal attacks, input commands and three special attacks, then hooks sprite
 * frame events and lerp ends to add special-attack sounds, camera shake and an explosion particle.
 * Start runs CreateData before the base start-up, and CreateData ends with initAttackData, so all
 * values are written before base.Start runs. Attacks are addressed by list position, so the order
 * of the Add calls is part of the data. Save, load and delete all use the Monk.json file name.
 */
using System.Collections.Generic;
using UnityEngine;
using SpriteFactory;
using DG.Tweening;
using CharController;

public class monk : player, initData
{

    //override initialize
    public override void Start()
    {
        // Order matters here: the monk's data is written before base.Start runs, so the base
        // start-up works with these values rather than earlier ones.
        CreateData();
        base.Start();
    }

    public override void OnGUI()
    {
        base.OnGUI();

    }

    /// <summary>
    /// Writes the base numbers, then hands off to initAttackData. That method runs last, so it wins
    /// wherever both set a field: speed stays 4.5, but spRecovery ends at 1.2, not 2.
    /// </summary>
    public void CreateData()
    {
        // A maxCombo of 5 matches the five basic combo entries that initAttackData adds at indices
        // 0 to 4.
        maxCombo = 5;
        getItemRange = 4.5f;

        characterData.speed = 4.5f;
        characterData.level = 0;
        // hp starts equal to maxHp and sp equal to maxSp, so the character begins at full values.
        characterData.hp = 87;
        characterData.maxHp = 87;
        characterData.sp = 80;
        characterData.maxSp = 80;
        characterData.spRecovery = 2;
        characterData.next = 50;
        characterData.STR = 10;
        characterData.DEF = 0;
        characterData.DEX = 0;

        initAttackData();
    }

    /// <summary>
    /// Rebuilds the attack tables from scratch. attackDatas, specialAttacks and later commandList
    /// get new lists, so calling this again replaces the earlier entries instead of adding
    /// duplicates.
    /// </summary>
    public void initAttackData()
    {
        characterData.name = "Monk";
        characterData.inventory.maxSpace = 4;

        characterData.dodgeEnable = true;
        characterData.blockEnable = false;

        characterData.attackDatas = new List<AttackData>();
        characterData.specialAttacks = new List<SpecialAttack>();
        characterData.speed = 4.5f;
        characterData.spRecovery = 1.2f;
        characterData.damageSPRecovery = 2f;

        characterData.dodgeSpeed = 3.55f;
        characterData.dodgeSoundVol = 2f;
        characterData.dodgeCostEP = 25f;
        characterData.dodgeDustIdx = 1;
        characterData.dodgeDistant = new Vector3(3.0f, 0, 0);
        characterData.dodgeDustPos = new Vector3(0, -1.1f, 0);
        characterData.dodgeForce = new Vector3(7.75f, 2.0f, 4.75f);

        // With maxEp at 100, dodgeCostEP 25 and runCostEP 20 are a quarter and a fifth of the
        // pool.
        characterData.ep = 100;
        characterData.maxEp = 100;
        characterData.epRecovery = 34f;
        characterData.epRecoveryMove = 17f;


        characterData.jumpEnable = true;
        characterData.jumpDelay = 0.06f;
        characterData.jumpPowerX = 4.27f;
        characterData.jumpPowerY = 6.32f;
        characterData.jumpAttackEnable = true;
        characterData.jumpAttack2Enable = true;
        // These indices point into attackDatas: 5 and 6 are jump-attack1 and jump-attack2, which
        // are appended after the five combo attacks.
        characterData.jumpAttackIdx = 5;
        characterData.jumpAttack2Idx = 6;

        characterData.dodgeSoundIdx = 6;

        characterData.antiKnockdownDEF = 1;

        characterData.runEnable = true;
        characterData.runSpeed = 2.09f;
        characterData.runCostEP = 20f;
        characterData.runEndVelocity = 9.85f;
        characterData.runJumpPowerX = 6.25f;

        characterData.hitParticleIdx = 0;
        characterData.blockParticleIdx = 3;
 
        characterData.spCastSoundIdx = 7;
        characterData.spCastParticleIdx = 2;
        characterData.reversalParticleIdx = 2;
        characterData.reversalEnable = true;
        characterData.reversalForce = new Vector3(2.52f, 5.35f, 0.0f);

        // This is the same name as specialAttacks[0], the only special attack marked ultraCancel
        // and castSPEffect.
        characterData.ultraAttackName = "sp-attack1";

        characterData.targetTags = new string[] { "enemy", "boss", "breakable" };

        //attacks

        //attack1
        characterData.attackDatas.Add(new AttackData("attack1", 0.07f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }, true));
        //attack2
        characterData.attackDatas.Add(new AttackData("attack2", 0.07f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }, true));
        //attack3
        characterData.attackDatas.Add(new AttackData("attack3", 0.1f, -1, new Vector3[] { new Vector3(-0.1f, 0.9f, 0) }, true));
        //attack4
        characterData.attackDatas.Add(new AttackData("attack4", 0.1f, -1, new Vector3[] { new Vector3(-0.3f, 1.3f, 0) }, true));
        //attack5
        characterData.attackDatas.Add(new AttackData("attack5", 0.45f, -1, new Vector3[] { new Vector3(-0.3f, 1.0f, 0) }, true));


        // Indices 0 to 4 are attack1 to attack5, added just above in that order. Every setting
        // below addresses them by position, so inserting an entry earlier would shift them all.
        // Air forces rise through the combo: 3.75, 3.75, 5.25, 6.5 upward.
        characterData.attackDatas[0].attackForceAir = new Vector3[] { new Vector3(0.75f, 3.75f, 0) };
        characterData.attackDatas[1].attackForceAir = new Vector3[] { new Vector3(0.75f, 3.75f, 0) };
        characterData.attackDatas[2].attackForceAir = new Vector3[] { new Vector3(0.75f, 5.25f, 0) };
        characterData.attackDatas[3].attackForceAir = new Vector3[] {new Vector3(0.75f, 6.5f, 0) };
        // Only the finisher, index 4, sets hitDown and a ground attackForce, and it has the
        // largest combo forces: 9 by 14.5 on the ground and 7.75 by 12.8 in the air.
        characterData.attackDatas[4].hitDown = true;
        characterData.attackDatas[4].attackForce = new Vector3[] { new Vector3(9.0f, 14.5f, 0) };
        characterData.attackDatas[4].attackForceAir = new Vector3[] { new Vector3(7.75f, 12.8f, 0) };

        // Some names appear in more than one list. hit1, hit2, getup, jumpEnd and dodge are in
        // both the recovery and ultra-cancel lists, and down is in both the recovery and un-attack
        // lists.
        characterData.recoverySpriteName = new string[] { "hit1", "hit2", "hitfly", "down", "getup", "getItem", "jumpEnd","runStop","dodge" };
        characterData.ultraCancelSpriteName = new string[] { "hit1", "hit2", "getup", "throwItem1", "jumpEnd", "dodge" };
        characterData.unAttackSpriteName = new string[] { "down" };
        characterData.attackAreaName = new string[] { "hit" };


        characterData.attackDatas[0].shakeCamWhenHit = false;
        characterData.attackDatas[1].shakeCamWhenHit = false;
        characterData.attackDatas[2].shakeCamWhenHit = false;
        characterData.attackDatas[3].shakeCamWhenHit = false;
        // Of the five combo hits, only the finisher shakes the camera.
        characterData.attackDatas[4].shakeCamWhenHit = true;

        // Damage climbs through the combo: 0.45, 0.45, 0.6, 0.7, 1.0. The air values below match
        // for the first two hits and differ from the third on (0.55, 0.75, 0.8).
        characterData.attackDatas[0].damage = 0.45f;
        characterData.attackDatas[1].damage = 0.45f;
        characterData.attackDatas[2].damage = 0.6f;
        characterData.attackDatas[3].damage = 0.7f;
        characterData.attackDatas[4].damage = 1.0f;

        characterData.attackDatas[0].damageAir = 0.45f;
        characterData.attackDatas[1].damageAir = 0.45f;
        characterData.attackDatas[2].damageAir = 0.55f;
        characterData.attackDatas[3].damageAir = 0.75f;
        characterData.attackDatas[4].damageAir = 0.8f;

        // The hitSoundVol of 0.5 set here for the first two attacks does not last. The loop at the
        // end of this method sets hitSoundVol to 0.7 for every entry in attackDatas.
        characterData.attackDatas[0].castSoundIdx = new int[] { 0 };
        characterData.attackDatas[0].hitSoundIdx = new int[] { 1 };
        characterData.attackDatas[0].castSoundVol = 0.3f;
        characterData.attackDatas[0].hitSoundVol = 0.5f;
        characterData.attackDatas[1].castSoundIdx = new int[] { 0 };
        characterData.attackDatas[1].hitSoundIdx = new int[] { 1 };
        characterData.attackDatas[1].castSoundVol = 0.3f;
        characterData.attackDatas[1].hitSoundVol = 0.5f;
        // Attacks at indices 2 to 4 each play two cast sounds and set castSoundDelay to 0.23, 0.16
        // and 0.33. The first two set no delay.
        characterData.attackDatas[2].castSoundIdx = new int[] { 2, 9 };
        characterData.attackDatas[2].hitSoundIdx = new int[] { 3 };
        characterData.attackDatas[2].castSoundVol = 2f;
        characterData.attackDatas[2].castSoundDelay = 0.23f;
        characterData.attackDatas[3].castSoundIdx = new int[] { 2, 10 };
        characterData.attackDatas[3].hitSoundIdx = new int[] { 8 };
        characterData.attackDatas[3].castSoundVol = 2f;
        characterData.attackDatas[3].castSoundDelay = 0.16f;
        characterData.attackDatas[4].castSoundIdx = new int[] { 4, 11 };
        characterData.attackDatas[4].hitSoundIdx = new int[] { 5 };
        characterData.attackDatas[4].castSoundVol = 3.6f;
        characterData.attackDatas[4].castSoundDelay = 0.33f;

        // Only indices 2 to 4 get knockBackPower (5, 15, 25) and antiForceFreezeTime here. The
        // first two keep their constructor values.
        characterData.attackDatas[2].antiForceFreezeTime = 0.2f;
        characterData.attackDatas[2].knockBackPower = 5f;
        characterData.attackDatas[3].antiForceFreezeTime = 0.25f;
        characterData.attackDatas[3].knockBackPower = 15f;
        characterData.attackDatas[4].antiForceFreezeTime = 0.45f;
        characterData.attackDatas[4].knockBackPower = 25f;

        //ATTACK6 JUMP-ATTACK
        characterData.attackDatas.Add(new AttackData("jump-attack1", 0.35f, -1, new Vector3[] { new Vector3(-0.3f, 0.7f, 0) }));
        // This entry is index 5 because exactly five entries precede it, which matches
        // jumpAttackIdx. isBasicCombo is turned off for it.
        characterData.attackDatas[5].attackForce = new Vector3[] { new Vector3(10.0f, 7.6f, 0) };
        characterData.attackDatas[5].attackForceAir = new Vector3[] { new Vector3(9.5f, 6.5f, 0) };
        characterData.attackDatas[5].attackForceBlock = new Vector3[] { new Vector3(16.7f, 0f, 0) };
        characterData.attackDatas[5].hitDown = true;
        characterData.attackDatas[5].shakeCamWhenHit = false;
        characterData.attackDatas[5].emitDust = false;
        characterData.attackDatas[5].isBasicCombo = false;
        characterData.attackDatas[5].edgeBouncing = false;
        characterData.attackDatas[5].edgeBounceTime = 1.0f;
        characterData.attackDatas[5].damage = 0.8f;
        characterData.attackDatas[5].damageAir = 0.7f;
        characterData.attackDatas[5].castSoundIdx = new int[] { 2, 10 };
        characterData.attackDatas[5].hitSoundIdx = new int[] { 8 };
        characterData.attackDatas[5].castSoundVol = 2.3f;
        characterData.attackDatas[5].knockBackPower = 25f;
        characterData.attackDatas[5].antiForceFreezeTime = 0.35f;

        //ATTACK7 JUMP-ATTACK2
        characterData.attackDatas.Add(new AttackData("jump-attack2", 0.35f, -1, new Vector3[] { new Vector3(-0.3f, 0.7f, 0) }));
        // Index 6, jump-attack2, is a light hit with almost no ground push (1.8, 0) but a strong
        // upward air force (1.2, 10.5), and it has no hitDown.
        characterData.attackDatas[6].attackForce = new Vector3[] { new Vector3(1.8f, 0.0f, 0) };
        characterData.attackDatas[6].attackForceAir = new Vector3[] { new Vector3(1.20f, 10.5f, 0) };
        characterData.attackDatas[6].attackForceBlock = new Vector3[] { new Vector3(0.7f, 0f, 0) };
        characterData.attackDatas[6].hitDown = false;
        characterData.attackDatas[6].shakeCamWhenHit = false;
        characterData.attackDatas[6].emitDust = false;
        characterData.attackDatas[6].isBasicCombo = false;
        characterData.attackDatas[6].edgeBouncing = false;
        characterData.attackDatas[6].edgeBounceTime = 1.0f;
        characterData.attackDatas[6].damage = 0.35f;
        characterData.attackDatas[6].damageAir = 0.35f;
        // Reuses the first combo attack's cast and hit sounds (0 and 1) and sets no castSoundVol.
        characterData.attackDatas[6].castSoundIdx = new int[] { 0 };
        characterData.attackDatas[6].hitSoundIdx = new int[] { 1 };
        characterData.attackDatas[6].knockBackPower = 5f;
        characterData.attackDatas[6].antiForceFreezeTime = 0.35f;

        //ATTACK8 : DODGE ATTACK
        characterData.dodgeAttackIdx = 7;
        // dodgeAttackIdx was set to 7 just before this Add, and that value matches only while this
        // stays the eighth entry.
        characterData.attackDatas.Add(new AttackData("dodge-attack", 0.35f, -1, new Vector3[] { new Vector3(-0.3f, 0.7f, 0) }));
        characterData.attackDatas[7].attackForce = new Vector3[] { new Vector3(10.8f, 6.6f, 0) };
        characterData.attackDatas[7].attackForceAir = new Vector3[] { new Vector3(9.5f, 6.3f, 0) };
        characterData.attackDatas[7].attackForceBlock = new Vector3[] { new Vector3(6.7f, 0f, 0) };
        // Unlike the other normal attacks, this one sets move (9.5, 1.0). It is also the only one
        // of indices 5 to 7 with emitDust on.
        characterData.attackDatas[7].move = new Vector3(9.5f,1.0f,0);
        characterData.attackDatas[7].hitDown = true;
        characterData.attackDatas[7].shakeCamWhenHit = false;
        characterData.attackDatas[7].emitDust = true;
        characterData.attackDatas[7].isBasicCombo = false;
        characterData.attackDatas[7].edgeBouncing = false;
        characterData.attackDatas[7].edgeBounceTime = 1.0f;
        characterData.attackDatas[7].damage = 0.8f;
        characterData.attackDatas[7].damageAir = 0.65f;
        characterData.attackDatas[7].castSoundIdx = new int[] { 0, 10 };
        characterData.attackDatas[7].castSoundVol = 2.5f;
        characterData.attackDatas[7].hitSoundIdx = new int[] { 8 };
        // A knockBackPower of 30 is the highest among the normal attacks.
        characterData.attackDatas[7].knockBackPower = 30f;
        characterData.attackDatas[7].antiForceFreezeTime = 0.35f;

        // Each input direction gets its own entry. Run (right-right, left-left) and sp-attack2
        // (down-right-attack, down-left-attack) therefore appear twice, while sp-attack3
        // (down-up-attack) has a single entry.
        characterData.commandList = new List<specialMoveInput>();
        characterData.commandList.Add(new specialMoveInput("Run", "run", 0.8f, 0, new inputKey[] { inputKey.right, inputKey.right }));
        characterData.commandList.Add(new specialMoveInput("Run", "run", 0.8f, 0, new inputKey[] { inputKey.left, inputKey.left }));
        characterData.commandList.Add(new specialMoveInput("Special Attack 3", "sp-attack3", 1f, 4, new inputKey[] { inputKey.down, inputKey.up, inputKey.attack }));
        characterData.commandList.Add(new specialMoveInput("Special Attack 2", "sp-attack2", 0.45f, 1, new inputKey[] { inputKey.down, inputKey.right, inputKey.attack }));
        characterData.commandList.Add(new specialMoveInput("Special Attack 2", "sp-attack2", 0.45f, 1, new inputKey[] { inputKey.down, inputKey.left, inputKey.attack }));

        // Add order fixes the indices used below: 0 is sp-attack1, 1 is sp-attack2 and 2 is
        // sp-attack3. These names match ultraAttackName and the command list entries.
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 35));
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 0));
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack3", 0));

        // All three share a coolDownTime of 2. Only sp-attack1 sets castSPEffect and ultraCancel
        // to true.
        characterData.specialAttacks[0].coolDownTime = 2f;
        characterData.specialAttacks[0].castSPEffect = true;
        characterData.specialAttacks[0].ultraCancel = true;
        characterData.specialAttacks[1].coolDownTime = 2f;
        characterData.specialAttacks[1].castSPEffect = false;
        characterData.specialAttacks[2].coolDownTime = 2f;
        characterData.specialAttacks[2].castSPEffect = false;

        #region sp-attack1
        //ATTACK1 sp-attack1
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0.3f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        // The single sp-attack1 hit sets move to zero while still giving moveSpeed and moveDelay.
        // Its attackForce (22, 8.5) and knockBackPower of 55 are the largest of any attack here,
        // and it adds a magicDamage of 1.3.
        characterData.specialAttacks[0].attackDatas[0].move = new Vector3(0.0f, 0.0f, 0.0f);
        characterData.specialAttacks[0].attackDatas[0].moveSpeed = 3.85f;
        characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.35f;
        characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] { new Vector3(22.0f, 8.5f, 0) };
        characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(21.0f, 9.0f, 0) };
        characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(12.0f, 0, 0) };
        characterData.specialAttacks[0].attackDatas[0].moveOffset = 0.05f;
        characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.42f;
        characterData.specialAttacks[0].attackDatas[0].hitChecking = 1.15f;
        characterData.specialAttacks[0].attackDatas[0].damage = 0.8f;
        characterData.specialAttacks[0].attackDatas[0].damageAir = 0.7f;
        characterData.specialAttacks[0].attackDatas[0].magicDamage = 1.3f;
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[] { 2, 12 };
        characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[] { 16 };
        // This hitSoundVol of 2 is kept, because the closing loop walks only
        // characterData.attackDatas, not the lists inside specialAttacks.
        characterData.specialAttacks[0].attackDatas[0].hitSoundVol = 2;
        characterData.specialAttacks[0].attackDatas[0].castSoundVol = 3.5f;
        characterData.specialAttacks[0].attackDatas[0].castSoundDelay = 0.0f;
        characterData.specialAttacks[0].attackDatas[0].hitDown = true;
        characterData.specialAttacks[0].attackDatas[0].setGrounded = true;
        characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
        characterData.specialAttacks[0].attackDatas[0].emitDust = true;
        characterData.specialAttacks[0].attackDatas[0].edgeBouncing = true;
        characterData.specialAttacks[0].attackDatas[0].edgeBounceTime = 2.35f;
        characterData.specialAttacks[0].attackDatas[0].knockBackPower = 55;
        characterData.specialAttacks[0].attackDatas[0].pauseParticleWhenHit = true;
        #endregion
        #region sp-attack2
        //ATTACK2 sp-attack2
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-1", 0.05f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        // sp-attack2 is four hits in sequence. The first three share the 0.05 value, and the
        // fourth uses 0.3.
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-2", 0.05f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-3", 0.05f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2-4", 0.3f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        // Only the first hit sets move, moveSpeed, moveDelay and cast sounds. Hits 1 to 3 define
        // only forces, damage, freeze time and hit sound.
        characterData.specialAttacks[1].attackDatas[0].attackForce = new Vector3[] { new Vector3(5.9f, 6.0f, 0) };
        characterData.specialAttacks[1].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(5.9f, 7.0f, 0) };
        characterData.specialAttacks[1].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(15.0f, 0, 0) };
        characterData.specialAttacks[1].attackDatas[0].hitDown = true;
        characterData.specialAttacks[1].attackDatas[0].move = new Vector3(4.6f, 0f, 0);
        characterData.specialAttacks[1].attackDatas[0].moveSpeed = 3.2f;
        characterData.specialAttacks[1].attackDatas[0].moveDelay = 0.2f;
        characterData.specialAttacks[1].attackDatas[0].hitFreezeTime = 0.23f;
        characterData.specialAttacks[1].attackDatas[0].damage = 0.45f;
        characterData.specialAttacks[1].attackDatas[0].damageAir = 0.4f;
        characterData.specialAttacks[1].attackDatas[0].castSoundIdx = new int[] { 4, 13 };
        characterData.specialAttacks[1].attackDatas[0].hitSoundIdx = new int[] { 5 };
        characterData.specialAttacks[1].attackDatas[0].castSoundVol = 3.8f;
        characterData.specialAttacks[1].attackDatas[0].castSoundDelay = 0.0f;
        characterData.specialAttacks[1].attackDatas[0].shakeCamWhenHit = false;
        characterData.specialAttacks[1].attackDatas[0].edgeBouncing = false;
        characterData.specialAttacks[1].attackDatas[0].edgeBounceTime = 1.5f;
        characterData.specialAttacks[1].attackDatas[0].emitDust = true;
        characterData.specialAttacks[1].attackDatas[0].knockBackPower = 5;
        //attackDatas 1
        characterData.specialAttacks[1].attackDatas[1].attackForce = new Vector3[] { new Vector3(5.5f, 5.0f, 0) };
        characterData.specialAttacks[1].attackDatas[1].attackForceAir = new Vector3[] { new Vector3(6.9f, 6.7f, 0) };
        characterData.specialAttacks[1].attackDatas[1].attackForceBlock = new Vector3[] { new Vector3(15.0f, 0, 0) };
        characterData.specialAttacks[1].attackDatas[1].hitDown = true;
        characterData.specialAttacks[1].attackDatas[1].hitFreezeTime = 0.23f;
        characterData.specialAttacks[1].attackDatas[1].damage = 0.45f;
        characterData.specialAttacks[1].attackDatas[1].damageAir = 0.4f;
        characterData.specialAttacks[1].attackDatas[1].hitSoundIdx = new int[] { 5 };
        characterData.specialAttacks[1].attackDatas[1].shakeCamWhenHit = false;
        characterData.specialAttacks[1].attackDatas[1].edgeBouncing = false;
        characterData.specialAttacks[1].attackDatas[1].edgeBounceTime = 1.5f;
        characterData.specialAttacks[1].attackDatas[1].emitDust = true;
        characterData.specialAttacks[1].attackDatas[1].knockBackPower = 5;
        //attackDatas 2
        characterData.specialAttacks[1].attackDatas[2].attackForce = new Vector3[] { new Vector3(3.9f, 5.0f, 0) };
        characterData.specialAttacks[1].attackDatas[2].attackForceAir = new Vector3[] { new Vector3(3.9f, 6.0f, 0) };
        characterData.specialAttacks[1].attackDatas[2].attackForceBlock = new Vector3[] { new Vector3(15.0f, 0, 0) };
        characterData.specialAttacks[1].attackDatas[2].hitDown = true;
        characterData.specialAttacks[1].attackDatas[2].hitFreezeTime = 0.23f;
        characterData.specialAttacks[1].attackDatas[2].damage = 0.45f;
        characterData.specialAttacks[1].attackDatas[2].damageAir = 0.4f;
        characterData.specialAttacks[1].attackDatas[2].hitSoundIdx = new int[] { 5 };
        characterData.specialAttacks[1].attackDatas[2].shakeCamWhenHit = false;
        characterData.specialAttacks[1].attackDatas[2].edgeBouncing = false;
        characterData.specialAttacks[1].attackDatas[2].edgeBounceTime = 1.5f;
        characterData.specialAttacks[1].attackDatas[2].emitDust = true;
        characterData.specialAttacks[1].attackDatas[2].knockBackPower = 5;
        //attackDatas 3
        characterData.specialAttacks[1].attackDatas[3].attackForce = new Vector3[] { new Vector3(0.9f, 9.0f, 0) };
        characterData.specialAttacks[1].attackDatas[3].attackForceAir = new Vector3[] { new Vector3(1.20f, 13.0f, 0) };
        characterData.specialAttacks[1].attackDatas[3].attackForceBlock = new Vector3[] { new Vector3(15.0f, 0, 0) };
        characterData.specialAttacks[1].attackDatas[3].hitDown = true;
        characterData.specialAttacks[1].attackDatas[3].hitFreezeTime = 0.45f;
        characterData.specialAttacks[1].attackDatas[3].hitChecking = 1.2f;
        characterData.specialAttacks[1].attackDatas[3].damage = 0.5f;
        characterData.specialAttacks[1].attackDatas[3].damageAir = 0.4f;
        characterData.specialAttacks[1].attackDatas[3].magicDamage = 0.7f;
        characterData.specialAttacks[1].attackDatas[3].hitSoundIdx = new int[] { 5 };
        characterData.specialAttacks[1].attackDatas[3].shakeCamWhenHit = true;
        characterData.specialAttacks[1].attackDatas[3].edgeBouncing = false;
        characterData.specialAttacks[1].attackDatas[3].edgeBounceTime = 1.5f;
        characterData.specialAttacks[1].attackDatas[3].emitDust = true;
        characterData.specialAttacks[1].attackDatas[3].knockBackPower = 5;
        #endregion
        #region sp-attack3
        //sp-attack3

        characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3-1", 0.2f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        // sp-attack3 has three steps. The first two, 3-1 and 3-1b, set movement and sounds but no
        // forces or damage, and the final one, 3-2, carries the hit.
        characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3-1b", 0.2f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3-2", 0.2f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));

        // The first step moves by (3.2, 3) over a moveTime of 0.45 with linear easing, and leaves
        // setGrounded false, unlike the final step.
        characterData.specialAttacks[2].attackDatas[0].move = new Vector3(3.2f, 3f, 0);
        characterData.specialAttacks[2].attackDatas[0].castSoundIdx = new int[] { 6 };
        characterData.specialAttacks[2].attackDatas[0].moveSpeed = 3;
        characterData.specialAttacks[2].attackDatas[0].setGrounded = false;
        characterData.specialAttacks[2].attackDatas[0].moveEase = easeType.linear;
        characterData.specialAttacks[2].attackDatas[0].moveTime = 0.45f;
        characterData.specialAttacks[2].attackDatas[0].moveOffset = 0.05f;
        characterData.specialAttacks[2].attackDatas[0].emitDust = true;
        
        characterData.specialAttacks[2].attackDatas[1].move = new Vector3(0.11f, 0.1f, 0);
        characterData.specialAttacks[2].attackDatas[1].moveSpeed = 0.7f;
        characterData.specialAttacks[2].attackDatas[1].setGrounded = false;
        characterData.specialAttacks[2].attackDatas[1].castSoundIdx = new int[] { 6, 11 };
        characterData.specialAttacks[2].attackDatas[1].castSoundVol = 3.5f;

        

        characterData.specialAttacks[2].attackDatas[2].attackForce = new Vector3[] { new Vector3(0.5f, 16.75f, 0) };
        // attackForceAir receives the same array object as attackForce, not a copy, so changing an
        // element of one later changes the other too.
        characterData.specialAttacks[2].attackDatas[2].attackForceAir = characterData.specialAttacks[2].attackDatas[2].attackForce;
        characterData.specialAttacks[2].attackDatas[2].attackForceBlock = new Vector3[] { new Vector3(5.0f, 0, 0) };
        characterData.specialAttacks[2].attackDatas[2].hitDown = true;
        characterData.specialAttacks[2].attackDatas[2].damage = 0.8f;
        characterData.specialAttacks[2].attackDatas[2].damageAir = 0.65f;
        characterData.specialAttacks[2].attackDatas[2].magicDamage = 0.7f;
        characterData.specialAttacks[2].attackDatas[2].hitFreezeTime = 0.2f;
        characterData.specialAttacks[2].attackDatas[2].move = new Vector3(0f, 0f, 0);
        // move is assigned twice in a row, and only this second value, (1.5, -3.0), remains. It
        // pairs with a moveSpeed of 20, the highest of any attack here.
        characterData.specialAttacks[2].attackDatas[2].move = new Vector3(1.5f, -3.0f, 0);
        characterData.specialAttacks[2].attackDatas[2].moveSpeed = 20;
        characterData.specialAttacks[2].attackDatas[2].moveOffset = 0.05f;
        characterData.specialAttacks[2].attackDatas[2].hitSoundIdx = new int[] { 5 };
        characterData.specialAttacks[2].attackDatas[2].setGrounded = true;
        characterData.specialAttacks[2].attackDatas[2].knockBackPower = 20f;
        #endregion

        // Runs after the last Add, so it covers the combo, jump and dodge attacks but not the
        // special attacks. It overwrites any earlier hitSoundVol with 0.7 and gives every entry
        // block sound 14 at volume 1.
        foreach (AttackData atkD in characterData.attackDatas)
        {
            atkD.hitSoundVol = 0.7f;
            atkD.blockSoundIdx = 14;
            atkD.blockSoundVol = 1.0f;
        }

        characterData.saveMode = SaveFileMode.text;
    }


    /// <summary>
    /// Forwards every special attack name to the two-argument base version, with 0.0f as the second
    /// argument.
    /// </summary>
    public override void spAttack(string spName)
    {
        base.spAttack(spName, 0.0f);
    }

    /// <summary>
    /// The base handler runs first, then two event strings are checked. Any other event string adds
    /// nothing here.
    /// </summary>
    public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
    {
        base.OnSpriteFrameStart(frameEvent);

        // Plays the same sound (5) and camera shake that OnLerpEnd uses for sp-attack3-2, so this
        // effect can come from either a sprite frame event or the end of that move.
        if (frameEvent.eventString == "sp3Effect")
        {
            Debug.Log("sp3Effect call.");
            playSound(5,1.0f);
            MainControl.shakeCam();

        }
        if (frameEvent.eventString == "spExplode")
        {
            // The spawn point is 2.45 units times faceDirection along x and 0.315 up. For example,
            // at x 10 with faceDirection 1 the particle appears at x 12.45; with -1 it appears at
            // x 7.55.
            GameObject preObj = emitParticleSystem(4, new Vector3(this.gameObject.transform.position.x + (2.45f * faceDirection), this.gameObject.transform.position.y + 0.315f, this.gameObject.transform.position.z), true, false);
            playSound(15, 1.0f);
            // childEffect is replaced only when a GameObject comes back, so a null result keeps
            // the previous value.
            if (preObj != null)
                childEffect = preObj.GetComponent<ParticleSystem>();
        }
    }

    /// <summary>
    /// Save, load and delete share the Monk.json file name, so changing it in only one of them
    /// would make them work on different files.
    /// </summary>
    public override void SaveJSON()
    {
        characterData.saveJSON("Monk.json");
    }

    public override void LoadJSON()
    {
        // Assigns the returned object to characterData instead of filling the existing one, so any
        // other reference to the old object keeps the old values.
        characterData = characterData.loadJSON("Monk.json");
    }

    public override void DeleteData()
    {
        characterData.deleteFile("Monk.json");
    }

    public override void OnLerpEnd(string actionName,int lerpIdx)
    {
        base.OnLerpEnd(actionName,lerpIdx);
        // Only the end of the sp-attack3-2 step adds sound 5 and the camera shake after the base
        // handling.
        if (actionName == "sp-attack3-2")
        {
            Debug.Log("sp3Effect call.");
            playSound(5, 1.0f);
            MainControl.shakeCam();
        }
    }
}
