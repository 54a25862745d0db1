/*
 * Configures a basic EnemyAI1 enemy. Start runs the base setup, then sets target and avoid tags,
 * movement and think timings, attack ranges and the damage of three attacks, and finally
 * recomputes the attack range and data. initBaseData sets level, exp and stats. setAILevel writes
 * speed and timing fields again for difficulty levels 0 to 4. Higher levels get faster movement,
 * shorter attack delays and a larger moveBackPercentage.
 */
using UnityEngine;
using CharController;

public class enemyBaseAI : EnemyAI1, SetAI
{

  public override void Start()
  {
    // Runs first so every value below overrides what the base class assigns.
    base.Start();
    characterData.speed = 3.7f;

    characterData.targetTags = new string[] { "player", "allies" };
    avoidTag = new string[4] { "sceneObject", "enemy", "boss", "obstacle" };
    doSweepTest = true;

    hpDmgCountTime = 5;
    attackDelayTime = 0.6f;
    attackRange = 2.3f;
    attackRangeY = 1.0f;
    attackRangeZ = 0.2f;

    atkRangeOffset = .8f;

    // setAILevel writes these same fields, so whichever runs last wins; e.g. maxMoveTime is 6 here
    // and 3 there.
    minMoveTime = 3.5f;
    maxMoveTime = 6f;
    minThinkTime = 1.5f;
    maxThinkTime = 2.5f;

    randomMoveTime = 1.5f;
    sweepTestRange = 1.0f;

    // Indexes 0 to 2 require the base data to already hold at least three attacks.
    characterData.attackDatas[0].damage = .3f;
    characterData.attackDatas[1].damage = .3f;
    characterData.attackDatas[2].damage = 1f;

    // Both calls come after every field above is assigned, so they see the final values.
    getBaseAttackRange();
    refreshData();

    Debug.Log(gameObject.name + " init complete.");
  }

  public override void initBaseData()
  {
    base.initBaseData();
    characterData.level = 1;
    characterData.exp = 5;
    characterData.STR = 8;
    characterData.DEF = 0;
  }

  public void setAILevel(int lv)
  {
    Debug.Log(this.ToString() + " called setAILevel(" + lv + ")");
    // AILevel is stored even for levels outside 0..4, which match no case and leave the earlier
    // values in place.
    AILevel = lv;
    switch (lv)
    {
      case (0):
        #region LEVEL 0
        // Levels 0 and 1 differ only in fastMoveSpeed (5.0 vs 5.2) and moveBackPercentage (.1 vs
        // .25).
        characterData.speed = 3.5f;

        fastMoveSpeed = 5.0f;
        fastMovePlaySpeed = 1.45f;

        attackDelayTime = 0.8f;
        attackComboTime = .25f;

        minMoveTime = 1.5f;
        maxMoveTime = 3;
        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;

        randomMoveTime = 2f;
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 7.5f;

        moveBackPercentage = .1f;
        moveBackZRange = 1.0f;
        fastMoveToBack = false;
        thinkWhenFastMove = true;
        #endregion
        break;
      case (1):
        #region Level 1
        characterData.speed = 3.5f;

        fastMoveSpeed = 5.2f;
        fastMovePlaySpeed = 1.45f;

        attackDelayTime = 0.8f;
        attackComboTime = .25f;

        minMoveTime = 1.5f;
        maxMoveTime = 3;
        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;

        randomMoveTime = 2f;
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 7.5f;

        moveBackPercentage = .25f;
        moveBackZRange = 1.0f;
        fastMoveToBack = false;
        thinkWhenFastMove = true;
        #endregion
        break;
      case (2):
        #region Level 2
        // From level 2 fastMoveToBack is on, attack delay drops to 0.6 and moveBackPercentage
        // rises to .5.
        characterData.speed = 3.5f;

        fastMoveSpeed = 5.5f;
        fastMovePlaySpeed = 1.45f;

        attackDelayTime = 0.6f;
        attackComboTime = .2f;

        minMoveTime = 1.5f;
        maxMoveTime = 3;
        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;

        randomMoveTime = 2f;
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 7.5f;

        moveBackPercentage = .5f;
        moveBackZRange = 1.0f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        #endregion
        break;
      case (3):
        #region Level 3
        characterData.speed = 4.1f;

        fastMoveSpeed = 5.9f;
        fastMovePlaySpeed = 1.45f;

        attackDelayTime = 0.5f;
        attackComboTime = .15f;

        minMoveTime = 1.5f;
        maxMoveTime = 3;
        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;

        randomMoveTime = 2f;
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 7.5f;

        moveBackPercentage = .7f;
        moveBackZRange = 1.0f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        #endregion
        break;
      case (4):
        #region Level 4
        // Level 4 keeps level 3's moveBackPercentage of .7 and differs by higher speeds and a 0.3
        // attack delay.
        characterData.speed = 4.5f;

        fastMoveSpeed = 6.5f;
        fastMovePlaySpeed = 1.45f;

        attackDelayTime = 0.3f;
        attackComboTime = .15f;

        minMoveTime = 1.5f;
        maxMoveTime = 3;
        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;

        randomMoveTime = 2f;
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 7.5f;

        moveBackPercentage = .7f;
        moveBackZRange = 1.0f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        #endregion
        break;
    }
  }
}
