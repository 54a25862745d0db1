/*
 * Sets up a two-hit EnemyAI1 enemy. Start runs the base setup and assigns movement and timing
 * defaults. It then replaces attackDatas with "attack1" and "attack2" and applies per-level tuning
 * through setAILevel before getBaseAttackRange and refreshData. Unlike the other two scripts, no
 * special attack is added, and setAILevel changes only movement and timing fields.
 */
using UnityEngine;
using SpriteFactory;
using CharController;

public class soldier1AI : EnemyAI1 ,SetAI {

    /// <summary>
    /// Adds nothing beyond the base update.
    /// </summary>
    public override void Update ()
    {
        base.Update ();
    }

	public override void Start ()
    {
        base.Start ();

        // Setting base data
        characterData.speed = 3.5f;
        characterData.speedZ = 1.75f;

        characterData.targetTags = new string[] { "player", "allies" };
        characterData.unAttackSpriteName = new string[] { "down" };
        avoidTag = new string[] { "sceneObject","boss"};

        // Two combo steps, one per attack entry added below.
        maxCombo = 2;
        baseComboTime = 2.5f;

        doSweepTest = true;
        // For AILevel 0 to 4, setAILevel replaces all of these except doSweepTest and
        // hpDmgCountTime, and also replaces characterData.speed. At level 0, for example, speed
        // 3.5 becomes 3.1 and fastMoveSpeed 5.2 becomes 4.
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
        // Recreating the list means attackDatas[0] and [1] below are always attack1 and attack2,
        // whatever the base stored.
        characterData.attackDatas = new System.Collections.Generic.List<AttackData>();
        characterData.attackDatas.Add( new AttackData("attack1", 0.05f, -1, new Vector3 [] { new Vector3( -0.2f, 0.9f, 0 ) }, true ) );
        characterData.attackDatas.Add( new AttackData("attack2", 0.05f, -1, new Vector3 [] { new Vector3( -0.2f, 0.9f, 0 ) }, true ) );

        characterData.attackDatas[0].damage = 0.8f;
        characterData.attackDatas[1].damage = 1f;

        // new int[1] is a single zero, so both attacks use cast sound index 0 and hit sound index
        // 2.
        characterData.attackDatas[0].castSoundIdx = new int[1];
        characterData.attackDatas[0].hitSoundIdx = new int[1] { 2 };
        characterData.attackDatas[0].castSoundVol = 0.5f;
        characterData.attackDatas[0].hitSoundVol = 2f;

        characterData.attackDatas[1].castSoundIdx = new int[1];
        characterData.attackDatas[1].hitSoundIdx = new int[1] { 2 };
        characterData.attackDatas[1].castSoundVol = 0.5f;
        characterData.attackDatas[1].hitSoundVol = 2f;
        // Only the second and final hit sets hitDown and explicit attackForce and attackForceAir
        // vectors.
        characterData.attackDatas[1].hitDown = true;
        characterData.attackDatas[1].attackForce = new Vector3[] { new Vector3(4.5f, 5.8f, 0f) };
        characterData.attackDatas[1].attackForceAir = new Vector3[] { new Vector3(5.7f, 4.8f, 0f) };

        // Runs after the per-attack setup, so both attacks end with hitSoundVol 0.8 instead of the
        // 2f set above.
        foreach (AttackData a in characterData.attackDatas)
        {
            a.hitSoundVol = 0.8f;
        }

        // set AI level
        setAILevel(AILevel);

        getBaseAttackRange();
        refreshData();

        Debug.Log(base.gameObject.name + " init complete.");
    }

    /// <summary>
    /// Base defaults come first; the fixed level-one stats then overwrite them regardless of
    /// AILevel.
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

        // lv outside 0 to 4 is still stored but matches no case, so the values from Start remain.
        AILevel = lv;
        switch (lv)
        {
            // From level 0 to 4, speed rises 3.1 to 3.7 and attackDelayTime falls 1.05 to 0.55.
            // attackComboTime settles at 0.1 from level 2 on. Levels 0 and 1 keep fastMoveToBack
            // off.
            case 0:
                characterData.speed = 3.1f;
                fastMoveSpeed = 4f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 1.05f;
                attackComboTime = 0.2f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 1.5f;
                maxThinkTime = 2.2f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.25f;
                moveBackZRange = 1f;
                fastMoveToBack = false;
                thinkWhenFastMove = true;
                break;

            case 1:
                characterData.speed = 3.3f;
                fastMoveSpeed = 4.3f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.8f;
                attackComboTime = 0.12f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 1f;
                maxThinkTime = 2f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.35f;
                moveBackZRange = 1f;
                fastMoveToBack = false;
                thinkWhenFastMove = true;
                break;

            case 2:
                characterData.speed = 3.52f;
                fastMoveSpeed = 4.5f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.75f;
                attackComboTime = 0.1f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 1f;
                maxThinkTime = 1.8f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.45f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                break;

            case 3:
                characterData.speed = 3.6f;
                fastMoveSpeed = 4.65f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.65f;
                attackComboTime = 0.1f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 0.8f;
                maxThinkTime = 1.5f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.45f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                break;

            case 4:
                characterData.speed = 3.7f;
                fastMoveSpeed = 4.75f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.55f;
                attackComboTime = 0.1f;
                minMoveTime = 1.5f;
                maxMoveTime = 3f;
                minThinkTime = 0.8f;
                maxThinkTime = 1.5f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.5f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                break;
        }
    }
}
