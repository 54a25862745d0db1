/*
 * Configures a melee skeleton enemy on top of EnemyAI1. Start lets the base initialise first, then
 * writes movement and timing fields, builds one normal attack and one special attack named
 * "dodge", and applies per-level tuning through setAILevel before getBaseAttackRange and
 * refreshData run. For AILevel 0 to 4, setAILevel overwrites most of the timing fields Start has
 * just written, so the switch values are the ones that take effect. The dodge is fired from
 * animation: OnSpriteFrameStart calls spAttack when a sprite frame carries the "dodge" event.
 * initBaseData replaces the base's level, exp and stat defaults.
 */
using UnityEngine;
using System.Collections.Generic;
using CharController;

/// <summary>
/// Everything not overridden below, including per-frame behaviour, comes from EnemyAI1 and the
/// SetAI interface.
/// </summary>
public class redSkeletonAI : EnemyAI1, SetAI
{
    public redSkeletonAI()
    {
    }

    public override void Update()
    {
        // Adds no per-frame logic of its own.
        base.Update();
    }

    public override void Start()
    {
        // The base runs first, so every field assigned below replaces whatever the base set.
        base.Start();

        //-- init charData
        characterData.speed = 3.5f;
        // setAILevel never touches speedZ, so 1.75 holds at every AI level, unlike speed, which
        // each level case replaces.
        characterData.speedZ = 1.75f;
        characterData.targetTags = new string[] { "player", "allies" };
        characterData.unAttackSpriteName = new string[] { "down" };
        avoidTag = new string[] { "sceneObject", "boss", "obstacle" };

        //-- 一段攻擊 (AI 狀態要 別的 模式才會用到)
        maxCombo = 1;
        // For AILevel 0 to 4, setAILevel overwrites the fields from here down to
        // thinkWhenFastMove, except baseComboTime, doSweepTest and hpDmgCountTime. For any other
        // level, every value written here stays.
        baseComboTime = 2.5f;
        doSweepTest = true;
        fastMoveSpeed = 5.2f;
        fastMovePlaySpeed = 1.45f;
        hpDmgCountTime = 5f;
        attackDelayTime = 0.8f;
        attackComboTime = 0.25f;
        minMoveTime = 1.5f;
        maxMoveTime = 3f;
        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;
        randomMoveTime = 2.0f;
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 7.5f;
        moveBackPercentage = 0.1f;
        moveBackZRange = 1.0f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;

        //-- 關閉閃躲 1-29-2017
        characterData.dodgeEnable = false;

        //-- 攻擊資料 attackDatas[0]
        characterData.attackDatas = new List<AttackData>();
        // The list was just replaced with a new one, which drops any attacks the base added, so
        // attack1 is entry 0 and the only normal attack.
        var newatk1 = new AttackData("attack1", 0.15f, -1, new Vector3[] { new Vector3(-0.2f, .9f, 0f) }, true);
        newatk1.damage = 1;
        newatk1.move = new Vector3(1f, 0f, 0f);
        newatk1.castSoundIdx = new int[] { 0 };
        newatk1.hitSoundIdx = new int[] { 1 };
        newatk1.castSoundVol = 0.65f;
        // The value 2 does not last: the loop after the special attack sets hitSoundVol to 0.8 for
        // every entry in attackDatas, attack1 included.
        newatk1.hitSoundVol = 2f;
        newatk1.castSoundDelay = 0.4f;
        characterData.attackDatas.Add(newatk1);
        //-- END of attackDatas[0]

        //-- 特殊攻擊 3/23
        //-- special attack type 1 閃避
        characterData.specialAttacks.Add(new SpecialAttack("dodge", 0));
        // specialAttacks is appended to, not replaced, so index 0 here and in setAILevel is the
        // dodge only if the list was empty before the Add.
        characterData.specialAttacks[0].type = SpecialAttackType.standard; 
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("dodge", 0f, -1, new Vector3[] { new Vector3(-0.2f, .9f, 0f) }));
        // The dodge move has a negative x, the opposite sign to attack1's move of +1 on x, along
        // with an upward y of 2.5.
        characterData.specialAttacks[0].attackDatas[0].move = new Vector3(-6.5f, 2.5f, 0f);
        characterData.specialAttacks[0].attackDatas[0].moveSpeed = 5.5f;
        characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.2f;
        characterData.specialAttacks[0].attackDatas[0].moveTime = 0.75f;
        characterData.specialAttacks[0].attackDatas[0].moveEase = easeType.velocity;
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[] { 2 };
        characterData.specialAttacks[0].attackDatas[0].castSoundVol = 2f;
        characterData.specialAttacks[0].attackDatas[0].emitDust = true;
        characterData.specialAttacks[0].attackDatas[0].setGrounded = false;

