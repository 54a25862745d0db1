/*
 * Sets an allied AI's speed, health, targets and attack and think timings on top of the shared
 * enemy AI setup.
 */
using UnityEngine;
using CharController;

public class alliesBaseAI : EnemyAI1 {
    public override void Start()
    {
        // The base Start runs first, so each value set below replaces the base one.
        base.Start();

        characterData.speed = 3.8f;

        // Targets enemy and boss tags, while avoidTag also lists allies.
        characterData.targetTags = new string[] { "enemy", "boss" };
        avoidTag = new string[] { "sceneObject", "allies", "player", "obstacle" };

        characterData.hp = 45;
        characterData.maxHp = 45;

        doSweepTest = true;

        hpDmgCountTime = 5.0f;
        attackDelayTime = 0.45f;
        attackRange = 2.3f;
        attackRangeY = 1f;
        attackRangeZ = 0.2f;
        atkRangeOffset = 0.8f;

        minMoveTime = 1.5f;
        maxMoveTime = 4f;

        minThinkTime = 1.5f;
        maxThinkTime = 2.5f;

        randomMoveTime = 1.0f;
        sweepTestRange = 1.0f;

        getBaseAttackRange();
    }
}
