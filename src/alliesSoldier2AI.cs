/*
 * Configures a three-hit melee soldier with one special attack on top of EnemyAI1. Start runs the
 * base setup, edits the first three entries of the existing attack list in place, and appends a
 * special attack with its own attack data, box position and size. It then calls setAILevel to
 * apply per-level speed, timing and special-attack frequency, after first scaling STR for the
 * "allies" tag and setting the search range to -1 for the "enemy" tag. getBaseAttackRange,
 * initSPAttackData and refreshData then run in that order. getRange repeats the range and refresh
 * steps after a short delay when it is run as a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharController;

public class alliesSoldier2AI : EnemyAI1, SetAI {

    public override void Start() {
        base.Start();
        characterData.speed = 3.5f;
        // Unlike the other two controllers here, this one also sets a separate Z-axis speed.
        characterData.speedZ = 1.7f;
        characterData.unAttackSpriteName = new string[] { "down" };
        // This avoid list names "boss" where the first soldier names "player".
        avoidTag = new string[] {                
                "sceneObject",
                "boss",
                "obstacle"
        };

        // Three combo steps, matching the three attack entries written below.
        maxCombo = 3;
        baseComboTime = 2.35f;
        doSweepTest = true;
        maxSearchTargetRange = 30;
        maxToLeaderRange = 150;

        fastMoveSpeed = 5.2f;
        fastMovePlaySpeed = 1.45f;

        hpDmgCountTime = 5;
        attackDelayTime = 0.8f;
        attackComboTime = 0.25f;

        minMoveTime = 1.5f;
        maxMoveTime = 3;

        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;

        randomMoveTime = 2;
        sweepTestRange = 1;
        moveTargeRandomRange = 8.5f;
        closestDistant = 7.5f;
        moveBackPercentage = 0.1f;
        moveBackZRange = 1f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;

        characterData.antiKnockdown = 0;
        characterData.maxAntiKnockdown = 0;
        characterData.knockDownRecovery = 7;
        characterData.dodgeEnable = false;

        // The list is not rebuilt here, so it must already hold at least three entries when Start
        // reaches this point; with fewer, indexing [2] throws ArgumentOutOfRangeException.
        characterData.attackDatas[0].damage = 0.75f;
        characterData.attackDatas[1].damage = 0.75f;
        characterData.attackDatas[2].damage = 1f;

        characterData.attackDatas[0].castSoundIdx = new int[1] { 0 };
        characterData.attackDatas[0].hitSoundIdx = new int[]{2};
        characterData.attackDatas[0].castSoundVol = 1f;
        characterData.attackDatas[0].hitSoundVol = 3;

        characterData.attackDatas[1].castSoundIdx = new int[1] { 0 };
        characterData.attackDatas[1].hitSoundIdx = new int[] { 2 };
        characterData.attackDatas[1].castSoundVol = 1f;
        characterData.attackDatas[1].hitSoundVol = 3;

        characterData.attackDatas[2].castSoundIdx = new int[1] { 0 };
        // The third hit uses hit sound 3 at volume 5, where the first two use sound 2 at volume 3.
        characterData.attackDatas[2].hitSoundIdx = new int[] { 3 }; 
        characterData.attackDatas[2].castSoundVol = 1f;
        characterData.attackDatas[2].hitSoundVol = 5;
        // Only the third hit carries hitDown, camera shake, a move of 1.75 on x with moveDelay 0.4
        // and moveSpeed 5.5, and explicit ground and air forces.
        characterData.attackDatas[2].hitDown = true;
        characterData.attackDatas[2].shakeCamWhenHit = true;
        characterData.attackDatas[2].move = new Vector3(1.75f, 0, 0);
        characterData.attackDatas[2].moveDelay = 0.4f;
        characterData.attackDatas[2].moveSpeed = 5.5f;
        characterData.attackDatas[2].attackForce = new Vector3[] { new Vector3(8.0f, 4.8f, 0) };
        characterData.attackDatas[2].attackForceAir = new Vector3[] { new Vector3(10.0f, 4.8f, 0) };

        // specialAttacks must already be a list. The writes below assume the new entry lands at
        // index 0, so if the list already held entries, those writes would change the earlier
        // entry instead.
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] { new Vector3(7.9f, 5.0f, 0) };
        characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(6.9f, 6.2f, 0) };
        characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(15.0f, 0f,0f) };
        characterData.specialAttacks[0].attackDatas[0].hitDown = true;
        characterData.specialAttacks[0].attackDatas[0].move = new Vector3(2.2f, 0, 0);
        characterData.specialAttacks[0].attackDatas[0].moveSpeed = 4.75f;
        characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.8f;
        characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.35f;
        characterData.specialAttacks[0].attackDatas[0].damage = 1.2f;
        characterData.specialAttacks[0].attackDatas[0].damageAir = 0.8f;
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[1] { 0 };
        characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[] { 3 };

        characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
        characterData.specialAttacks[0].attackDatas[0].emitDust = true;
        characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25;
        // These enable and frequency values last only when AILevel is outside 0–4. setAILevel runs
        // afterwards and, for levels 0 to 4, sets enable to false and useFrequency to 0 while
        // choosing enableFrequency.
        characterData.specialAttacks[0].enable = true;
        characterData.specialAttacks[0].useFrequency = 1;
        characterData.specialAttacks[0].enableFrequency = 0.5f;
        // The x position adds the attack's move distance, so move.x must be set before this line:
        // 1.81 + 2.2 gives 4.01.
        characterData.specialAttacks[0].position = new Vector3(1.81f + characterData.specialAttacks[0].attackDatas[0].move.x, 0.57f, 0);
        characterData.specialAttacks[0].size = new Vector3(3.29f, 0.88f, 1.5f);

        // The level values are applied before getBaseAttackRange, initSPAttackData and
        // refreshData, so anything those read from this object already reflects the level and the
        // special attack configured above.
        setAILevel(AILevel);
        getBaseAttackRange();
        initSPAttackData();

        refreshData();
        Debug.Log(gameObject.name + " init complete.");

    }

    /// <summary>
    /// Waits 0.1 seconds, then recomputes the base attack range and refreshes. As an iterator it
    /// does nothing unless it is started with StartCoroutine.
    /// </summary>
    IEnumerator getRange() {
        yield return new WaitForSeconds(0.1f);
        getBaseAttackRange();
        refreshData();
    }


    public override void initBaseData() {
        base.initBaseData();
        characterData.level = 1;
        characterData.exp = 5;
        characterData.STR = 8;
        characterData.DEF = 0;
    }

    /// <summary>
    /// Tag handling matches the first soldier. Levels 0 to 4 raise speed from 3.4 to 4.2, lower
    /// attackDelayTime from 0.55 to 0.25 and raise moveBackPercentage from 0.1 to 0.6.
    /// </summary>
    public void setAILevel(int lv) {
        Debug.Log(this.ToString() + " called setAILevel(" + lv + ")");

        AILevel = lv;

        // The scaling applies to the current STR on each call, so repeated calls compound; STR 8
        // becomes Mathf.Round(6.4) = 6.
        if (gameObject.tag == "allies") {
            characterData.STR = (int)Mathf.Round((float)characterData.STR * 0.8f);
        }

        // For enemy-tagged objects this overrides the 30 assigned in Start.
        if (gameObject.tag == "enemy") {
            maxSearchTargetRange = -1;
        }

        switch (lv) {
            case 0:

                characterData.speed = 3.4f;
                fastMoveSpeed = 4.2f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 0.55f;
                attackComboTime = 0.2f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 1.5f;
                maxThinkTime = 2f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.1f;
                moveBackZRange = 1f;
                // Level 0 is the only level here that turns fastMoveToBack off.
                fastMoveToBack = false;
                thinkWhenFastMove = true;

                // The Count guard lets this run when no special attack exists; when called from
                // Start it is always true, since the special attack is added first.
                // enableFrequency climbs by level: 0.25, 0.35, 0.45, 0.52, 0.6.
                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0;
                    characterData.specialAttacks[0].enableFrequency = 0.25f;
                }

                break;
            case 1:
                characterData.speed = 3.6f;
                fastMoveSpeed = 4.8f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 0.45f;
                attackComboTime = 0.2f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 1.3f;
                maxThinkTime = 1.8f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.25f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0;
                    characterData.specialAttacks[0].enableFrequency = 0.35f;
                }
                break;
            case 2:
                characterData.speed = 3.7f;
                fastMoveSpeed = 4.8f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 0.35f;
                attackComboTime = 0.15f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 1.0f;
                maxThinkTime = 1.5f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.35f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0;
                    characterData.specialAttacks[0].enableFrequency = 0.45f;
                }
                break;
            case 3:
                characterData.speed = 3.9f;
                fastMoveSpeed = 5f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 0.30f;
                attackComboTime = 0.15f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 0.8f;
                maxThinkTime = 1.2f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.5f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0;
                    characterData.specialAttacks[0].enableFrequency = 0.52f;
                }
                break;
            case 4:
                characterData.speed = 4.2f;
                fastMoveSpeed = 5.5f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 0.25f;
                attackComboTime = 0.1f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 0.8f;
                maxThinkTime = 1.2f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.6f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0;
                    characterData.specialAttacks[0].enableFrequency = 0.6f;
                }
                break;
        }
    }

    
}
