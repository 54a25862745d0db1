/*
 * Sets up an enemy character on top of EnemyAI1: two basic attacks, four special moves, movement
 * and AI timing, and a per-level tuning table. Start writes every value into characterData and the
 * inherited AI fields. It then calls setAILevel, which overwrites the speed and timing values set
 * earlier for levels 0 to 4, and hooks a CustomSP handler. That handler either replays the "run"
 * entry as a standard special attack through MainControl or makes a random sideways jump. Start,
 * setAILevel, initBaseData and the handler all reach the special moves by list position 0 to 3, so
 * the order in which Start adds them is fixed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using CharController;

public class ghoulAI : EnemyAI1, SetAI{

    /// <summary>
    /// Picks which of two sounds a "runEffect" frame plays: index 0 when true, index 1 when false.
    /// </summary>
    bool _runStep = false;
    // Use this for initialization
    public override void Start () {
        // The base setup runs before any characterData write here. attackDatas is then replaced by
        // a new list, so any entries it held are dropped. specialAttacks is appended to rather
        // than replaced, so indexes 0 to 3 below reach the moves added here only if that list
        // starts empty.
        base.Start();

		//角色基础配置
		characterData.name = "Karina";
		//角色攻击配置
        characterData.attackDatas = new List<AttackData>();
        // Index 0 and index 1 of this list are the entries the damage, sound and force blocks
        // below refer to.
        characterData.attackDatas.Add(new AttackData("attack1", 0.1f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }, true));
        characterData.attackDatas.Add(new AttackData("attack2", 0.2f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }, true));

		//角色位移设置
		characterData.speed = 3.6f;
		characterData.speedZ = 1.6f;
		characterData.targetTags = new string[]{"player","allies"};
		characterData.unAttackSpriteName = new string[]{"down"};
		characterData.recoverySpriteName = new string[]{"hit1","hit2", "hitfly", "down" ,"getup","jumpEnd"};

        // Tags this AI steers around while moving, kept apart from the targetTags it attacks.
        avoidTag = new string[]{"sceneObject","boss","obstacle"};
        maxCombo = 2;
        baseComboTime = 2.35f;
        doSweepTest = true;

        fastMoveSpeed = 4.2f;
        fastMovePlaySpeed = 1.45f;
        hpDmgCountTime = 5;
        attackDelayTime = 0.8f;
        attackComboTime = 0.25f;

        minMoveTime = 1.15f;
        maxMoveTime = 2.0f;
        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;
        randomMoveTime = 1.5f;

        // With AILevel 0, for example, setAILevel later raises sweepTestRange to 1.5 and sets
        // fastMoveToBack to false, so these two values are replaced.
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 9.5f;
        moveBackPercentage = 0.1f;
        moveBackZRange = 1;
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        canInvincible = true;

		// characterData.jumpPowerX and characterData.jumpPowerY are read by doRandomJump.
		// jumpPowerX ends up on the Z axis there, not on X.
		characterData.jumpEnable = true;
        characterData.jumpDelay = 0.16f;
        characterData.jumpPowerX = 6.25f;
        characterData.jumpPowerY = 5.2f;
        characterData.jumpAttackEnable = false;
        characterData.jumpAttack2Enable = false;
        characterData.dodgeEnable = false;
        characterData.dodgeDustIdx = 0;
        characterData.dodgeDustPos = new Vector3(0, -1.7f, 0);


		//普通攻击设置
        characterData.attackDatas[0].damage = 0.8f;
        characterData.attackDatas[1].damage = 1.0f;
        characterData.attackDatas[0].damageAir = 0.7f;
        characterData.attackDatas[1].damageAir = 0.9f;

        // Each cast can list more than one sound index. The first attack lists two; the second
        // lists one and plays it later, at 0.2 instead of 0.1.
        characterData.attackDatas[0].castSoundIdx = new int[] { 0, 8 };
        characterData.attackDatas[0].hitSoundIdx = new int[] { 3 };
        characterData.attackDatas[0].castSoundDelay = 0.1f;
        characterData.attackDatas[0].castSoundVol = 1.2f;
        characterData.attackDatas[0].hitSoundVol = 1.0f;

        characterData.attackDatas[1].castSoundIdx = new int[] { 0 };
        characterData.attackDatas[1].hitSoundIdx = new int[] { 3 };
        characterData.attackDatas[1].castSoundDelay = 0.2f;
        characterData.attackDatas[1].castSoundVol = 0.8f;
        characterData.attackDatas[1].hitSoundVol = 1.0f;

		//打击效果配置
        characterData.attackDatas[0].attackForce = new Vector3[] { new Vector3(5, 0, 0) };
        characterData.attackDatas[0].attackForceAir = new Vector3[] { new Vector3(5, 0, 0) };
        // Only the second basic attack knocks the target down and shakes the camera. Its force (8,
        // 4.8) adds lift, where the first attack pushes only along X.
        characterData.attackDatas[1].hitDown = true;
        characterData.attackDatas[1].shakeCamWhenHit = true;
        characterData.attackDatas[1].attackForce = new Vector3[] { new Vector3(8, 4.8f, 0) };
        characterData.attackDatas[1].attackForceAir = new Vector3[] { new Vector3(11f, 4.8f, 0) };
        // The second attack also carries the attacker forward 3.25 units, starting 0.2 after it
        // begins, at move speed 3.5.
        characterData.attackDatas[1].move = new Vector3(3.25f, 0 , 0);
        characterData.attackDatas[1].moveDelay = 0.2f;
        characterData.attackDatas[1].moveSpeed = 3.5f;

        // 特殊攻击初始化
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
        characterData.specialAttacks.Add(new SpecialAttack("run", 0));
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack3", 0));
        characterData.specialAttacks.Add(new SpecialAttack("jump", 0));

        // 特殊攻击1： 特殊移动
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1-1", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] { new Vector3(0.8f, 8.5f, 0) };
        characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(0.5f, 10.7f, 0) };
		// Uses a separate, flat force of 15 along X when the hit is blocked, instead of the upward
		// launch.
		characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[]{new Vector3(15,0,0)};
        characterData.specialAttacks[0].attackDatas[0].hitDown = true;
        characterData.specialAttacks[0].attackDatas[0].move = new Vector3(3.75f, 0f, 0f);
        characterData.specialAttacks[0].attackDatas[0].moveSpeed = 3.15f;
        characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.30f;
        characterData.specialAttacks[0].attackDatas[0].moveSpeedEnd = 2.0f;
        characterData.specialAttacks[0].attackDatas[0].moveOffset = 0.1f;
        characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.15f;
        characterData.specialAttacks[0].attackDatas[0].damage = 1f;
        characterData.specialAttacks[0].attackDatas[0].damageAir = 0.8f;
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[] { 4, 6 };
        characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[] { 3 };
        characterData.specialAttacks[0].attackDatas[0].castSoundDelay = 0.3f;
        characterData.specialAttacks[0].attackDatas[0].castSoundVol = 1.2f;
        characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
        // With edgeBouncing on, a target hit by this move can bounce at an edge for 1.5.
        // knockBackPower 25 matches the other special hits.
        characterData.specialAttacks[0].attackDatas[0].edgeBouncing = true;
        characterData.specialAttacks[0].attackDatas[0].edgeBounceTime = 1.5f;
        characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25f;
		characterData.specialAttacks[0].attackDatas[0].moveEase = easeType.linear;

        characterData.specialAttacks[0].enable = true;
        characterData.specialAttacks[0].useFrequency = 1f;
        characterData.specialAttacks[0].enableFrequency = 1f;
        // The area's x is taken from the first hit's move.x, which gives 3.75. It moves along if
        // that distance is changed.
        characterData.specialAttacks[0].position = new Vector3(characterData.specialAttacks[0].attackDatas[0].move.x, 0.42f, 0);
        characterData.specialAttacks[0].size = new Vector3(1.0f, 0.85f, 4.5f);

        //second
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1-2", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        characterData.specialAttacks[0].attackDatas[1].attackForce = new Vector3[] { new Vector3(8.9f, 5f, 0) };
        characterData.specialAttacks[0].attackDatas[1].attackForceAir = new Vector3[] { new Vector3(8.9f, 6.2f, 0) };
        characterData.specialAttacks[0].attackDatas[1].attackForceBlock = new Vector3[] { new Vector3(15, 0, 0) };
        characterData.specialAttacks[0].attackDatas[1].hitDown = true;
        characterData.specialAttacks[0].attackDatas[1].move = new Vector3(2.75f, 0, 0);
        characterData.specialAttacks[0].attackDatas[1].moveSpeed = 2.95f;
        characterData.specialAttacks[0].attackDatas[1].moveDelay = 0.23f;
        characterData.specialAttacks[0].attackDatas[1].moveSpeedEnd = 2.0f;
        characterData.specialAttacks[0].attackDatas[1].moveOffset = 0.1f;
        characterData.specialAttacks[0].attackDatas[1].hitFreezeTime = 0.1f;
        characterData.specialAttacks[0].attackDatas[1].damage = 0.6f;
        characterData.specialAttacks[0].attackDatas[1].damageAir = 0.4f;
        characterData.specialAttacks[0].attackDatas[1].castSoundIdx = new int[] { 1 };
        characterData.specialAttacks[0].attackDatas[1].hitSoundIdx = new int[] { 2 };
        characterData.specialAttacks[0].attackDatas[1].castSoundDelay = 0.6f;
        characterData.specialAttacks[0].attackDatas[1].castSoundVol = 0.8f;
        characterData.specialAttacks[0].attackDatas[1].shakeCamWhenHit = true;
        characterData.specialAttacks[0].attackDatas[1].edgeBouncing = true;
        characterData.specialAttacks[0].attackDatas[1].edgeBounceTime = 1.5f;
        characterData.specialAttacks[0].attackDatas[1].emitDust = true;
        characterData.specialAttacks[0].attackDatas[1].knockBackPower = 25f;
		characterData.specialAttacks[0].attackDatas[1].moveEase = easeType.linear;

        // 特殊攻击2： 跑步
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("run", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        characterData.specialAttacks[1].type = SpecialAttackType.thinkCustom;
		characterData.specialAttacks[1].moveType = MoveType.TargetDirection;
        // The move can trigger from 3.5 units out, and with a maximum of 999 it has in effect no
        // upper limit. The target point is shifted at random by up to 1.5 on X and Z.
        characterData.specialAttacks[1].minTriggerDistance = 3.5f;
        characterData.specialAttacks[1].maxTriggerDistance = 999f;
        characterData.specialAttacks[1].randomOffsetX = 1.5f;
        characterData.specialAttacks[1].randomOffsetZ = 1.5f;
        // It moves 6 units over moveTime 0.5 with a linear ease. It deals no damage and has no
        // attack force, so it is a move rather than a hit.
        characterData.specialAttacks[1].attackDatas[0].move = new Vector3(6f, 0, 0);
        characterData.specialAttacks[1].attackDatas[0].moveSpeed =  1.75f;
        characterData.specialAttacks[1].attackDatas[0].moveDelay = 0f;
        characterData.specialAttacks[1].attackDatas[0].moveTime = 0.5f;
        characterData.specialAttacks[1].attackDatas[0].moveEase = easeType.linear;
        characterData.specialAttacks[1].attackDatas[0].castSoundIdx = new int[] { 4 };
        characterData.specialAttacks[1].attackDatas[0].emitDust = true;
        characterData.specialAttacks[1].enable = true;
        characterData.specialAttacks[1].useFrequency = 1f;

        // 特殊攻击3： 冲刺
        characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        characterData.specialAttacks[2].randomOffsetX = 0.5f;
        characterData.specialAttacks[2].randomOffsetZ = 0.5f;
        // It triggers only between 5.75 and 15 units. setGrounded is false, and followTarget is
        // fixZ for the 0.9 movement.
        characterData.specialAttacks[2].minTriggerDistance = 5.75f;
        characterData.specialAttacks[2].maxTriggerDistance = 15f;
        characterData.specialAttacks[2].attackDatas[0].attackForce = new Vector3[] { new Vector3(4, 8, 0) };
        characterData.specialAttacks[2].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(3, 8.2f, 0) };
        characterData.specialAttacks[2].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(15, 0, 0) };
        characterData.specialAttacks[2].attackDatas[0].hitDown = true;
        characterData.specialAttacks[2].attackDatas[0].setGrounded = false;
        characterData.specialAttacks[2].attackDatas[0].move = new Vector3(6f, 0, 0);
        characterData.specialAttacks[2].attackDatas[0].moveSpeed =  1.25f;
        characterData.specialAttacks[2].attackDatas[0].moveTime = 0.9f;
        characterData.specialAttacks[2].attackDatas[0].moveDelay = 0.37f;
        characterData.specialAttacks[2].attackDatas[0].hitFreezeTime = 0.2f;
        characterData.specialAttacks[2].attackDatas[0].damage = 1.2f;
        characterData.specialAttacks[2].attackDatas[0].damageAir = 1f;
        characterData.specialAttacks[2].attackDatas[0].castSoundDelay = 0.3f;
        characterData.specialAttacks[2].attackDatas[0].castSoundIdx = new int[] { 7 };
        characterData.specialAttacks[2].attackDatas[0].hitSoundIdx = new int[] { 2 };
        characterData.specialAttacks[2].attackDatas[0].castSoundVol = 1f;
        characterData.specialAttacks[2].attackDatas[0].shakeCamWhenHit = true;
        characterData.specialAttacks[2].attackDatas[0].emitDust = true;
        characterData.specialAttacks[2].attackDatas[0].knockBackPower = 25f;
		characterData.specialAttacks[2].attackDatas[0].moveEase = easeType.linear;
		characterData.specialAttacks[2].attackDatas[0].followTarget = FollowTarget.fixZ;

        characterData.specialAttacks[2].enable = true;
        characterData.specialAttacks[2].useFrequency = 1f;
        characterData.specialAttacks[2].enableFrequency = 1f;
        // The x of this area comes from specialAttacks[1], the run entry, whose move.x is 6 here.
        characterData.specialAttacks[2].position = new Vector3(characterData.specialAttacks[1].attackDatas[0].move.x, 0.8f, 0f);
        characterData.specialAttacks[2].size = new Vector3(2.15f, 1.7f, 6.5f);

        //jump
        characterData.specialAttacks[3].attackDatas.Add(new AttackData("jump", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        characterData.specialAttacks[3].type = SpecialAttackType.thinkCustom;
        characterData.specialAttacks[3].moveType = MoveType.TargetDirection;
        characterData.specialAttacks[3].minTriggerDistance = 3f;
        characterData.specialAttacks[3].maxTriggerDistance = 999f;
        characterData.specialAttacks[3].randomOffsetX = 1.5f;
        characterData.specialAttacks[3].randomOffsetZ = 1.5f;
        characterData.specialAttacks[3].attackDatas[0].castSoundIdx = new int[] { 9 };
        characterData.specialAttacks[3].attackDatas[0].castSoundDelay = 0.2f;
        characterData.specialAttacks[3].attackDatas[0].emitDust = true;
        characterData.specialAttacks[3].enable = true;
        characterData.specialAttacks[3].useFrequency = 1f;

        // This call has to come after the four Adds, because setAILevel indexes specialAttacks[0]
        // to [3]. initSPAttackData runs after it, so it sees the frequencies the level table has
        // just set.
        setAILevel(AILevel);
        initSPAttackData();
        // Transform.Find returns null when no child named "BaseAttackRange" exists. The
        // .gameObject access would then throw, so the prefab must have that child.
        atkRangeBox = transform.Find("BaseAttackRange").gameObject;
        refreshData();

        // Subscribes on the first EnemyAI1 component found on this GameObject. Each call to Start
        // adds the handler once more.
        GetComponent<CharController.EnemyAI1>().CustomSP += GhoulAI_CustomSP;

        Debug.Log(gameObject.name + " init complete.");
    }

    /// <summary>
    /// Only "run" and "jump" are handled. Any other name falls through the switch and does nothing.
    /// </summary>
    private void GhoulAI_CustomSP(Vector3 targetPos, SpecialAttack sp)
    {
        SpecialAttack newSp = new SpecialAttack();
        newSp = SpecialAttack.Clone(sp);
        switch (sp.name)
        {
            case "run":
                newSp.type = SpecialAttackType.standard;
                // The cloned entry's type is set to standard before it is handed to
                // MainControl.startSPAttack. It starts with the character's spCastParticleIdx, a
                // zero offset and a last argument of 0.
                StartCoroutine(GetComponent<MainControl>().startSPAttack(characterData.spCastParticleIdx, Vector3.zero, newSp, 0));
                break;
            case "jump":
                doRandomJump();
                // The sound comes from entry 3 by position, not from sp. It stays right only while
                // jump is the fourth Add in Start.
                playSoundDelay(characterData.specialAttacks[3].attackDatas[0].castSoundIdx, characterData.specialAttacks[3].attackDatas[0].castSoundVol, characterData.specialAttacks[3].attackDatas[0].castSoundDelay);
                break;

        }
    }

    /// <summary>
    /// Makes a jump straight sideways in depth, in one of two directions at random.
    /// </summary>
    void doRandomJump()
    {
        // The integer form of Random.Range excludes its upper bound, so rd is 0 or 1, each with
        // even odds.
        int rd = Random.Range(0, 2);
        Vector3 jumpPower = new Vector3();
        if (rd == 0)
        {
            // X stays 0 and jumpPowerX goes on Z. With the values from Start, rd 0 gives (0, 5.2,
            // 6.25) and rd 1 gives (0, 5.2, -6.25).
            jumpPower = new Vector3(0, characterData.jumpPowerY, characterData.jumpPowerX);
        }
        else
        {
            jumpPower = new Vector3(0, characterData.jumpPowerY, -characterData.jumpPowerX);
        }
        // jumpDelay (0.16 from Start) is passed on to startJump as its delay.
        StartCoroutine(startJump(jumpPower, characterData.jumpDelay));
    }

    /// <summary>
    /// When the run move's lerp ends, the character is put back into the "stand" animation. lerpIdx
    /// is not read, and other action names get no handling here.
    /// </summary>
    public override void OnLerpEnd(string actionName,int lerpIdx)
    {
        if (actionName == "run")
        {
            animator.Play("stand");
        }
    }

    /// <summary>
    /// 增加调用动作过程中的动画帧回调
    /// </summary>
    public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)//动画帧回调获取
    {
        // The only event handled here is "runEffect", which plays a sound at volume 2.0. Every
        // event, this one included, is still passed to the base handler afterwards.
        if (frameEvent.eventString == "runEffect")
        {
            if (_runStep)
            {
                playSound(0, 2.0f);
            }
            else
            {
                playSound(1, 2.0f);
            }
        }
        base.OnSpriteFrameStart(frameEvent);
    }

    /// <summary>
    /// Waits 0.1 seconds, then reads the base attack range and refreshes the data, in that order.
    /// </summary>
    IEnumerator getRange() {
        yield return new WaitForSeconds(0.1f);

        getBaseAttackRange();
        refreshData();
    }

    /// <summary>
    /// The base values are set first, then replaced with this enemy's level 1 stats: exp 5, STR 8,
    /// DEF 0.
    /// </summary>
    public override void initBaseData()
    {
        base.initBaseData();
		characterData.level = 1;
        characterData.exp = 5;
		characterData.STR = 8;
		characterData.DEF = 0;
        // As in setAILevel, this check only skips an empty list. Indexes 1 to 3 need all four
        // entries. If this runs after setAILevel, run's useFrequency is set back to 1, replacing
        // the level's value, for example 0.6 at level 0.
        if (characterData.specialAttacks.Count > 0)
        {
			characterData.specialAttacks[1].enable = true;
			characterData.specialAttacks[1].useFrequency = 1f;
			characterData.specialAttacks[2].enable = true;
			characterData.specialAttacks[2].useFrequency = 1f;
            characterData.specialAttacks[3].useFrequency = 1f;
        }
    }

	/// <summary>
	/// Tunes speed, AI timing and special-move odds for levels 0 to 4.
	/// </summary>
	public override void setAILevel(int lv){
        Debug.Log(this + " called setAILevel("+lv+"), List status: " + characterData.specialAttacks.Count);
		// AILevel is stored even when lv matches no case. The fields then keep whatever was set
		// before the call.
		AILevel = lv;
		switch (lv)
        {
            // Higher levels act faster. attackDelayTime goes 0.5, 0.35, 0.25, 0.1, 0.1 from level
            // 0 to 4, maxThinkTime goes 0.85, 0.7, 0.5, 0.45, 0.45, and speed rises from 5.15 to
            // 5.75.
            case 0: //小怪 1~3
                characterData.speed = 5.15f;
				fastMoveSpeed = 5.85f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.5f;
				attackComboTime = 0.07f;
				minMoveTime = 1f;
				maxMoveTime = 2.2f;
				minThinkTime = 0.5f;
				maxThinkTime = 0.85f;
				randomMoveTime = 2f;
				sweepTestRange = 1.5f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 9.5f;
				moveBackPercentage = 0.1f;
				moveBackZRange = 1;
				// Level 0 is the only level with fastMoveToBack set to false.
				fastMoveToBack = false;
				thinkWhenFastMove = true;

                // Count > 0 does not guarantee four entries. Start calls this only after adding
                // all four.
                if (characterData.specialAttacks.Count > 0)
                {
					characterData.specialAttacks[0].enable = true;
					characterData.specialAttacks[0].enableFrequency = 0.5f;
					// Level 0 is the only case that sets specialAttacks[0].useFrequency. The other
					// levels keep the 1 set in Start.
					characterData.specialAttacks[0].useFrequency = 1f;
					// The run move is chosen less often at low levels: 0.6 here, 0.5 at levels 1
					// and 2, 0.65 at levels 3 and 4.
					characterData.specialAttacks[1].useFrequency = 0.6f;
					characterData.specialAttacks[2].enable = true;
                    characterData.specialAttacks[2].enableFrequency = 0.4f;
                    characterData.specialAttacks[3].useFrequency = 1f;
                }
                break;
            case 1: // 4~7
				characterData.speed = 5.35f;
				fastMoveSpeed = 5.95f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.35f;
				attackComboTime = 0.05f;
				minMoveTime = 0.9f;
				maxMoveTime = 1.75f;
				minThinkTime = 0.45f;
				maxThinkTime = 0.7f;
                randomMoveTime = 2f;
				sweepTestRange = 1.5f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 9.5f;
				moveBackPercentage = 0.1f;
				moveBackZRange = 1;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
					characterData.specialAttacks[0].enable = true;
					characterData.specialAttacks[0].enableFrequency = 0.6f;
					characterData.specialAttacks[1].useFrequency = 0.5f;
					characterData.specialAttacks[2].enable = true;
					characterData.specialAttacks[2].enableFrequency = 0.6f;
					characterData.specialAttacks[3].useFrequency = 1f;
                }
				break;
            case 2://8~11
                characterData.speed = 5.45f;
				fastMoveSpeed = 6.1f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.25f;
				attackComboTime = 0.07f;
				minMoveTime = 0.8f;
				maxMoveTime = 1.5f;
				minThinkTime = 0.35f;
				maxThinkTime = 0.5f;
				randomMoveTime = 2f;
				sweepTestRange = 1.5f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 9.5f;
				moveBackPercentage = 0.1f;
				moveBackZRange = 1f;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
					characterData.specialAttacks[0].enable = true;
					characterData.specialAttacks[0].enableFrequency = 0.7f;
					characterData.specialAttacks[1].useFrequency = 0.5f;
					characterData.specialAttacks[2].enable = true; 
					characterData.specialAttacks[2].enableFrequency = 0.7f;
					characterData.specialAttacks[3].useFrequency = 1f;
                }   
                break;
            case 3://12~15
                characterData.speed = 5.65f;
				fastMoveSpeed = 6.25f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.1f;
				attackComboTime = 0.05f;
				minMoveTime = 0.65f;
				maxMoveTime = 1.15f;
				minThinkTime = 0.12f;
				maxThinkTime = 0.45f;
				randomMoveTime = 2f;
				sweepTestRange = 1.5f;
				moveTargeRandomRange = 8.5f;
				// From level 3 on, closestDistant drops from 9.5 to 8.5.
				closestDistant = 8.5f;
				moveBackPercentage = 0.1f;
				moveBackZRange = 1f;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
					characterData.specialAttacks[0].enable = true;
					characterData.specialAttacks[0].enableFrequency = 0.7f;
					characterData.specialAttacks[1].useFrequency = 0.65f;
					characterData.specialAttacks[2].enable = true;
					characterData.specialAttacks[2].enableFrequency = 0.7f;
					characterData.specialAttacks[3].useFrequency = 1f;
                }
                break;
            case 4: //16~20
                characterData.speed = 5.75f;
				// Level 4 differs from level 3 only in speed (5.75 against 5.65), fastMoveSpeed
				// (6.95 against 6.25) and the enableFrequency of special moves 0 and 2 (0.8
				// against 0.7).
				fastMoveSpeed = 6.95f;
				fastMovePlaySpeed = 1.45f;
				attackDelayTime = 0.1f;
				attackComboTime = 0.05f;
				minMoveTime = 0.65f;
				maxMoveTime = 1.15f;
				minThinkTime = 0.12f;
				maxThinkTime = 0.45f;
				randomMoveTime = 2f;
				sweepTestRange = 1.5f;
				moveTargeRandomRange = 8.5f;
				closestDistant = 8.5f;
				moveBackPercentage = 0.1f;
				moveBackZRange = 1;
				fastMoveToBack = true;
				thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
					characterData.specialAttacks[0].enable = true;
					characterData.specialAttacks[0].enableFrequency = 0.8f;
					characterData.specialAttacks[1].useFrequency = 0.65f;
					characterData.specialAttacks[2].enable = true; 
					characterData.specialAttacks[2].enableFrequency = 0.8f;
					characterData.specialAttacks[3].useFrequency = 1f;
                }
                break;
        }
	}
}
