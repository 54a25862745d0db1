/*
 * Configures a three-hit EnemyAI1 enemy with a special attack named "sp-attack1" that moves
 * forward. Unlike the other two scripts, Start edits attackDatas entries 0 to 2 in place instead
 * of building a new list. The list must therefore already hold at least three entries when Start
 * reaches them. After the special attack is appended and setAILevel applies per-level movement and
 * timing, Start calls getBaseAttackRange, initSPAttackData and refreshData in that order. For
 * every level from 0 to 4, setAILevel disables the special attack that Start enabled, so it stays
 * enabled only for other AILevel values.
 */
using UnityEngine;
using System.Collections;
using SpriteFactory;
using CharController;

public class soldier2AI : EnemyAI1 ,SetAI {

	/// <summary>
	/// Base Start runs first, and the assignments below overwrite what it leaves in these fields.
	/// </summary>
	public override void Start ()
    {
        base.Start ();

        // Setting base data

        characterData.speed = 3.5f;
        characterData.speedZ = 1.7f;

        characterData.targetTags = new string[] { "player", "allies" };
        characterData.unAttackSpriteName = new string[] { "down" };
        avoidTag = new string[] { "sceneObject", "boss"};

        // Three combo steps, one for each of the attackDatas entries 0 to 2 configured below.
        maxCombo = 3;
        baseComboTime = 2.35f;

        doSweepTest = true;
        // For AILevel 0 to 4, setAILevel overwrites all of these except doSweepTest and
        // hpDmgCountTime, plus characterData.speed. At level 0, for example, speed 3.5 becomes 3
        // and fastMoveSpeed 5.2 becomes 4.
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

        // setAILevel leaves these knockdown fields alone at every level, so they hold whatever the
        // level.
        characterData.antiKnockdown = 0f;
        characterData.maxAntiKnockdown = 0f;
        characterData.knockDownRecovery = 7f;
        characterData.dodgeEnable = false;

        // attackDatas is indexed without being rebuilt. If it holds fewer than three entries here,
        // the List indexer throws ArgumentOutOfRangeException.
        characterData.attackDatas[0].damage = 0.75f;
        characterData.attackDatas[1].damage = 0.62f;
        characterData.attackDatas[2].damage = 1f;

        characterData.attackDatas[0].damageAir = 1f;
        characterData.attackDatas[1].damageAir = 1f;
        characterData.attackDatas[2].damageAir = 1f;

        // Each new int[1] is a single zero, so all three attacks use cast sound index 0. The hit
        // sound index is 2 for the first two attacks and 3 for the third.
        characterData.attackDatas[0].castSoundIdx = new int[1];
        characterData.attackDatas[0].hitSoundIdx = new int[1] { 2 };
        characterData.attackDatas[0].castSoundVol = 1f;
        // There is no loop that resets hit volumes in this script, unlike the other two, so these
        // values of 3 and 5 are kept.
        characterData.attackDatas[0].hitSoundVol = 3f;

        characterData.attackDatas[1].castSoundIdx = new int[1];
        characterData.attackDatas[1].hitSoundIdx = new int[1] { 2 };
        characterData.attackDatas[1].castSoundVol = 1f;
        characterData.attackDatas[1].hitSoundVol = 3f;

        characterData.attackDatas[2].castSoundIdx = new int[1];
        characterData.attackDatas[2].hitSoundIdx = new int[1] { 3 };
        characterData.attackDatas[2].castSoundVol = 1f;
        characterData.attackDatas[2].hitSoundVol = 5f;
        // Only the third hit sets hitDown, shakeCamWhenHit and a move of 1.75 along x, which
        // starts after a 0.4 delay.
        characterData.attackDatas[2].hitDown = true;
        characterData.attackDatas[2].shakeCamWhenHit = true;
        characterData.attackDatas[2].move = new Vector3( 1.75f, 0f, 0f);
        characterData.attackDatas[2].moveDelay = 0.4f;
        characterData.attackDatas[2].moveSpeed = 5.5f;
        characterData.attackDatas[2].attackForce = new Vector3[] { new Vector3(6f, 4.8f, 0f) };
        characterData.attackDatas[2].attackForceAir = new Vector3[] { new Vector3(6f, 4.8f, 0f) };

        // add SpecialAttack ( dash )
        characterData.specialAttacks.Add( new SpecialAttack("sp-attack1", 0 ) );
        // Index 0 is the new sp-attack1 entry only if specialAttacks was empty before the Add
        // above, because the list is appended to.
        characterData.specialAttacks[0].attackDatas.Add( new AttackData( "sp-attack1", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) } ) );
        characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] { new Vector3(7.9f, 5f, 0f) };
        characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(6.9f, 6.2f, 0f) };
        // Of all attacks set up here, only this entry sets attackForceBlock, hitFreezeTime and
        // knockBackPower.
        characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(15f, 0f, 0f) };
        characterData.specialAttacks[0].attackDatas[0].hitDown = true;
        characterData.specialAttacks[0].attackDatas[0].move = new Vector3( 2.2f, 0f, 0f);
        characterData.specialAttacks[0].attackDatas[0].moveSpeed = 4.75f;
        characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.8f;
        characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.15f;
        characterData.specialAttacks[0].attackDatas[0].damage = 1.3f;
        characterData.specialAttacks[0].attackDatas[0].damageAir = 1.1f;
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[1];
        characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[1] { 3 };
        characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
        characterData.specialAttacks[0].attackDatas[0].emitDust = true;
        characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25f;

        // These are Start defaults only. For every level from 0 to 4, setAILevel sets enable to
        // false and useFrequency to 0, and enableFrequency becomes 0.25 to 0.6.
        characterData.specialAttacks[0].enable = true;
        characterData.specialAttacks[0].useFrequency = 1f;
        characterData.specialAttacks[0].enableFrequency = 0.5f;
        // The x position adds the attack's forward move to a base of 1.81: 1.81 + 2.2 = 4.01. The
        // sum is taken once, so later changes to move.x do not update it.
        characterData.specialAttacks[0].position = new Vector3( 1.81f + characterData.specialAttacks[0].attackDatas[0].move.x, 0.57f, 0f);
        characterData.specialAttacks[0].size = new Vector3( 3.29f, 0.88f, 1.5f);

        // set AI level
        setAILevel(AILevel);

        // These run after setAILevel, so for levels 0 to 4 the special attack is already disabled
        // when they are called.
        getBaseAttackRange();
        initSPAttackData();
        refreshData();

        Debug.Log(base.gameObject.name + " init complete.");
    }

    IEnumerator getRange()
    {
        yield return new WaitForSeconds(0.1f);

        getBaseAttackRange();
        refreshData();
    }

    /// <summary>
    /// Base defaults first; the fixed level-one stats then overwrite them regardless of AILevel.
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

    // This can called any time, if you want to reset (random etc.)
    public void setAILevel( int lv)
    {
        Debug.Log(this.ToString() + " called setAILevel(" + lv + ")");

        // lv outside 0 to 4 is still stored but matches no case, so the Start values, including
        // the enabled special attack, remain.
        AILevel = lv;
        switch (lv)
        {
            // From level 0 to 4, speed rises 3 to 3.45 and attackDelayTime falls 0.55 to 0.32.
            // moveBackPercentage grows 0.1 to 0.3, and only level 0 turns fastMoveToBack off.
            case 0:
                characterData.speed = 3f;
                fastMoveSpeed = 4f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.55f;
                attackComboTime = 0.2f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 1.5f;
                maxThinkTime = 2f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.1f;
                moveBackZRange = 1f;
                fastMoveToBack = false;
                thinkWhenFastMove = true;

                // Skipped when no special attack exists yet, so this can run before Start appends
                // one without throwing. Otherwise entry 0 is disabled with useFrequency 0, while
                // its enableFrequency still rises with the level.
                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0f;
                    characterData.specialAttacks[0].enableFrequency = 0.25f;
                }
                break;

            case 1:

                characterData.speed = 3.1f;
                fastMoveSpeed = 4.1f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.47f;
                attackComboTime = 0.2f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 1.3f;
                maxThinkTime = 1.8f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.15f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0f;
                    characterData.specialAttacks[0].enableFrequency = 0.35f;
                }

                break;

            case 2:

                characterData.speed = 3.21f;
                fastMoveSpeed = 4.2f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.42f;
                attackComboTime = 0.15f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 1f;
                maxThinkTime = 1.5f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.25f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0f;
                    characterData.specialAttacks[0].enableFrequency = 0.45f;
                }

                break;

            case 3:

                characterData.speed = 3.3f;
                fastMoveSpeed = 4.35f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.38f;
                attackComboTime = 0.15f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 0.8f;
                maxThinkTime = 1.2f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.3f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0f;
                    characterData.specialAttacks[0].enableFrequency = 0.52f;
                }

                break;

            case 4:

                characterData.speed = 3.45f;
                fastMoveSpeed = 4.5f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.32f;
                attackComboTime = 0.1f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 0.8f;
                maxThinkTime = 1.2f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.3f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                if (characterData.specialAttacks.Count > 0) {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0f;
                    characterData.specialAttacks[0].enableFrequency = 0.6f;
                }
                break;
        }
    }
}