        characterData.specialAttacks[0].enable = true;
        // These frequencies are only starting values: setAILevel resets enableFrequency to between
        // 0.15 and 0.55 for levels 0 to 4 and keeps useFrequency at 1.
        characterData.specialAttacks[0].enableFrequency = 1.0f;
        characterData.specialAttacks[0].useFrequency = 1f;
        characterData.specialAttacks[0].position = new Vector3(4.75f, 0f, 0f);
        characterData.specialAttacks[0].size = new Vector3(2.75f, 2f, 4.15f);


        //--------------
        foreach (AttackData atk in characterData.attackDatas)
        {
            // Covers attackDatas only; the dodge stored inside specialAttacks keeps its cast
            // volume of 2.
            atk.hitSoundVol = 0.8f;
        }
        // Order matters here. Level tuning is applied only after all attack data exists, and
        // getBaseAttackRange and refreshData run last, once the attack list and level values are
        // both in place.
        setAILevel(AILevel);
        getBaseAttackRange();
        //-------------
        refreshData();

        Debug.Log(this.gameObject.name + " init complete.");
    }

    public override void initBaseData()
    {
        // Base defaults are set first, and then level, exp, STR and DEF replace them for this
        // enemy.
        base.initBaseData();

        characterData.level = 1;
        characterData.exp = 5;
        characterData.STR = 8;
        characterData.DEF = 0;
    }

    /// <summary>
    /// Only a frame event whose string equals "dodge" does anything; any other event string passes
    /// with no action here.
    /// </summary>
    public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
    {
        //-- sprite event calllback
        if (frameEvent.eventString == "dodge")
        {
            // The name must match the "dodge" SpecialAttack built in Start.
            spAttack("dodge", 0f);
        }
    }

    /// <summary>
    /// Each step from level 0 to 4 raises speed and fast-move speed, shortens attack delay, combo
    /// time and think times, and raises the dodge enable frequency. For example, level 0 waits 0.70
    /// before attacking and thinks for 1.2 to 1.8, while level 4 waits 0.3 and thinks for 0.6 to
    /// 1.2.
    /// </summary>
    public override void setAILevel(int lv)
    {
        Debug.Log(ToString() + " called setAILevel(" + lv + ")");
        // AILevel is stored before the switch, so a level outside 0 to 4 is still recorded but
        // changes no other field.
        AILevel = lv;

        switch (lv)
        {
            #region AI 等級 0
            case 0: // default
                characterData.speed = 3.85f;
                fastMoveSpeed = 4.5f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.70f;
                attackComboTime = 1.2f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 1.2f;
                maxThinkTime = 1.8f;
                randomMoveTime = 2.0f;
                sweepTestRange = 1.0f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.25f;
                moveBackZRange = 1.0f;
                // Level 0 is the only level with fastMoveToBack off.
                fastMoveToBack = false;
                thinkWhenFastMove = true;
                // Guards the index 0 access: if no special attack exists yet, as happens before
                // Start has added the dodge, only the movement values change.
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.15f;
                    characterData.specialAttacks[0].useFrequency = 1f;
                }
                break;
            #endregion
            #region AI 等級 1
            case 1:
                characterData.speed = 4.05f;
                fastMoveSpeed = 4.85f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.60f;
                attackComboTime = 1.15f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 0.9f;
                maxThinkTime = 1.6f;
                randomMoveTime = 2.0f;
                sweepTestRange = 1.0f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.35f;
                moveBackZRange = 1.0f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.25f;
                    characterData.specialAttacks[0].useFrequency = 1f;
                }
                break;
            #endregion
            #region AI 等級 2
            case 2:
                characterData.speed = 4.15f;
                fastMoveSpeed = 4.95f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.45f;
                attackComboTime = 1.1f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 0.8f;
                maxThinkTime = 1.4f;
                randomMoveTime = 2.0f;
                sweepTestRange = 1.0f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.45f;
                moveBackZRange = 1.0f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.35f;
                    characterData.specialAttacks[0].useFrequency = 1f;
                }
                break;
            #endregion
            #region AI 等級 3
            case 3:
                characterData.speed = 4.3f;
                fastMoveSpeed = 5.3f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.42f;
                attackComboTime = 0.8f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 0.7f;
                maxThinkTime = 1.3f;
                randomMoveTime = 2.0f;
                sweepTestRange = 1.0f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.45f;
                moveBackZRange = 1.0f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.45f;
                    characterData.specialAttacks[0].useFrequency = 1f;
                }
                break;
            #endregion
            #region AI 等級 4
            case 4:
                characterData.speed = 4.375f;
                fastMoveSpeed = 5.5f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.3f;
                attackComboTime = 0.4f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 0.6f;
                maxThinkTime = 1.2f;
                randomMoveTime = 2.0f;
                sweepTestRange = 1.0f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                // moveBackPercentage peaks here at 0.5, up from 0.25 at level 0.
                moveBackPercentage = 0.5f;
                moveBackZRange = 1.0f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.55f;
                    characterData.specialAttacks[0].useFrequency = 1f;
                }
                break;
            #endregion
        }
    }
}
