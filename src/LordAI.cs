/*
 * Sets up an enemy on top of EnemyAI1. Start fills characterData with two basic attacks and four
 * special-attack entries and sets default movement and AI timing. It then calls setAILevel, whose
 * per-level table replaces most of those timings, and subscribes to MainControl's SPAttackStart
 * event. The special-attack-3 sequence is spread over several methods: the start handler calls
 * disableGroundCheck, the SP3GunFire sprite frame event moves the character with entry 3's data
 * and plays sp-attack3End, and OnCollisionEnter turns a collision during that animation into
 * onGround. The GunFire frame event spawns a pooled particle at the gun locator.
 */
using System.Collections;
using DG.Tweening;
using SpriteFactory;
using CharController;
using UnityEngine;
using Random = UnityEngine.Random;
using System;
public class lordAI :EnemyAI1,SetAI
{
    public override void Start()
    {
        // Calling base.Start first lets every assignment below replace whatever the base class set
        // for the same fields.
        base.Start();
        characterData.name="Olafur";
        //-----------------------------------------------
        characterData.attackDatas = new System.Collections.Generic.List<CharController.AttackData>();
        //attack 1
        characterData.attackDatas.Add(new CharController.AttackData("attack1", 0.1f,-1, new[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        //attack 2
        characterData.attackDatas.Add(new CharController.AttackData("attack2", 0.2f,-1, new[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        //-----------------------------------------------
        characterData.speed=6.5f;
        characterData.speedZ=1.6f;
        characterData.targetTags = new string[] { "player","allies" };
        characterData.unAttackSpriteName = new[] {"down"};
        avoidTag = new[] { "sceneObject","boss","obstacle" };
        characterData.recoverySpriteName=new[]{"hit1", "hit2", "hitfly", "down", "getup", "onGround"};
        //AI data
        maxCombo = 2;
        // maxCombo, baseComboTime, doSweepTest and hpDmgCountTime keep these values at every AI
        // level. characterData.speed and every other field from fastMoveSpeed down to
        // thinkWhenFastMove are reassigned by setAILevel for levels 0 to 4, so for those levels
        // these lines are only a fallback. For example, sweepTestRange 1.0 here becomes 1.5 at
        // every level.
        baseComboTime = 2.35f;
        doSweepTest = true;
        fastMoveSpeed = 5.2f;
        fastMovePlaySpeed = 1.45f;
        hpDmgCountTime = 5f;
        attackDelayTime = 0.8f;
        attackComboTime = 0.25f;
        minMoveTime = 1.15f;
        maxMoveTime = 2.0f;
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
        //
        canInvincible=true;
        //
        characterData.canFrost =false;
        characterData.dodgeEnable=false;
        characterData.dodgeDustIdx=3;
        characterData.dodgeDustPos=new Vector3(0f,-1.7f,0f);
        // Character-wide hit particle index 0; basic attack 1 and special entries 1 and 2 set
        // index 2 on their own attack data instead.
        characterData.hitParticleIdx = 0;
        //-----------------------------------------------
        characterData.attackDatas[0].damage = 1f;
        // Basic attack 0 gets melee damage and attack 1 only rangeDamage, which matches the bullet
        // that attack 1 spawns below; both also get separate air damage values.
        characterData.attackDatas[1].rangeDamage = 1f;
        characterData.attackDatas[0].damageAir =0.8f;
        characterData.attackDatas[1].damageAir = 0.9f;
        characterData.attackDatas[0].castSoundIdx = new int[]{0};
        characterData.attackDatas[0].hitSoundIdx=new int[]{1};
        characterData.attackDatas[0].castSoundDelay =0.36f;
        characterData.attackDatas[0].castSoundVol = 1.3f;
        characterData.attackDatas[0].hitSoundVol = 1.20f;
        //
        characterData.attackDatas[1].castSoundIdx = new int[]{2};
        // Melee attack 0 plays hit sound 1, while attack 1 and the other bullet-firing entries use
        // -1 as their hit sound index.
        characterData.attackDatas[1].hitSoundIdx = new int[]{-1};
        // The cast sound delay of 0.40 s lines up with the bullet's createObjectDelay of 0.4 s
        // below, and the move starting at 0.5 s comes after both.
        characterData.attackDatas[1].castSoundDelay = 0.40f;
        characterData.attackDatas[1].castSoundVol = 1.5f;
        characterData.attackDatas[1].hitSoundVol = 1.0f;
        characterData.attackDatas[1].hitParticleIdx = 2;
        // The negative X component makes this move run opposite to the bullet's positive X force
        // of 125.
        characterData.attackDatas[1].move =new Vector3(-3.75f,0f,0f);
        characterData.attackDatas[1].moveDelay = 0.5f;
        characterData.attackDatas[1].moveEase = easeType.velocity;
        // The same bullet block (prefab bullet, GunFire1 locator, 2.5 s lifetime, force 125 on X,
        // not killed on hit) is repeated for special entries 1 and 2, so changing the bullet means
        // editing all three places.
        characterData.attackDatas[1].createObject=true;
        characterData.attackDatas[1].createObjectUseLocator=true;
        characterData.attackDatas[1].createObjectName="bullet";
        characterData.attackDatas[1].createObjectLocator="GunFire1";
        characterData.attackDatas[1].createObjectDelay=0.4f;
        characterData.attackDatas[1].createObjectLifeTime=2.5f;
        characterData.attackDatas[1].createObjectForce=new Vector3(125f,0f,0f);
        characterData.attackDatas[1].createObjectType=CreateObjectType.prefab;
        characterData.attackDatas[1].createObjectAttackType=ObjectAttackType.throwObject;
        characterData.attackDatas[1].createObjectKillWhenHit=false;
        //-----------------------------------------------
        characterData.attackDatas[0].hitDown = false;
        // Attack 0 pushes only along X and does not knock down. Attack 1 knocks down and adds an
        // upward push of 5.8, both on the ground and in the air.
        characterData.attackDatas[0].shakeCamWhenHit = true;
        characterData.attackDatas[0].attackForce = new[] { new Vector3(7.75f, 0f, 0f) };
        characterData.attackDatas[0].attackForceAir = new[] { new Vector3(8f, 4.8f, 0f) };
        //
        characterData.attackDatas[1].hitDown = true;
        characterData.attackDatas[1].shakeCamWhenHit = true;
        characterData.attackDatas[1].attackForce = new[] { new Vector3(8.0f, 5.8f, 0f) };
        characterData.attackDatas[1].attackForceAir = new[] { new Vector3(11f, 5.8f, 0f) };
        //special attacks
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
        // These entries are used by index everywhere: setAILevel and initBaseData tune 0 to 2, and
        // OnSpriteFrameStart reads 3 (sp-attack3End) directly on the SP3GunFire frame event. The
        // name strings matter too, since LordAI_SPAttackStart compares against sp-attack3.
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 0));
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack3", 0));
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack3End", 0));
        //-----------------------------------------------
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0f, -1, new[] { new Vector3(-0.2f, 0.9f, 0f) }));
        //
        characterData.specialAttacks[0].attackDatas[0].attackForce = new[] { new Vector3(0.75f, 13.0f, 0f) };
        characterData.specialAttacks[0].attackDatas[0].attackForceAir = new[] { new Vector3(0.75f, 13.2f, 0f) };
        // The block force is a purely horizontal push of 15, far stronger on X than the normal
        // force's 0.75, whose main part is the upward 13.
        characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new[] { new Vector3(15f, 0f, 0f) };
        characterData.specialAttacks[0].attackDatas[0].hitDown = true;
        //
        characterData.specialAttacks[0].attackDatas[0].move = new Vector3(10f, 0f, 0f);
        // The move of 10 on X starts after 0.42 s, the same delay as this entry's cast sound, and
        // runs with moveSpeed 4.25 easing toward moveSpeedEnd 2.0.
        characterData.specialAttacks[0].attackDatas[0].moveSpeed=4.25f;
        characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.42f;
        characterData.specialAttacks[0].attackDatas[0].moveSpeedEnd=2.0f;
        characterData.specialAttacks[0].attackDatas[0].moveOffset=0.1f;
        //
        characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.12f;
        // A damage of 1.2 is higher than basic attack 0's 1.0.
        characterData.specialAttacks[0].attackDatas[0].damage = 1.2f;
        characterData.specialAttacks[0].attackDatas[0].damageAir = 0.8f;
        //
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx =new int[]{4};
        characterData.specialAttacks[0].attackDatas[0].hitSoundIdx=new int[]{1};
        characterData.specialAttacks[0].attackDatas[0].castSoundVol=1.45f;
        characterData.specialAttacks[0].attackDatas[0].hitSoundVol=1.2f;
        characterData.specialAttacks[0].attackDatas[0].castSoundDelay=0.42f;
        //
        characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit=true;
        characterData.specialAttacks[0].attackDatas[0].emitDust=true;
        characterData.specialAttacks[0].attackDatas[0].knockBackPower=25f;
        characterData.specialAttacks[0].attackDatas[0].moveEase=easeType.linear;
        //
        characterData.specialAttacks[0].enable = true;
        // These frequencies of 1 are only starting values: setAILevel lowers enableFrequency to
        // 0.5, 0.6, 0.7, 0.7 or 0.8 for levels 0 to 4.
        characterData.specialAttacks[0].useFrequency=1f;
        characterData.specialAttacks[0].enableFrequency = 1f;
        // Entries 0 and 1 are placed by position and size. Entry 1's box sits further out on X
        // (5.9 against 3.7) and is wider (4.5 against 2.5). Entry 2 uses minimum and maximum
        // trigger distances instead.
        characterData.specialAttacks[0].position = new Vector3(3.7f, 0.45f, 0f);
        characterData.specialAttacks[0].size = new Vector3(2.5f, 1.25f, 3.0f);
        //-----------------------------------------------
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2",0f,-1,new[]{new Vector3(-0.2f,0.9f,0f)}));
        //
        characterData.specialAttacks[1].type = SpecialAttackType.standard;
        // Entry 1 starts disabled with zero frequencies. setAILevel sets enable true and
        // enableFrequency 0.5 to 0.8 for levels 0 to 4, and initBaseData sets enable and
        // useFrequency to 1. Its useFrequency stays 0 while only setAILevel has run.
        characterData.specialAttacks[1].coolDownTime =1.5f;
        characterData.specialAttacks[1].enable = false;
        characterData.specialAttacks[1].enableFrequency =  0f;
        characterData.specialAttacks[1].useFrequency = 0f;
        characterData.specialAttacks[1].position = new Vector3(5.9f, 0.45f, 0f);
        characterData.specialAttacks[1].size = new Vector3(4.5f, 2.0f,2.0f);
        //
        characterData.specialAttacks[1].attackDatas[0].attackForce = new[] { new Vector3(8f, 4f, 0f) };
        characterData.specialAttacks[1].attackDatas[0].attackForceAir = new[] { new Vector3(8f, 4f, 0f) };
        characterData.specialAttacks[1].attackDatas[0].rangeDamage = 1f;
        characterData.specialAttacks[1].attackDatas[0].hitDown = true;
        // A hit freeze of 0.01 s, against 0.12 s for entry 0 and 0.05 s for entry 2.
        characterData.specialAttacks[1].attackDatas[0].hitFreezeTime = 0.01f;
        characterData.specialAttacks[1].attackDatas[0].hitParticleIdx = 2;
        //
        characterData.specialAttacks[1].attackDatas[0].castSoundDelay = 0.82f;
        // The cast sound at 0.82 s matches this entry's bullet createObjectDelay of 0.82 s.
        characterData.specialAttacks[1].attackDatas[0].castSoundVol = 1.75f;
        //
        characterData.specialAttacks[1].attackDatas[0].castSoundIdx = new int[]{2};
        characterData.specialAttacks[1].attackDatas[0].hitSoundIdx = new int[]{-1};
        //-----------------------------------------------
        characterData.specialAttacks[1].attackDatas[0].createObject=true;
        characterData.specialAttacks[1].attackDatas[0].createObjectUseLocator=true;
        characterData.specialAttacks[1].attackDatas[0].createObjectName="bullet";
        characterData.specialAttacks[1].attackDatas[0].createObjectLocator="GunFire1";
        characterData.specialAttacks[1].attackDatas[0].createObjectDelay=0.82f;
        characterData.specialAttacks[1].attackDatas[0].createObjectLifeTime=2.5f;
        characterData.specialAttacks[1].attackDatas[0].createObjectForce=new Vector3(125f,0f,0f);
        characterData.specialAttacks[1].attackDatas[0].createObjectType=CreateObjectType.prefab;
        characterData.specialAttacks[1].attackDatas[0].createObjectAttackType=ObjectAttackType.throwObject;
        characterData.specialAttacks[1].attackDatas[0].createObjectKillWhenHit=false;
        //
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2End", 0f, -1, new[] { new Vector3(-0.2f, 0.9f, 0f) }));
        //
        characterData.specialAttacks[1].attackDatas[1].move = new Vector3(-4.2f, 0f, 0f);
        // Entry 1's second attack data, sp-attack2End, moves -4.2 on X starting at 0.83 s, just
        // after the 0.82 s bullet spawn of the first one.
        characterData.specialAttacks[1].attackDatas[1].moveEase = easeType.velocity;
        characterData.specialAttacks[1].attackDatas[1].moveDelay = 0.83f;
        //-----------------------------------------------
        characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3", 0f, -1, new[] { new Vector3(-0.2f, 0.9f, 0f) }));
        //
        characterData.specialAttacks[2].type = SpecialAttackType.moveUseMyFaceDir;
        characterData.specialAttacks[2].randomOffsetX = 0.5f;
        characterData.specialAttacks[2].randomOffsetZ = 0.5f;
        characterData.specialAttacks[2].minTriggerDistance=3.75f;
        characterData.specialAttacks[2].maxTriggerDistance = 15f;
        //
        characterData.specialAttacks[2].enable = true;
        // setAILevel replaces this useFrequency of 1 with 0.5, 0.6 or 0.65 depending on level.
        characterData.specialAttacks[2].useFrequency = 1f;
        //
        characterData.specialAttacks[2].attackDatas[0].attackForce = new[] { new Vector3(5.0f, 5.0f, 0f) };
        characterData.specialAttacks[2].attackDatas[0].attackForceAir = new[] { new Vector3(6.0f, 6.2f, 0f) };
        characterData.specialAttacks[2].attackDatas[0].attackForceBlock = new[] { new Vector3(15f, 0f, 0f) };
        characterData.specialAttacks[2].attackDatas[0].hitParticleIdx=2;
        characterData.specialAttacks[2].attackDatas[0].hitDown = true;
        // setGrounded is false here and on entry 3, both of which move upward (2 on Y with jump
        // easing here, 5.15 on Y there). The landing back to onGround is done in OnCollisionEnter.
        characterData.specialAttacks[2].attackDatas[0].setGrounded=false;
        //
        characterData.specialAttacks[2].attackDatas[0].move=new Vector3(4.5f,2f,0f);
        characterData.specialAttacks[2].attackDatas[0].moveSpeed=3.75f;
        // moveTime 0.95 and moveDelay 0.60 set the jump's timing. The cast sound comes later, at
        // 1.42 s, while this entry's bullet delay is 0.
        characterData.specialAttacks[2].attackDatas[0].moveTime=0.95f;
        characterData.specialAttacks[2].attackDatas[0].moveDelay=0.60f;
        //
        characterData.specialAttacks[2].attackDatas[0].hitFreezeTime=0.05f;
        characterData.specialAttacks[2].attackDatas[0].rangeDamage=1f;
        //
        characterData.specialAttacks[2].attackDatas[0].castSoundVol = 1.75f;
        characterData.specialAttacks[2].attackDatas[0].castSoundDelay = 1.42f;
        //
        characterData.specialAttacks[2].attackDatas[0].castSoundIdx = new int[]{2};
        characterData.specialAttacks[2].attackDatas[0].hitSoundIdx = new int[]{-1};
        //
        characterData.specialAttacks[2].attackDatas[0].shakeCamWhenHit=true;
        characterData.specialAttacks[2].attackDatas[0].emitDust=true;
        characterData.specialAttacks[2].attackDatas[0].knockBackPower=25f;
        characterData.specialAttacks[2].attackDatas[0].moveEase=easeType.jump;
        //
        characterData.specialAttacks[2].attackDatas[0].createObject=true;
        // Unlike the other two bullet entries, this one aims by the locator's direction and turns
        // createObjectFlip off.
        characterData.specialAttacks[2].attackDatas[0].createObjectFlip=false;
        characterData.specialAttacks[2].attackDatas[0].createObjectUseLocator=true;
        characterData.specialAttacks[2].attackDatas[0].createObjectUseLocatorDir=true;
        characterData.specialAttacks[2].attackDatas[0].createObjectName= "bullet";
        characterData.specialAttacks[2].attackDatas[0].createObjectLocator="GunFire1";
        characterData.specialAttacks[2].attackDatas[0].createObjectDelay=0f;
        characterData.specialAttacks[2].attackDatas[0].createObjectLifeTime=2.5f;
        characterData.specialAttacks[2].attackDatas[0].createObjectForce=new Vector3(125f,0f,0f);
        characterData.specialAttacks[2].attackDatas[0].createObjectType=CreateObjectType.prefab;
        characterData.specialAttacks[2].attackDatas[0].createObjectAttackType=ObjectAttackType.throwObject;
        characterData.specialAttacks[2].attackDatas[0].createObjectKillWhenHit=false;
        //-----------------------------------------------
        characterData.specialAttacks[3].attackDatas.Add(new AttackData("sp-attack3End", 0f, -1, new[] { new Vector3(-0.2f, 0.9f, 0f) }));
        //
        characterData.specialAttacks[3].attackDatas[0].move = new Vector3(-3f, 5.15f, 0f);
        // Start, initBaseData and setAILevel give entry 3 no enable flag or frequencies. Its move
        // data is applied by OnSpriteFrameStart through lerpToPosition when the SP3GunFire frame
        // event fires.
        characterData.specialAttacks[3].attackDatas[0].moveEase = easeType.velocity;
        characterData.specialAttacks[3].attackDatas[0].setGrounded=false;
        //-----------------------------------------------
        setAILevel(AILevel);
        initSPAttackData();
        // Transform.Find without a path looks only at direct children and returns null when none
        // is named BaseAttackRange. Reading .gameObject then throws, so the object needs that
        // child.
        atkRangeBox = transform.Find("BaseAttackRange").gameObject;
        refreshData();
        // GetComponent returns null when there is no MainControl on this GameObject, so this
        // subscription needs that component to be present.
        GetComponent<MainControl>().SPAttackStart+=LordAI_SPAttackStart;
        //-----------------------------------------------
        Debug.Log(gameObject.name + " init complete.");
    }
    /// <summary>
    /// Runs for every special-attack start but acts only on the one named sp-attack3, which must
    /// match the entry name added in Start. It starts disableGroundCheck with 0.8 and false;
    /// OnCollisionEnter only lands the character while isGroundCheckEnable returns true.
    /// </summary>
    void LordAI_SPAttackStart(GameObject obj,SpecialAttack spInfo)
    {
        if(spInfo.name =="sp-attack3")
        {
            StartCoroutine(disableGroundCheck(0.8f,false));
        }
    }

    /// <summary>
    /// Handles two frame event strings and then always passes the event on to the base class, so
    /// handled events still get the base processing as well.
    /// </summary>
    public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
    {
        SpecialAttack info = new SpecialAttack();
        switch (frameEvent.eventString)
        {
            case "SP3GunFire":
                // The first attack data of entry 3 supplies the target move, speed, offset, ease,
                // time and jump start velocity. The lerp starts from the current position just
                // before sp-attack3End begins playing.
                info = characterData.specialAttacks[3];
                lerpToPosition(transform.position,info.attackDatas[0].move,info.attackDatas[0].moveSpeed,
                    info.attackDatas[0].moveOffset,
                    info.attackDatas[0].moveEase,info.attackDatas[0].moveTime,info.attackDatas[0]._jumpStartVelocityY);
                animator.Play("sp-attack3End");
                break;
            case "GunFire":
                // Takes particleEffects[1] from the pool at the GunFire1 locator. Multiplying the
                // locator rotation by the prefab's own rotation keeps the prefab's authored
                // orientation relative to the gun.
                PoolManager.instance.ReuseObject(particleEffects[1], animator.GetLocator("GunFire1").position, animator.GetLocator("GunFire1").rotation * particleEffects[1].transform.rotation, null);
                break;
        }

        base.OnSpriteFrameStart(frameEvent);
    }

    /// <summary>
    /// Waits 0.1 s, which is always at least one frame, then reads the base attack range and
    /// refreshes the data, in that order.
    /// </summary>
    IEnumerator getRange()
    {
        yield return new WaitForSeconds(0.1f);
        getBaseAttackRange();           
        refreshData();
    }

    /// <summary>
    /// After base.initBaseData, sets fixed stats and turns on special entries 1 and 2 at a
    /// useFrequency of 1; Start otherwise leaves entry 1 disabled with useFrequency 0.
    /// </summary>
    public override void initBaseData()
    {
        base.initBaseData();
        characterData.level = 1;
        characterData.exp = 5;
        characterData.STR=8;
        characterData.DEF=0;
        //
        if (characterData.specialAttacks.Count > 0)
        {
            characterData.specialAttacks[1].enable = true;
            characterData.specialAttacks[1].useFrequency =1f;
            //
            characterData.specialAttacks[2].enable = true;
            characterData.specialAttacks[2].useFrequency = 1f;
        }
    }

    /// <summary>
    /// While sp-attack3End is playing and ground checking is enabled, any collision, whatever it
    /// touches, stops the body and switches to onGround. The early return skips the base collision
    /// handling for that contact.
    /// </summary>
    public override void OnCollisionEnter(Collision col)
    {
        Debug.Log("Lord OnCollisionEnter");
        if (animator.IsAnimationPlaying("sp-attack3End")&& isGroundCheckEnable())
        {
            // The velocity is zeroed so the Rigidbody carries no motion into the onGround
            // animation.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            animator.Play("onGround");
            return;
        }
        base.OnCollisionEnter(col);
    }
    //
    public override void setAILevel(int lv)
    {
        Debug.Log(ToString()+" called setAILevel("+lv+"), List status: "+ characterData.specialAttacks.Count);
        // AILevel is stored before the switch. A level outside 0 to 4 is still recorded but
        // changes no other field, which leaves the values from Start in place.
        AILevel = lv;
        // Values tighten as the level rises. For example, minThinkTime and maxThinkTime go from
        // 1.0 and 1.5 s at level 0 to 0.12 and 0.45 s at level 4, attackDelayTime from 0.8 to 0.1
        // s, and characterData.speed from 4.75 to 6.75.
        switch (lv)
        {
            case 0:
                characterData.speed = 4.75f;
                fastMoveSpeed = 5.7f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.8f;
                attackComboTime = 0.1f;
                minMoveTime = 1.5f;
                maxMoveTime = 2.2f;
                minThinkTime = 1.0f;
                maxThinkTime = 1.5f;
                randomMoveTime = 2.0f;
                sweepTestRange = 1.5f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 9.5f;
                // moveBackPercentage rises with level: 0.1, 0.2, 0.2, 0.3 and 0.5 for levels 0 to
                // 4.
                moveBackPercentage = 0.1f;
                moveBackZRange = 1f;
                // Level 0 is the only level that turns fastMoveToBack off.
                fastMoveToBack = false;
                thinkWhenFastMove = true;
                //
                if (characterData.attackDatas.Count > 0)
                {
                    //
                }
                //
                if (characterData.specialAttacks.Count > 0)
                {
                    // Only level 0 sets entry 0's useFrequency; the other levels keep its current
                    // value, which Start sets to 1.
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.5f;
                    characterData.specialAttacks[0].useFrequency = 1f;
                    //
                    characterData.specialAttacks[1].enable=true;
                    characterData.specialAttacks[1].enableFrequency=0.5f;
                    //
                    characterData.specialAttacks[2].enable=true;
                    // Entry 2's useFrequency drops from Start's 1 to 0.5 here, and to 0.6 or 0.65
                    // at higher levels.
                    characterData.specialAttacks[2].useFrequency = 0.5f;
                }

                break;
            case 1:
                characterData.speed = 5.15f;
                fastMoveSpeed = 5.85f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.5f;
                attackComboTime = 0.07f;
                minMoveTime = 1f;
                maxMoveTime = 2.2f;
                minThinkTime = 0.5f;
                maxThinkTime = 0.85f;
                randomMoveTime = 2.0f;
                sweepTestRange = 1.5f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 9.5f;
                moveBackPercentage = 0.2f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                //
                if (characterData.attackDatas.Count > 0)
                {
                    //
                }
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.6f;
                    //
                    characterData.specialAttacks[1].enable=true;
                    characterData.specialAttacks[1].enableFrequency=0.6f;
                    //
                    characterData.specialAttacks[2].enable=true;
                    characterData.specialAttacks[2].useFrequency = 0.6f;
                }
                break;
            case 2:
                characterData.speed = 5.75f;
                fastMoveSpeed = 6.25f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.35f;
                attackComboTime = 0.05f;
                minMoveTime = 0.9f;
                maxMoveTime = 1.75f;
                minThinkTime = 0.45f;
                maxThinkTime = 0.7f;
                randomMoveTime = 2.0f;
                sweepTestRange = 1.5f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 9.5f;
                moveBackPercentage = 0.2f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                //
                if (characterData.attackDatas.Count > 0)
                {
                    //
                }
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.7f;
                    //
                    characterData.specialAttacks[1].enable=true;
                    characterData.specialAttacks[1].enableFrequency=0.7f;
                    //
                    characterData.specialAttacks[2].enable=true;
                    characterData.specialAttacks[2].useFrequency = 0.6f;
                }
                break;
            case 3:
                characterData.speed = 6.15f;
                fastMoveSpeed = 6.8f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.25f;
                attackComboTime = 0.07f;
                minMoveTime = 0.8f;
                maxMoveTime = 1.5f;
                minThinkTime = 0.35f;
                maxThinkTime = 0.5f;
                randomMoveTime = 2.0f;
                sweepTestRange = 1.5f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 9.5f;
                moveBackPercentage = 0.3f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                //
                if (characterData.attackDatas.Count > 0)
                {
                    //
                }
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.7f;
                    //
                    characterData.specialAttacks[1].enable=true;
                    characterData.specialAttacks[1].enableFrequency=0.7f;
                    //
                    characterData.specialAttacks[2].enable=true;
                    characterData.specialAttacks[2].useFrequency = 0.6f;
                }
                break;
            case 4:
                characterData.speed = 6.75f;
                fastMoveSpeed = 7.25f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.1f;
                attackComboTime = 0.05f;
                minMoveTime = 0.65f;
                maxMoveTime = 1.15f;
                minThinkTime = 0.12f;
                maxThinkTime = 0.45f;
                randomMoveTime = 2.0f;
                sweepTestRange = 1.5f;
                moveTargeRandomRange = 8.5f;
                // Level 4 is the only level that changes closestDistant from 9.5, lowering it to
                // 8.5.
                closestDistant = 8.5f;
                moveBackPercentage = 0.5f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                //
                if (characterData.attackDatas.Count > 0)
                {
                    //
                }
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.8f;
                    //
                    characterData.specialAttacks[1].enable=true;
                    characterData.specialAttacks[1].enableFrequency=0.8f;
                    //
                    characterData.specialAttacks[2].enable=true;
                    characterData.specialAttacks[2].useFrequency = 0.65f;
                }
                break;
        }
    }
}
