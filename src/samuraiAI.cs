/*
 * Configures one enemy type on top of EnemyAI1. Start fills characterData with two basic attacks,
 * three special attacks and movement, timing and sound settings, then calls setAILevel so the
 * current AILevel overrides the pacing values, and finally derives the attack range and refreshes
 * the data. setAILevel maps levels 0 to 4 onto faster movement, shorter think and attack delays,
 * and non-decreasing special-attack frequencies as the level rises; any other level leaves the
 * values from Start in place. initBaseData sets the stat baseline and re-enables two special
 * attacks, and the frame-event hook adds one extra sound before deferring to the base handler.
 */
using UnityEngine;
using System.Collections;
using CharController;

public class samuraiAI : EnemyAI1, SetAI
{
  public override void Start()
  {
    // Calls the base Start first, so the assignments below take precedence over any values the
    // base sets, and so characterData can be filled in here.
    base.Start();

    characterData.name = "Barnett";

    //step1.1: initial attack data. 
    characterData.attackDatas = new System.Collections.Generic.List<AttackData>();
    // Index 0 and index 1 of this list are addressed directly further down, so these two Add calls
    // must stay in this order.
    characterData.attackDatas.Add(new AttackData("attack1", 0.1f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }, true));
    characterData.attackDatas.Add(new AttackData("attack2", 0.2f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }, true));
    // Speed and the pacing fields below are only defaults: setAILevel later overwrites speed and
    // most pacing fields for levels 0 to 4, so these values survive only when AILevel is outside
    // that range.
    characterData.speed = 6.5f;
    characterData.speedZ = 1.6f;
    characterData.targetTags = new string[] { "player", "allies" };
    characterData.unAttackSpriteName = new string[] { "down" };

    avoidTag = new string[] { "sceneObject", "boss", "obstacle" };

    // maxCombo, baseComboTime, doSweepTest, hpDmgCountTime and canInvincible are not written by
    // setAILevel, so these values hold at every AI level.
    maxCombo = 2;
    baseComboTime = 2.35f;
    doSweepTest = true;
    fastMoveSpeed = 5.2f;
    fastMovePlaySpeed = 1.45f;
    hpDmgCountTime = 5;
    attackDelayTime = .8f;
    attackComboTime = .25f;
    minMoveTime = 1.15f;
    maxMoveTime = 2f;
    minThinkTime = 1.5f;
    maxThinkTime = 2.2f;
    randomMoveTime = 1.5f;
    sweepTestRange = 1.0f;
    moveTargeRandomRange = 8.5f;
    closestDistant = 9.5f;
    moveBackPercentage = .1f;
    moveBackZRange = 1.0f;
    fastMoveToBack = true;
    thinkWhenFastMove = true;
    canInvincible = true;

    characterData.canFrost = false;

    characterData.dodgeEnable = false;
    characterData.dodgeDustIdx = 0;
    characterData.dodgeDustPos = new Vector3(0f, -1.7f, 0f);

    // The second basic attack is the heavier hit: 1 against 0.8 on the ground and 0.9 against 0.7
    // in the air. It is also the only basic attack here that sets hitDown, camera shake and
    // explicit push forces.
    characterData.attackDatas[0].damage = .8f;
    characterData.attackDatas[1].damage = 1f;
    characterData.attackDatas[0].damageAir = .7f;
    characterData.attackDatas[1].damageAir = .9f;

    characterData.attackDatas[0].castSoundIdx = new int[] { 3 };
    characterData.attackDatas[0].hitSoundIdx = new int[] { 1 };
    characterData.attackDatas[0].castSoundDelay = .2f;
    characterData.attackDatas[0].castSoundVol = .7f;
    characterData.attackDatas[0].hitSoundVol = 1f;

    characterData.attackDatas[1].castSoundIdx = new int[] { 0 };
    characterData.attackDatas[1].hitSoundIdx = new int[] { 2 };
    characterData.attackDatas[1].castSoundDelay = .3f;
    characterData.attackDatas[1].castSoundVol = 1f;
    characterData.attackDatas[1].hitSoundVol = 1f;
    characterData.attackDatas[1].hitDown = true;
    characterData.attackDatas[1].shakeCamWhenHit = true;
    characterData.attackDatas[1].attackForce = new Vector3[] { new Vector3(6f, 4.8f, 0) };
    characterData.attackDatas[1].attackForceAir = new Vector3[] { new Vector3(8f, 4.8f, 0) };

    // The three special attacks are reached by index 0, 1 and 2 throughout this class, including
    // in setAILevel and initBaseData, so their order here is fixed.
    characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
    characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 0));
    characterData.specialAttacks.Add(new SpecialAttack("sp-attack3", 0));

    // Special attack 0 moves 6.5 along x at speed 3.95 after a 0.86 move delay, with its cast
    // sound set to start at 0.82, just before the move begins. It also sets hitDown, edge
    // bouncing, dust and a knock-back power of 25.
    characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
    characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] { new Vector3(8.9f, 4f, 0) };
    characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(8.9f, 4.2f, 0) };
    characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(15f, 0, 0) };
    characterData.specialAttacks[0].attackDatas[0].hitDown = true;
    characterData.specialAttacks[0].attackDatas[0].move = new Vector3(6.5f, 0, 0);
    characterData.specialAttacks[0].attackDatas[0].moveSpeed = 3.95f;
    characterData.specialAttacks[0].attackDatas[0].moveDelay = .86f;
    characterData.specialAttacks[0].attackDatas[0].moveSpeedEnd = 2.0f;
    characterData.specialAttacks[0].attackDatas[0].moveOffset = .1f;
    characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = .35f;
    characterData.specialAttacks[0].attackDatas[0].damage = 1.2f;
    characterData.specialAttacks[0].attackDatas[0].damageAir = .8f;
    characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[] { 0, 4 };
    characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[] { 2 };
    characterData.specialAttacks[0].attackDatas[0].castSoundDelay = .82f;
    characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
    characterData.specialAttacks[0].attackDatas[0].edgeBouncing = true;
    characterData.specialAttacks[0].attackDatas[0].edgeBounceTime = 1.5f;
    characterData.specialAttacks[0].attackDatas[0].emitDust = true;
    characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25;
    characterData.specialAttacks[0].attackDatas[0].moveEase = easeType.linear;

    characterData.specialAttacks[0].enable = true;
    characterData.specialAttacks[0].useFrequency = 1f;
    characterData.specialAttacks[0].enableFrequency = 1f;
    // The hit box x offset adds the move distance to a base offset: 0.725 + 6.5 gives 7.225, so
    // changing move.x above also shifts this box.
    characterData.specialAttacks[0].position = new Vector3(0.725f + characterData.specialAttacks[0].attackDatas[0].move.x, .37f, 0);
    characterData.specialAttacks[0].size = new Vector3(4.45f, 0.85f, 3f);

    // Special attack 1 gets a trigger band of 11.25 to 35 and a move of -3 along x. It sets no
    // damage, force or hitDown here, so those keep whatever AttackData holds by default.
    characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2", 0, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
    characterData.specialAttacks[1].type = SpecialAttackType.moveUseTargetFaceDir;
    characterData.specialAttacks[1].minTriggerDistance = 11.25f;
    characterData.specialAttacks[1].maxTriggerDistance = 35.0f;
    characterData.specialAttacks[1].randomOffsetX = 1.5f;
    characterData.specialAttacks[1].randomOffsetZ = 1.5f;
    characterData.specialAttacks[1].attackDatas[0].move = new Vector3(-3, 0, 0);
    characterData.specialAttacks[1].attackDatas[0].moveSpeed = 5.25f;
    characterData.specialAttacks[1].attackDatas[0].moveDelay = .25f;
    characterData.specialAttacks[1].attackDatas[0].moveTime = .5f;
    characterData.specialAttacks[1].attackDatas[0].moveEase = easeType.linear;
    characterData.specialAttacks[1].attackDatas[0].castSoundIdx = new int[] { 0 };
    characterData.specialAttacks[1].attackDatas[0].hitSoundIdx = new int[] { 3 };
    characterData.specialAttacks[1].attackDatas[0].emitDust = true;
    characterData.specialAttacks[1].enable = true;
    characterData.specialAttacks[1].useFrequency = 1f;

    // Special attack 2 gets the nearer band of 5.75 to 17, which overlaps special attack 1 between
    // 11.25 and 17. It uses a jump ease over its 2.85 move and sets setGrounded to false.
    characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3", 0, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
    characterData.specialAttacks[2].type = SpecialAttackType.moveUseMyFaceDir;
    characterData.specialAttacks[2].randomOffsetX = .5f;
    characterData.specialAttacks[2].randomOffsetZ = .5f;
    characterData.specialAttacks[2].minTriggerDistance = 5.75f;
    characterData.specialAttacks[2].maxTriggerDistance = 17.0f;
    characterData.specialAttacks[2].attackDatas[0].attackForce = new Vector3[] { new Vector3(5f, 5f, 0) };
    characterData.specialAttacks[2].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(6f, 6.2f, 0) };
    characterData.specialAttacks[2].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(15f, 0, 0) };
    characterData.specialAttacks[2].attackDatas[0].hitDown = true;
    characterData.specialAttacks[2].attackDatas[0].setGrounded = false;
    characterData.specialAttacks[2].attackDatas[0].move = new Vector3(2.85f, 0, 0);
    characterData.specialAttacks[2].attackDatas[0].moveSpeed = 3.75f;
    characterData.specialAttacks[2].attackDatas[0].moveTime = .9f;
    characterData.specialAttacks[2].attackDatas[0].moveDelay = 0f;
    characterData.specialAttacks[2].attackDatas[0].hitFreezeTime = .15f;
    characterData.specialAttacks[2].attackDatas[0].damage = 1.2f;
    characterData.specialAttacks[2].attackDatas[0].damageAir = .8f;
    characterData.specialAttacks[2].attackDatas[0].castSoundDelay = 0f;
    characterData.specialAttacks[2].attackDatas[0].castSoundIdx = new int[] { 4 };
    characterData.specialAttacks[2].attackDatas[0].hitSoundIdx = new int[] { 2 };
    characterData.specialAttacks[2].attackDatas[0].shakeCamWhenHit = true;
    characterData.specialAttacks[2].attackDatas[0].emitDust = true;
    characterData.specialAttacks[2].attackDatas[0].knockBackPower = 25;
    characterData.specialAttacks[2].attackDatas[0].moveEase = easeType.jump;

    characterData.specialAttacks[2].enable = true;
    characterData.specialAttacks[2].useFrequency = 1f;

    // This must run after the data above is built, since it writes into specialAttacks 0 to 2 and
    // replaces the pacing defaults; for example, at AILevel 4 speed goes from 6.5 to 4.85.
    setAILevel(AILevel);

    // The range is derived only once all attack data exists, and initSPAttackData and refreshData
    // then work on the finished configuration.
    getBaseAttackRange();

    initSPAttackData();
    refreshData();

    Debug.Log(this.gameObject.name + " init complete.");
  }

  public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
  {
    // The sp3Sound frame event plays sound 0 on top of whatever the base handler does for it;
    // every other event goes straight to the base handler.
    if (frameEvent.eventString == "sp3Sound")
    {
      playSound(0, 2f);
    }

    base.OnSpriteFrameStart(frameEvent);
  }

  /// <summary>
  /// Waits 0.1 seconds before recomputing the attack range and refreshing, so this work happens on
  /// a later frame than the one that starts the coroutine.
  /// </summary>
  IEnumerator getRange()
  {
    yield return new WaitForSeconds(.1f);
    getBaseAttackRange();
    refreshData();
  }



  public override void initBaseData()
  {
    // The base version runs first, so the level and stats assigned below take precedence over any
    // it sets.
    base.initBaseData();

    characterData.level = 1;
    characterData.exp = 5;
    characterData.STR = 8;
    characterData.DEF = 0;

    // Once any special attack exists, indices 1 and 2 are used directly, which relies on all three
    // being added together as Start does.
    if (characterData.specialAttacks.Count > 0)
    {
      characterData.specialAttacks[1].enable = true;
      characterData.specialAttacks[1].useFrequency = 1f;

      characterData.specialAttacks[2].enable = true;
      characterData.specialAttacks[2].useFrequency = 1f;
    }
  }

  public override void setAILevel(int lv)
  {
    Debug.Log(this.ToString() + " called setAILevel(" + lv + "), List status: " + characterData.specialAttacks.Count);
    AILevel = lv;

    // Levels 0 to 4 each assign the same group of pacing fields. Any other value matches no case,
    // so the current values, including those from Start, are kept.
    switch (lv)
    {
      // Level 0 is the slowest, with speed 4.25 and an attack delay of 0.9, and fastMoveToBack
      // off. It is the only level that also sets special attack 0's useFrequency, which higher
      // levels leave unchanged.
      case 0:
        characterData.speed = 4.25f;
        fastMoveSpeed = 5f;
        fastMovePlaySpeed = 1.45f;
        attackDelayTime = .90f;
        attackComboTime = .15f;
        minMoveTime = 1.50f;
        maxMoveTime = 2.2f;
        minThinkTime = 1.2f;
        maxThinkTime = 1.8f;
        randomMoveTime = 2f;
        sweepTestRange = 1.50f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 9.5f;
        moveBackPercentage = .1f;
        moveBackZRange = 1.0f;
        fastMoveToBack = false;
        thinkWhenFastMove = true;
        if (characterData.attackDatas.Count > 0)
        {
        }
        // Special attack 1 only has its useFrequency changed in these blocks; its enable flag
        // comes from Start and initBaseData.
        if (characterData.specialAttacks.Count > 0)
        {
          characterData.specialAttacks[0].enable = true;
          characterData.specialAttacks[0].enableFrequency = .5f;
          characterData.specialAttacks[0].useFrequency = 1f;

          characterData.specialAttacks[1].useFrequency = .5f;
          characterData.specialAttacks[2].enable = true;
          characterData.specialAttacks[2].useFrequency = .5f;
        }
        break;
      // Level 1 mainly shortens thinking time to 0.75 to 1.15 and the attack delay to 0.65, and
      // doubles moveBackPercentage from 0.1 to 0.2.
      case 1:
        characterData.speed = 4.35f;
        fastMoveSpeed = 5.2f;
        fastMovePlaySpeed = 1.45f;
        attackDelayTime = .65f;
        attackComboTime = .10f;
        minMoveTime = 1.00f;
        maxMoveTime = 2.2f;
        minThinkTime = 0.75f;
        maxThinkTime = 1.15f;
        randomMoveTime = 2f;
        sweepTestRange = 1.50f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 9.5f;
        moveBackPercentage = .2f;
        moveBackZRange = 1.0f;
        fastMoveToBack = false;
        thinkWhenFastMove = true;
        if (characterData.attackDatas.Count > 0)
        {
        }
        if (characterData.specialAttacks.Count > 0)
        {
          characterData.specialAttacks[0].enable = true;
          characterData.specialAttacks[0].enableFrequency = .6f;

          characterData.specialAttacks[1].useFrequency = .6f;
          characterData.specialAttacks[2].enable = true;
          characterData.specialAttacks[2].useFrequency = .6f;
        }
        break;
      // Level 2 is the first with fastMoveToBack on and shortens maxMoveTime to 1.75. Special
      // attack 2 stays at 0.6 from here through level 3.
      case 2:
        characterData.speed = 4.5f;
        fastMoveSpeed = 5.4f;
        fastMovePlaySpeed = 1.45f;
        attackDelayTime = .50f;
        attackComboTime = .10f;
        minMoveTime = .90f;
        maxMoveTime = 1.75f;
        minThinkTime = 0.65f;
        maxThinkTime = 0.9f;
        randomMoveTime = 2f;
        sweepTestRange = 1.50f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 9.5f;
        moveBackPercentage = .2f;
        moveBackZRange = 1.0f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        if (characterData.attackDatas.Count > 0)
        {
        }
        if (characterData.specialAttacks.Count > 0)
        {
          characterData.specialAttacks[0].enable = true;
          characterData.specialAttacks[0].enableFrequency = .7f;

          characterData.specialAttacks[1].useFrequency = .7f;
          characterData.specialAttacks[2].enable = true;
          characterData.specialAttacks[2].useFrequency = .6f;
        }
        break;
      // Level 3 keeps level 2's special-attack frequencies and only tightens timing, for example
      // the attack delay from 0.5 to 0.45 and the combo time from 0.1 to 0.07.
      case 3:
        characterData.speed = 4.65f;
        fastMoveSpeed = 5.8f;
        fastMovePlaySpeed = 1.45f;
        attackDelayTime = .45f;
        attackComboTime = .07f;
        minMoveTime = .80f;
        maxMoveTime = 1.5f;
        minThinkTime = 0.50f;
        maxThinkTime = 0.8f;
        randomMoveTime = 2f;
        sweepTestRange = 1.50f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 9.5f;
        moveBackPercentage = .3f;
        moveBackZRange = 1.0f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        if (characterData.attackDatas.Count > 0)
        {
        }
        if (characterData.specialAttacks.Count > 0)
        {
          characterData.specialAttacks[0].enable = true;
          characterData.specialAttacks[0].enableFrequency = .7f;

          characterData.specialAttacks[1].useFrequency = .7f;
          characterData.specialAttacks[2].enable = true;
          characterData.specialAttacks[2].useFrequency = .6f;
        }
        break;
      // Level 4 is the only level that lowers closestDistant, from 9.5 to 8.5. Its attack delay of
      // 0.2 is less than a quarter of level 0's 0.9.
      case 4:
        characterData.speed = 4.85f;
        fastMoveSpeed = 6f;
        fastMovePlaySpeed = 1.45f;
        attackDelayTime = .20f;
        attackComboTime = .05f;
        minMoveTime = .65f;
        maxMoveTime = 1.15f;
        minThinkTime = 0.25f;
        maxThinkTime = 0.5f;
        randomMoveTime = 2f;
        sweepTestRange = 1.50f;
        moveTargeRandomRange = 8.5f;
        closestDistant = 8.5f;
        moveBackPercentage = .5f;
        moveBackZRange = 1.0f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        if (characterData.attackDatas.Count > 0)
        {
        }
        if (characterData.specialAttacks.Count > 0)
        {
          characterData.specialAttacks[0].enable = true;
          characterData.specialAttacks[0].enableFrequency = .8f;

          characterData.specialAttacks[1].useFrequency = .75f;
          characterData.specialAttacks[2].enable = true;
          characterData.specialAttacks[2].useFrequency = .65f;
        }
        break;
    }
  }
}
