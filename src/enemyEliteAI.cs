/*
 * Configures a tougher EnemyAI1 enemy retagged boss. Start appends a fourth attack and sets the
 * damage, hit sounds and knockback forces of the attacks, along with knockdown resistance, then
 * recomputes the attack range and data. initBaseData raises hp to 50 and sets exp and stats.
 * setAILevel writes speed and timing fields for levels 0 to 3, where levels 0 and 1 are identical
 * and so are 2 and 3.
 */
using UnityEngine;
using CharController;

public class enemyEliteAI : EnemyAI1, SetAI
{
  public override void Start()
  {
    base.Start();
    // base.tag is the GameObject's tag, so this object is retagged at run time; its own avoidTag
    // drops enemy but keeps boss.
    base.tag = "boss";
    doSweepTest = true;

    avoidTag = new string[3] { "sceneObject", "boss", "obstacle"};
    hpDmgCountTime = 5;
    maxCombo = 4;

    attackDelayTime = 0.9f;
    attackComboTime = .2f;
    attackRange = 2.3f;
    attackRangeY = 1.0f;
    attackRangeZ = 0.1f;

    atkRangeOffset = .5f;

    minMoveTime = 4;
    maxMoveTime = 10;
    minThinkTime = .5f;
    maxThinkTime = 1;
    characterData.speed = 4.2f;

    // Knockdown resistance starts at its maximum of 50.
    characterData.antiKnockdown = 50f;
    characterData.maxAntiKnockdown = 50f;
    characterData.knockDownRecovery = 10f;

    characterData.targetTags = new string[] { "player", "allies" };
    // The new attack lands at index 3, which the lines below rely on; a second Start would append
    // another at index 4.
    characterData.attackDatas.Add(new AttackData("attack4", .3f, 4, new Vector3[1] { new Vector3(-.3f, 1.1f, 0) }, true));
    characterData.attackDatas[0].damage = .3f;
    characterData.attackDatas[1].damage = .3f;
    characterData.attackDatas[2].damage = .5f;
    characterData.attackDatas[3].damage = 1f;
    characterData.attackDatas[3].hitSoundIdx = new int[1] { 1 };
    characterData.attackDatas[2].hitDown = false;
    // Attack 2 gets zero ground and air force and hitDown false, while attack 3 gets hitDown and
    // forces scaled by 6, e.g. (1.2, 1.3, 0) * 6 = (7.2, 7.8, 0).
    characterData.attackDatas[2].attackForce
    = new Vector3[1] { new Vector3(0, 0, 0) };
    characterData.attackDatas[2].attackForceAir
    = new Vector3[1] { new Vector3(0, 0, 0) };

    characterData.attackDatas[3].shakeCamWhenHit = true;
    characterData.attackDatas[3].hitDown = true;
    characterData.attackDatas[3].attackForce
	  = new Vector3[1]{ new Vector3 (1.2f, 1.3f, 0) * 6};
    characterData.attackDatas[3].attackForceAir
	  = new Vector3[1]{ new Vector3 (.9f, 1f, 0) * 6};

    getBaseAttackRange();
    refreshData();

    Debug.Log(gameObject.name + " init complete.");
  }

  public override void initBaseData()
  {
    base.initBaseData();

    // hp equals maxHp, so the enemy starts at full health of 50.
    characterData.hp = 50;
    characterData.maxHp = 50;

    characterData.exp = 8;

    characterData.STR = 9;

    characterData.DEF = 1;
  }

  public override void OnGUI()
  {
    base.OnGUI();
  }

  public void setAILevel(int lv)
  {
    // Unlike enemyBaseAI this neither stores AILevel nor logs, and level 4 or above matches no
    // case.
    switch (lv)
    {
      case (0):
        #region LEVEL 0
        characterData.speed = 4.2f;

        fastMoveSpeed = 5.0f;
        fastMovePlaySpeed = 1.45f;

        attackDelayTime = 0.9f;
        attackComboTime = .25f;

        // Once a level is applied, minMoveTime 4.5 replaces the 4 set in Start.
        minMoveTime = 4.5f;
        maxMoveTime = 10;
        minThinkTime = .5f;
        maxThinkTime = 1;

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
        characterData.speed = 4.2f;

        fastMoveSpeed = 5.0f;
        fastMovePlaySpeed = 1.45f;

        attackDelayTime = 0.9f;
        attackComboTime = .25f;

        minMoveTime = 4.5f;
        maxMoveTime = 10;
        minThinkTime = .5f;
        maxThinkTime = 1;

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
      case (2):
        #region Level 2
        // Levels 2 and 3 raise speed to 4.5 and fastMoveSpeed to 5.5, cut attack delay to 0.8,
        // widen moveBackZRange to 1.5 and turn fastMoveToBack on.
        characterData.speed = 4.5f;

        fastMoveSpeed = 5.5f;
        fastMovePlaySpeed = 1.45f;

        attackDelayTime = 0.8f;
        attackComboTime = .25f;

        minMoveTime = 4.5f;
        maxMoveTime = 10;
        minThinkTime = .5f;
        maxThinkTime = 1;

        randomMoveTime = 2f;
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 7.5f;

        moveBackPercentage = .1f;
        moveBackZRange = 1.5f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        #endregion
        break;
      case (3):
        #region Level 3
        characterData.speed = 4.5f;

        fastMoveSpeed = 5.5f;
        fastMovePlaySpeed = 1.45f;

        attackDelayTime = 0.8f;
        attackComboTime = .25f;

        minMoveTime = 4.5f;
        maxMoveTime = 10;
        minThinkTime = .5f;
        maxThinkTime = 1;

        randomMoveTime = 2f;
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 7.5f;

        moveBackPercentage = .1f;
        moveBackZRange = 1.5f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        #endregion
        break;
    }
  }
}
