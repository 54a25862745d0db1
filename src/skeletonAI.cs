/*
 * Tunes an EnemyAI1-based enemy. Start lets the base class set up first, then overwrites movement,
 * timing and targeting fields. It replaces the attack list with a single "attack1" entry and
 * appends one special attack named "dodge". Last, it applies per-level values through setAILevel
 * before calling getBaseAttackRange and refreshData. setAILevel can run again later and rewrites
 * the same fields for levels 0 to 4, so most Start assignments act only as defaults.
 * OnSpriteFrameStart triggers the special attack from a sprite frame event.
 */
using UnityEngine;
using SpriteFactory;
using CharController;

public class skeletonAI : EnemyAI1 ,SetAI {
    /// <summary>
    /// Adds no behaviour of its own beyond the base update.
    /// </summary>
    public override void Update ()
    {
        base.Update ();
    }

	/// <summary>
	/// Base Start runs before any assignment below, so these values replace whatever it leaves in
	/// the same fields.
	/// </summary>
	public override void Start ()
    {
        base.Start ();

        // Setting base data
        characterData.speed = 3.5f;
        characterData.speedZ = 1.75f;

        characterData.targetTags = new string[] { "player", "allies" };
        characterData.unAttackSpriteName = new string[] { "down" };
        // Unlike the two soldier scripts, the avoid list here also includes "obstacle".
        avoidTag = new string[] { "sceneObject","boss","obstacle"};

        // One combo step, equal to the single entry placed in attackDatas below.
        maxCombo = 1;
        baseComboTime = 2.5f;

        // When AILevel is 0 to 4, setAILevel at the end of Start overwrites every field from here
        // to thinkWhenFastMove except doSweepTest and hpDmgCountTime. It also replaces
        // characterData.speed. At level 0, for example, speed 3.5 becomes 3.7 and fastMoveSpeed
        // 5.2 becomes 4.5.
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
        randomMoveTime = 2f;
        sweepTestRange = 1f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 7.5f;
        moveBackPercentage = 0.1f;
        moveBackZRange = 1f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;

        characterData.dodgeEnable = false;
        // A fresh list discards any attack entries the base stored, so attackDatas[0] below is
        // always the "attack1" entry just added.
        characterData.attackDatas = new System.Collections.Generic.List<AttackData>();
        characterData.attackDatas.Add( new AttackData("attack1", 0.15f, -1, new Vector3 [] { new Vector3( -0.2f, 0.9f, 0 ) }, true ) );

        characterData.attackDatas[0].damage = 1f;
        characterData.attackDatas[0].move = new Vector3( 1f, 0f, 0f );
        // new int[1] holds a single zero, so the cast sound uses index 0 while the hit sound uses
        // index 1.
        characterData.attackDatas[0].castSoundIdx = new int[1];
        characterData.attackDatas[0].hitSoundIdx = new int[1] { 1 };
        characterData.attackDatas[0].castSoundVol = 0.65f;
        characterData.attackDatas[0].hitSoundVol = 2f;
        characterData.attackDatas[0].castSoundDelay = 0.4f;

        // SpecialAttack (dodge)
        characterData.specialAttacks.Add( new SpecialAttack("dodge", 0 ) );
        // Index 0 is the dodge entry only if specialAttacks was empty before the Add above,
        // because the list is appended to, not recreated.
        characterData.specialAttacks[0].type = SpecialAttackType.standard;
        characterData.specialAttacks[0].attackDatas.Add( new AttackData("dodge", 0f, -1, new Vector3[] { new Vector3(-0.2f,0.9f,0f) } ) );
        characterData.specialAttacks[0].attackDatas[0].move = new Vector3( -6.5f, 2.5f, 0f);
        characterData.specialAttacks[0].attackDatas[0].moveSpeed = 5.5f;
        characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.2f;
        characterData.specialAttacks[0].attackDatas[0].moveTime = 0.75f;
        characterData.specialAttacks[0].attackDatas[0].moveEase = easeType.velocity;
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[1] { 2 };
        characterData.specialAttacks[0].attackDatas[0].castSoundVol = 2f;
        characterData.specialAttacks[0].attackDatas[0].emitDust = true;
        characterData.specialAttacks[0].attackDatas[0].setGrounded = false;
        // enableFrequency 1 is only a Start-time default: setAILevel lowers it to between 0.15 at
        // level 0 and 0.55 at level 4.
        characterData.specialAttacks[0].enable = true;
        characterData.specialAttacks[0].enableFrequency = 1f;
        characterData.specialAttacks[0].useFrequency = 1f;
        characterData.specialAttacks[0].position = new Vector3( 4.75f, 0f, 0f);
        characterData.specialAttacks[0].size = new Vector3( 2.75f, 2f, 4.15f);

        // Runs after the per-attack setup, so every base attack ends with hitSoundVol 0.8 and the
        // 2f assigned above does not survive. Entries in specialAttacks are not part of this list
        // and are left as they are.
        foreach (AttackData a in characterData.attackDatas)
        {
            a.hitSoundVol = 0.8f;
        }

        // set AI level
        setAILevel(AILevel);

        // Both calls come after setAILevel, so they run with the level-adjusted fields and the
        // finished attack entries already in place.
        getBaseAttackRange();
        refreshData();

        Debug.Log(base.gameObject.name + " init complete.");
    }

