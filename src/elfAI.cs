/*
 * Configures one enemy character on top of the shared EnemyAI1 behaviour. Awake sets which tags it
 * targets. Start fills characterData with a three-hit basic combo, a backflip, a staggered
 * three-arrow volley and a three-arrow flame volley, then tunes movement and timing. Start ends by
 * applying a difficulty level through setAILevel, which overwrites many of the tuning values just
 * set, so Start's numbers for those fields only remain when AILevel is outside 0 to 4. The flame
 * volley is launched from SPAttack2, which Start subscribes to the CustomSP delegate, while
 * OnCollisionEnter and OnSpriteFrameStart intercept a backflip collision and one sprite event
 * before deferring to the base class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharController;

public class elfAI : EnemyAI1, SetAI
{
    public elfAI() : base()
    {
    }

    public override void Awake()
    {
        base.Awake();
        // Assigned after base.Awake, so this two-tag array is what remains once Awake finishes,
        // whatever the base assigned to the field.
        characterData.targetTags = new string[] { "player", "allies" };
    }

    public override void Start()
    {
        base.Start();
        characterData.name = "Eva";

        // A fresh list replaces any existing entries, so the three adds below land at indexes 0, 1
        // and 2, which every indexed setting further down relies on.
        characterData.attackDatas = new List<AttackData>();
        characterData.attackDatas.Add(new AttackData("attack1", 0.1f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        characterData.attackDatas.Add(new AttackData("attack2", 0.1f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        characterData.attackDatas.Add(new AttackData("attack3", 0.25f, -1, new Vector3[] { new Vector3(-0.1f, -0.1f, 0f) }, true));

        // setAILevel, called at the end of Start, overwrites speed and most of the AI timing
        // fields below for levels 0 to 4; speedZ, maxCombo, baseComboTime, doSweepTest,
        // hpDmgCountTime, canInvincible and the dodge settings are not touched there, so they hold
        // at every level. Example: at AILevel 2 speed ends at 5.3 rather than 6.5 and
        // fastMoveSpeed at 6.4 rather than 5.2.
        characterData.speed = 6.5f;
        characterData.speedZ = 1.6f;

        characterData.unAttackSpriteName = new string[] { "down" };
        // backflipEnd in this list is the animation OnCollisionEnter switches to when a collision
        // happens during the backflip.
        characterData.recoverySpriteName = new string[] { "hit1", "hit2", "hitfly", "down", "getup", "backflipEnd" };
        avoidTag = new string[3] { "sceneObject", "boss", "obstacle" };

        maxCombo = 3;
        baseComboTime = 2.35f;
        doSweepTest = true;
        fastMoveSpeed = 5.2f;
        fastMovePlaySpeed = 1.45f;
        hpDmgCountTime = 5;
        attackDelayTime = 0.8f;
        attackComboTime = 0.25f;
        minMoveTime = 1.15f;
        maxMoveTime = 2;
        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;
        randomMoveTime = 1.5f;
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 9.5f;
        moveBackPercentage = 0.1f;
        moveBackZRange = 1.0f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        canInvincible = true;
        characterData.dodgeEnable = false;
        characterData.dodgeDustIdx = 0;
        characterData.dodgeDustPos = new Vector3(0, -1.7f, 0);

        // Air damage is lower than ground damage on every combo hit: 0.6 against 0.7 for the first
        // two hits and 0.7 against 1 for the finisher.
        characterData.attackDatas[0].damage = 0.7f;
        characterData.attackDatas[1].damage = 0.7f;
        characterData.attackDatas[2].damage = 1f;

        characterData.attackDatas[0].damageAir = 0.6f;
        characterData.attackDatas[1].damageAir = 0.6f;
        characterData.attackDatas[2].damageAir = 0.7f;

        // Only the first hit gets move and force settings here; the second hit keeps whatever its
        // constructor set for those fields.
        characterData.attackDatas[0].move = new Vector3(1.75f, 0, 0);
        characterData.attackDatas[0].moveDelay = 0.16f;
        characterData.attackDatas[0].moveSpeed = 3.8f;
        characterData.attackDatas[0].attackForce = new Vector3[] { new Vector3(8, 0, 0) };
        characterData.attackDatas[0].attackForceAir = new Vector3[] { new Vector3(2, 0, 0) };
        characterData.attackDatas[0].castSoundIdx = new int[] { 2 };
        characterData.attackDatas[0].hitSoundIdx = new int[] { 3 };
        characterData.attackDatas[0].castSoundDelay = 0.2f;
        characterData.attackDatas[0].castSoundVol = 0.7f;
        characterData.attackDatas[0].hitSoundVol = 1.0f;

        characterData.attackDatas[1].castSoundIdx = new int[] { 2 };
        characterData.attackDatas[1].hitSoundIdx = new int[] { 3 };
        characterData.attackDatas[1].castSoundDelay = 0.1f;
        characterData.attackDatas[1].castSoundVol = 1.0f;
        characterData.attackDatas[1].hitSoundVol = 1.0f;

        characterData.attackDatas[2].castSoundIdx = new int[] { 5 };
        characterData.attackDatas[2].hitSoundIdx = new int[] { 6 };
        characterData.attackDatas[2].castSoundVol = 0.3f;
        characterData.attackDatas[2].hitSoundVol = 5.0f;
        // The finisher is the only basic hit with hitDown, camera shake and an upward force
        // component of 4.8.
        characterData.attackDatas[2].hitDown = true;
        characterData.attackDatas[2].shakeCamWhenHit = true;
        characterData.attackDatas[2].attackForce = new Vector3[] { new Vector3(8, 4.8f, 0) };
        characterData.attackDatas[2].attackForceAir = new Vector3[] { new Vector3(11, 4.8f, 0) };

        //special attacks-----------------------------------------------------
        characterData.specialAttacks.Add(new SpecialAttack("backflip", 0));
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));//sp-attack1
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 0));//sp-attack2

        // Unlike attackDatas, specialAttacks is appended to rather than replaced, so indexes 0, 1
        // and 2 refer to the backflip, sp-attack1 and sp-attack2 only if the list was empty when
        // Start began.
        characterData.specialAttacks[0].type = SpecialAttackType.standard;
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("backflip", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }));
        characterData.specialAttacks[0].attackDatas[0].move = new Vector3(-6.5f, 5, 0);
        characterData.specialAttacks[0].attackDatas[0].moveSpeed = 5.5f;
        characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.2f;
        characterData.specialAttacks[0].attackDatas[0].moveTime = 0.75f;
        characterData.specialAttacks[0].attackDatas[0].moveEase = easeType.velocity;
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[] { 4 };
        characterData.specialAttacks[0].attackDatas[0].emitDust = true;
        characterData.specialAttacks[0].attackDatas[0].setGrounded = false;

        // These frequencies are starting values; setAILevel lowers the backflip's enableFrequency
        // to between 0.5 and 0.8 depending on level.
        characterData.specialAttacks[0].enable = true;
        characterData.specialAttacks[0].enableFrequency = 1;
        characterData.specialAttacks[0].useFrequency = 1;
        characterData.specialAttacks[0].position = new Vector3(4.75f, 0, 0);
        characterData.specialAttacks[0].size = new Vector3(2.75f, 2f, 4.15f);

        characterData.specialAttacks[1].type = SpecialAttackType.standard;
        // sp-attack1 is the only special attack given a cooldown here.
        characterData.specialAttacks[1].coolDownTime = 5.0f;
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack1a", 0.15f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack1b", 0.15f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack1c", 0.15f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        characterData.specialAttacks[1].attackDatas[0].rangeDamage = 0.7f;
        characterData.specialAttacks[1].attackDatas[1].rangeDamage = 0.7f;
        characterData.specialAttacks[1].attackDatas[2].rangeDamage = 1f;
        characterData.specialAttacks[1].attackDatas[2].shakeCamWhenHit = true;
        characterData.specialAttacks[1].attackDatas[2].hitDown = true;
        // The three arrows spawn at staggered delays of 0.4, 0.71 and 1.07, gaps of 0.31 and 0.36,
        // each paired with its own sound delay close to its spawn.
        characterData.specialAttacks[1].attackDatas[0].createObjectDelay = 0.4f;
        characterData.specialAttacks[1].attackDatas[1].createObjectDelay = 0.71f;
        characterData.specialAttacks[1].attackDatas[2].createObjectDelay = 1.07f;
        characterData.specialAttacks[1].attackDatas[0].castSoundDelay = 0.43f;
        characterData.specialAttacks[1].attackDatas[1].castSoundDelay = 0.75f;
        characterData.specialAttacks[1].attackDatas[2].castSoundDelay = 1f;

        // Shared settings for all three arrows; this loop runs before the finisher's forces are
        // set below, so those later assignments are the ones that remain.
        for (int i = 0; i < characterData.specialAttacks[1].attackDatas.Count; i++)
        {
            characterData.specialAttacks[1].attackDatas[i].attackForce = new Vector3[] { new Vector3(0f, 0f, 0f) };
            characterData.specialAttacks[1].attackDatas[i].attackForceAir = new Vector3[] { new Vector3(0f, 2.5f, 0f) };
            characterData.specialAttacks[1].attackDatas[i].castSoundIdx = new int[] { 0 };
            characterData.specialAttacks[1].attackDatas[i].hitSoundIdx = new int[] { 1 };
            characterData.specialAttacks[1].attackDatas[i].castSoundVol = 1.5f;
            characterData.specialAttacks[1].attackDatas[i].hitSoundVol = 1.2f;
            characterData.specialAttacks[1].attackDatas[i].hitParticleIdx = 0;

            // Each arrow is spawned from the arrowRelease locator with a force of 45 forward and
            // 2.75 up, lives 3, and is removed when it hits.
            characterData.specialAttacks[1].attackDatas[i].createObject = true;
            characterData.specialAttacks[1].attackDatas[i].createObjectUseLocator = true;
            characterData.specialAttacks[1].attackDatas[i].createObjectName = "arrow";
            characterData.specialAttacks[1].attackDatas[i].createObjectLocator = "arrowRelease";
            characterData.specialAttacks[1].attackDatas[i].createObjectLifeTime = 3;
            characterData.specialAttacks[1].attackDatas[i].createObjectForce = new Vector3(45f, 2.75f, 0);
            characterData.specialAttacks[1].attackDatas[i].createObjectType = CreateObjectType.prefab;
            characterData.specialAttacks[1].attackDatas[i].createObjectAttackType = ObjectAttackType.throwObject;
            characterData.specialAttacks[1].attackDatas[i].createObjectKillWhenHit = true;
        }

        // Must stay after the loop: the loop gives every arrow zero ground force, and moving these
        // lines above it would lose the third arrow's knock-up force of 8 by 4.8.
        characterData.specialAttacks[1].attackDatas[2].attackForce = new Vector3[] { new Vector3(8, 4.8f, 0) };
        characterData.specialAttacks[1].attackDatas[2].attackForceAir = new Vector3[] { new Vector3(11f, 4.8f, 0f) };

        // Starts disabled with zero frequencies; setAILevel later sets its frequencies but never
        // its enable flag, so among the shown methods only initBaseData turns it on.
        characterData.specialAttacks[1].enable = false;
        characterData.specialAttacks[1].enableFrequency = 0;
        characterData.specialAttacks[1].useFrequency = 0;
        characterData.specialAttacks[1].position = new Vector3(8.75f, 0, 0);
        characterData.specialAttacks[1].size = new Vector3(4.75f, 2f, 2.5f);

        // Marked thinkCustom; Start subscribes SPAttack2 to CustomSP, and that handler starts this
        // entry's coroutine when called with a SpecialAttack named sp-attack2.
        characterData.specialAttacks[2].type = SpecialAttackType.thinkCustom;
        characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack2a", 0.01f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack2b", 0.01f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack2c", 0.01f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        characterData.specialAttacks[2].attackDatas[0].rangeDamage = 0.63f;
        characterData.specialAttacks[2].attackDatas[1].rangeDamage = 0.63f;
        characterData.specialAttacks[2].attackDatas[2].rangeDamage = 0.63f;
        characterData.specialAttacks[2].attackDatas[0].magicDamage = 0.52f;
        characterData.specialAttacks[2].attackDatas[1].magicDamage = 0.52f;
        characterData.specialAttacks[2].attackDatas[2].magicDamage = 0.52f;
        // All three flame arrows share the same 0.75 spawn and sound delay, so what separates them
        // is the random end range set in the loop.
        characterData.specialAttacks[2].attackDatas[0].createObjectDelay = 0.75f;
        characterData.specialAttacks[2].attackDatas[1].createObjectDelay = 0.75f;
        characterData.specialAttacks[2].attackDatas[2].createObjectDelay = 0.75f;
        characterData.specialAttacks[2].attackDatas[0].castSoundDelay = 0.75f;
        characterData.specialAttacks[2].attackDatas[1].castSoundDelay = 0.75f;
        characterData.specialAttacks[2].attackDatas[2].castSoundDelay = 0.75f;

        for (int i = 0; i < characterData.specialAttacks[2].attackDatas.Count; i++)
        {
            // The first arrow keeps its default createObjectRandomEndRange; only the second and
            // third get 4.5.
            if (i > 0)
            {
                characterData.specialAttacks[2].attackDatas[i].createObjectRandomEndRange = 4.5f;
            }
            characterData.specialAttacks[2].attackDatas[i].attackForce = new Vector3[] { new Vector3(5, 0f, 0f) };
            characterData.specialAttacks[2].attackDatas[i].attackForceAir = new Vector3[] { new Vector3(0f, 2.5f, 0f) };
            characterData.specialAttacks[2].attackDatas[i].castSoundIdx = new int[] { 0 };
            characterData.specialAttacks[2].attackDatas[i].hitSoundIdx = new int[] { 1 };
            characterData.specialAttacks[2].attackDatas[i].castSoundVol = 1.5f;
            characterData.specialAttacks[2].attackDatas[i].hitSoundVol = 1.2f;
            characterData.specialAttacks[2].attackDatas[i].hitParticleIdx = 0;
            characterData.specialAttacks[2].attackDatas[i].shakeCamWhenHit = true;

            characterData.specialAttacks[2].attackDatas[i].createObject = true;
            characterData.specialAttacks[2].attackDatas[i].createObjectFlip = false;
            characterData.specialAttacks[2].attackDatas[i].createObjectUseLocator = true;
            characterData.specialAttacks[2].attackDatas[i].createObjectUseLocatorDir = true;
            characterData.specialAttacks[2].attackDatas[i].createObjectRotateByVelocity = true;
            // Flame arrows spawn from the sp2Release locator, follow its direction and rotate with
            // their velocity, unlike the plain arrows of sp-attack1.
            characterData.specialAttacks[2].attackDatas[i].createObjectName = "flameArrow";
            characterData.specialAttacks[2].attackDatas[i].createObjectLocator = "sp2Release";
            characterData.specialAttacks[2].attackDatas[i].createObjectLifeTime = 15;
            characterData.specialAttacks[2].attackDatas[i].createObjectForce = new Vector3(35f, 2.15f, 0);
            characterData.specialAttacks[2].attackDatas[i].createObjectType = CreateObjectType.prefab;
            characterData.specialAttacks[2].attackDatas[i].createObjectAttackType = ObjectAttackType.throwObject;
            characterData.specialAttacks[2].attackDatas[i].createObjectFollowType = FollowTarget.fullForce;
            // Unlike the sp-attack1 arrows, flame arrows are not removed on hit and live 15
            // instead of 3, with a collider active from 0 for a duration of 5.
            characterData.specialAttacks[2].attackDatas[i].createObjectKillWhenHit = false;
            characterData.specialAttacks[2].attackDatas[i].attackForce = new Vector3[] { new Vector3(0, 0, 0) };
            characterData.specialAttacks[2].attackDatas[i].attackForceAir = new Vector3[] { new Vector3(1, 1.8f, 0) };
            characterData.specialAttacks[2].attackDatas[i].createObjectColliderDuration = 5;
            characterData.specialAttacks[2].attackDatas[i].createObjectColliderStart = 0;
        }

        characterData.specialAttacks[2].enable = true;
        characterData.specialAttacks[2].enableFrequency = 1;
        characterData.specialAttacks[2].useFrequency = 1;

        //level setting
        setAILevel(AILevel);

        // initSPAttackData and refreshData run only after setAILevel has applied the level values,
        // so the data they work from is the level-adjusted data.
        initSPAttackData();
        // transform.Find with a plain name searches direct children; if no child called
        // BaseAttackRange exists it returns null and reading .gameObject throws.
        atkRangeBox = transform.Find("BaseAttackRange").gameObject;
        // Unity calls Start once per component, so SPAttack2 is subscribed once; GetComponent
        // returns the first EnemyAI1 on this GameObject, which can be this elfAI since it derives
        // from EnemyAI1.
        GetComponent<EnemyAI1>().CustomSP += new EnemyAI1.customSP(SPAttack2);
        refreshData();
        Debug.Log(gameObject.name + " init complete.");
    }

    public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
    {
        // Only the sp3Sound event gets extra handling here; every event, this one included, is
        // still passed on to the base afterwards.
        if (frameEvent.eventString == "sp3Sound")
        {
            playSound(0, 2);
        }

        base.OnSpriteFrameStart(frameEvent);
    }

    IEnumerator getRange()
    {
        // WaitForSeconds uses scaled game time, so the range is read and data refreshed 0.1 scaled
        // seconds after the coroutine starts.
        yield return new WaitForSeconds(0.1f);
        getBaseAttackRange();
        refreshData();
    }

    public override void initBaseData()
    {
        // Base data is set first and then the level, experience and stat fields are overwritten
        // with this character's values.
        base.initBaseData();

        characterData.level = 1;
        characterData.exp = 5;
        characterData.STR = 8;
        characterData.DEF = 0;

        // The guard checks only for a non-empty list but indexes 1 and 2 are then used, so all
        // three special attacks must already exist; this is what enables sp-attack1, which Start
        // leaves disabled.
        if (characterData.specialAttacks.Count > 0)
        {
            characterData.specialAttacks[1].enable = true;
            characterData.specialAttacks[1].useFrequency = 1.0f;
            characterData.specialAttacks[2].enable = true;
            characterData.specialAttacks[2].useFrequency = 1;
        }
    }

    public override void OnCollisionEnter(Collision col)
    {
        Debug.Log("Elf OnCollisionEnter");
        // While the backflip animation plays and the ground check is enabled, a collision switches
        // to backflipEnd and returns, so base collision handling is skipped for that contact;
        // every other case falls through to the base.
        if (animator.IsAnimationPlaying("backflip"))
        {
            if (isGroundCheckEnable())
            {
                animator.Play("backflipEnd");
                return;
            }
        }
        base.OnCollisionEnter(col);
    }

    public void SPAttack2(Vector3 targetPos, SpecialAttack sp)
    {
        // Any SpecialAttack not named sp-attack2 is ignored; for a match the coroutine is given
        // characterData.specialAttacks[2] rather than the sp argument.
        if(sp.name == "sp-attack2")
        {
            StartCoroutine(startSPAttack(characterData.spCastParticleIdx, Vector3.zero, characterData.specialAttacks[2], 0, new Vector3()));
        }
    }

    public void setAILevel(int lv)
    {
        Debug.Log(this.ToString() + " called setAILevel(" + lv + "), List status: " + characterData.specialAttacks.Count);
        // AILevel is stored before the switch, so it changes even for values outside 0 to 4, where
        // the default branch leaves every tuning value as Start set it.
        AILevel = lv;
        // Levels rise in pace from 0 to 4: speed goes 4.75, 4.85, 5.3, 5.8, 6.3, attackDelayTime
        // falls 0.5, 0.4, 0.3, 0.2, 0.1, and the think window narrows from 0.8 to 1.5 down to 0.15
        // to 0.5; fastMoveToBack is off at levels 0 and 1 and on from 2.
        switch (lv)
        {
            case 0:
                characterData.speed = 4.75f;
                fastMoveSpeed = 6.0f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.5f;
                attackComboTime = 0.05f;
                minMoveTime = 1.0f;
                maxMoveTime = 1.8f;
                minThinkTime = 0.8f;
                maxThinkTime = 1.5f;
                randomMoveTime = 2f;
                sweepTestRange = 1.5f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 9.5f;
                moveBackPercentage = 0.1f;
                moveBackZRange = 1;
                fastMoveToBack = false;
                thinkWhenFastMove = true;

                // Same guard as initBaseData: a non-empty list is assumed to hold all three
                // entries. Level 0 is the only level that resets the backflip's useFrequency; the
                // others leave the 1 from Start.
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.5f;
                    characterData.specialAttacks[0].useFrequency = 1;
                    characterData.specialAttacks[1].useFrequency = 1.0f;
                    characterData.specialAttacks[1].enableFrequency = 0.5f;
                    characterData.specialAttacks[2].enable = true;
                    // At level 0 the flame volley's useFrequency is halved to 0.5, against 0.7 at
                    // level 1 and 1 from level 2 up.
                    characterData.specialAttacks[2].useFrequency = 0.5f;
                }
                break;
            case 1:
                characterData.speed = 4.85f;
                fastMoveSpeed = 6.2f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.4f;
                attackComboTime = 0.05f;
                minMoveTime = 1.0f;
                maxMoveTime = 1.5f;
                minThinkTime = 0.65f;
                maxThinkTime = 0.9f;
                randomMoveTime = 2;
                sweepTestRange = 1.5f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 9.5f;
                // moveBackPercentage climbs with level: 0.1 at level 0, 0.2 at levels 1 and 2, 0.3
                // at level 3 and 0.5 at level 4.
                moveBackPercentage = 0.2f;
                moveBackZRange = 1;
                fastMoveToBack = false;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.6f;
                    characterData.specialAttacks[1].useFrequency = 1.0f;
                    characterData.specialAttacks[1].enableFrequency = 0.6f;
                    characterData.specialAttacks[2].enable = true;
                    characterData.specialAttacks[2].useFrequency = 0.7f;
                }
                break;
            case 2:
                characterData.speed = 5.3f;
                fastMoveSpeed = 6.4f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.3f;
                attackComboTime = 0.05f;
                minMoveTime = 0.9f;
                maxMoveTime = 1.15f;
                minThinkTime = 0.5f;
                maxThinkTime = 0.8f;
                randomMoveTime = 2;
                sweepTestRange = 1.5f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 9.5f;
                moveBackPercentage = 0.2f;
                moveBackZRange = 1;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.7f;
                    characterData.specialAttacks[1].useFrequency = 1.0f;
                    characterData.specialAttacks[1].enableFrequency = 0.7f;
                    characterData.specialAttacks[2].enable = true;
                    characterData.specialAttacks[2].useFrequency = 1f;
                }
                break;
            case 3:
                characterData.speed = 5.8f;
                fastMoveSpeed = 6.8f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.2f;
                attackComboTime = 0.05f;
                minMoveTime = 0.8f;
                maxMoveTime = 1f;
                minThinkTime = 0.25f;
                maxThinkTime = 0.5f;
                randomMoveTime = 2;
                sweepTestRange = 1.5f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 9.5f;
                moveBackPercentage = 0.3f;
                moveBackZRange = 1;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.7f;
                    characterData.specialAttacks[1].useFrequency = 1.0f;
                    // Level 3 raises sp-attack1's enableFrequency to 0.8 while the backflip stays
                    // at 0.7, the same backflip value as level 2.
                    characterData.specialAttacks[1].enableFrequency = 0.8f;
                    characterData.specialAttacks[2].enable = true;
                    characterData.specialAttacks[2].useFrequency = 1f;
                }
                break;
            case 4:
                characterData.speed = 6.3f;
                fastMoveSpeed = 7f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.1f;
                attackComboTime = 0.05f;
                minMoveTime = 0.65f;
                maxMoveTime = 1.15f;
                minThinkTime = 0.15f;
                maxThinkTime = 0.5f;
                randomMoveTime = 2;
                sweepTestRange = 1.5f;
                moveTargeRandomRange = 8.5f;
                // Level 4 is the only level that lowers closestDistant, to 8.5 from the 9.5 used
                // elsewhere.
                closestDistant = 8.5f;
                moveBackPercentage = 0.5f;
                moveBackZRange = 1;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.8f;
                    characterData.specialAttacks[1].useFrequency = 1.0f;
                    characterData.specialAttacks[1].enableFrequency = 0.8f;
                    characterData.specialAttacks[2].enable = true;
                    characterData.specialAttacks[2].useFrequency = 1f;
                }
                break;
            // Unlisted levels change nothing, so Start's own values, including fastMoveToBack true
            // and speed 6.5, stay in force.
            default:
                break;
        }
    }
}