    /// <summary>
    /// Base defaults are applied first and then overwritten by these fixed level-one stats, which
    /// do not change with AILevel.
    /// </summary>
    public override void initBaseData()
    {
        base.initBaseData();

        // setting level data of this character
        characterData.level = 1;
        characterData.exp = 5;
        characterData.STR = 8;
        characterData.DEF = 0;
    }

    public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
    {
        // Only an eventString of exactly "dodge" has an effect: it fires the special attack of
        // that name. Every other frame event does nothing here, and the base handler is not
        // called.
        if (frameEvent.eventString == "dodge")
        {
            spAttack("dodge", 0f);
        }
    }

    // This can called any time, if you want to reset (random etc.)
    public override void setAILevel(int lv)
    {
        // Logs on every call, including the one made from Start.
        Debug.Log(this.ToString() + " called setAILevel(" + lv + ")");

        // AILevel is stored even when lv is outside 0 to 4. Such a value matches no case, so every
        // field keeps its current value.
        AILevel = lv;
        switch (lv)
        {
            // From level 0 to 4, speed goes 3.7 to 4.15, attackDelayTime 0.85 to 0.55,
            // attackComboTime 1.2 to 0.4, and dodge enableFrequency 0.15 to 0.55.
            case 0:
                characterData.speed = 3.7f;
                fastMoveSpeed = 4.5f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.85f;
                attackComboTime = 1.2f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 1.3f;
                maxThinkTime = 1.9f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 7.5f;
                closestDistant = 6.5f;
                moveBackPercentage = 0.25f;
                moveBackZRange = 1f;
                // Level 0 is the only level that turns fastMoveToBack off.
                fastMoveToBack = false;
                thinkWhenFastMove = true;

                // dodge enable
                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.15f;
                    characterData.specialAttacks[0].useFrequency = 1f;
                }
                break;

            case 1:
                characterData.speed = 3.85f;
                fastMoveSpeed = 4.85f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.7f;
                attackComboTime = 1.15f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 1f;
                maxThinkTime = 1.7f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 7.5f;
                closestDistant = 6.5f;

                moveBackPercentage = 0.35f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                // dodge enable
                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.25f;
                    characterData.specialAttacks[0].useFrequency = 1f;
                }
                break;

            case 2:
                characterData.speed = 4.0f;
                fastMoveSpeed = 4.95f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.62f;
                attackComboTime = 1.1f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 0.9f;
                maxThinkTime = 1.5f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 7.5f;
                closestDistant = 6.5f;

                moveBackPercentage = 0.45f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                // dodge enable
                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.35f;
                    characterData.specialAttacks[0].useFrequency = 1f;
                }
                break;

            case 3:
                characterData.speed = 4.1f;
                fastMoveSpeed = 5.3f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.55f;
                attackComboTime = 0.8f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 0.8f;
                maxThinkTime = 1.4f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 7.5f;
                closestDistant = 6.5f;

                moveBackPercentage = 0.45f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                // dodge enable
                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.45f;
                    characterData.specialAttacks[0].useFrequency = 1f;
                }
                break;

            case 4:
                characterData.speed = 4.15f;
                fastMoveSpeed = 5.5f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.55f;
                attackComboTime = 0.4f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 0.7f;
                maxThinkTime = 1.3f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 7.5f;
                closestDistant = 6.5f;

                moveBackPercentage = 0.5f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                // dodge enable
                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.55f;
                    characterData.specialAttacks[0].useFrequency = 1f;
                }
                break;
        }
    }
}
