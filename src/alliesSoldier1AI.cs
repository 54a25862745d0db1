/*
 * Configures a melee soldier controller on top of EnemyAI1. Start first runs the base setup and
 * writes default movement, timing and avoidance values. It then builds a two-entry attack list and
 * calls setAILevel, which overwrites most of the timing and speed defaults with the values for the
 * chosen level. setAILevel also scales STR down for objects tagged "allies" and sets the search
 * range to -1 for objects tagged "enemy". initBaseData supplies base level, experience, STR and
 * DEF after the inherited version runs, and getBaseAttackRange and refreshData run only once all
 * these values are in place.
 */
using UnityEngine;
using System.Collections.Generic;
using CharController;

public class alliesSoldier1AI : EnemyAI1, SetAI {

    /// <summary>
    /// The base Start runs first, so every value assigned below replaces whatever the base setup
    /// left in these fields.
    /// </summary>
    public override void Start() {
        base.Start();
        characterData.speed= 3.5f;
        characterData.unAttackSpriteName = new string[] {"down" };
        avoidTag = new string[] {                
                "sceneObject",
                "player",
                "obstacle"
            };

        maxCombo = 2;
        baseComboTime = 2.5f;
        doSweepTest = true;
        // This value of 30 stays only for objects not tagged "enemy"; setAILevel, called later in
        // Start, sets it to -1 for those.
        maxSearchTargetRange = 30;
        maxToLeaderRange = 150;

        // These movement and timing defaults stay in effect only when AILevel is outside 0–4. For
        // levels 0 to 4 the switch in setAILevel assigns them again; for example, fastMoveSpeed
        // becomes 3.9 at level 0 instead of 5.2.
        fastMoveSpeed = 5.2f;
        fastMovePlaySpeed = 1.45f;

        hpDmgCountTime = 5;
        attackDelayTime =0.8f;
        attackComboTime = 0.25f;

        minMoveTime = 1.5f;
        maxMoveTime = 3;

        minThinkTime =1.5f;
        maxThinkTime = 2.2f;
       
        randomMoveTime = 2; 
        sweepTestRange = 1;
        moveTargeRandomRange = 8.5f;
        closestDistant = 7.5f;
        moveBackPercentage = 0.1f;
        moveBackZRange = 1f;
        fastMoveToBack =true;
        thinkWhenFastMove =true;

        characterData.dodgeEnable = false;

        // A new list replaces any inherited attacks, so index 0 is "attack1" and index 1 is
        // "attack2". The indexed writes below depend on this order, and maxCombo of 2 matches the
        // two entries.
        characterData.attackDatas = new List<AttackData>();
        characterData.attackDatas.Add(new AttackData("attack1",0.05f,-1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0)}, true));
        characterData.attackDatas.Add(new AttackData("attack2", 0.05f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }, true));

        characterData.attackDatas[0].damage = 0.7f;
        characterData.attackDatas[1].damage = 1f;

        characterData.attackDatas[0].castSoundIdx = new int[1] { 0 };
        characterData.attackDatas[0].hitSoundIdx = new int[] { 2};
        characterData.attackDatas[0].castSoundVol = 0.5f;
        characterData.attackDatas[0].hitSoundVol =2f;

        characterData.attackDatas[1].castSoundIdx = new int[1] { 0 };
        characterData.attackDatas[1].hitSoundIdx = new int[] { 2 };
        characterData.attackDatas[1].castSoundVol = 0.5f;
        characterData.attackDatas[1].hitSoundVol = 2f;

        // Only the second attack is given hitDown and explicit ground and air forces; the first
        // keeps whatever its constructor sets.
        characterData.attackDatas[1].hitDown = true;
        characterData.attackDatas[1].attackForce = new Vector3[] { new Vector3(7.5f , 3.8f, 0) };
        characterData.attackDatas[1].attackForceAir = new Vector3[] { new Vector3(8.7f ,  4.8f, 0) };

        // This loop runs after the per-attack volumes above, so both attacks end with hitSoundVol
        // 0.8 rather than 2.
        foreach (var att in characterData.attackDatas) {
            att.hitSoundVol = 0.8f;
        }


        // This call must come after the defaults above, since the level values overwrite them.
        // getBaseAttackRange and refreshData follow it, so anything they read from this object is
        // already level-adjusted.
        setAILevel(AILevel);
        getBaseAttackRange();
        refreshData();
        Debug.Log(gameObject.name + " init complete.");

    }

    public override void initBaseData() {
        base.initBaseData();
        characterData.level = 1;
        characterData.exp = 5;
        characterData.STR = 8;
        characterData.DEF = 0;
    }

    /// <summary>
    /// Applies a difficulty level from 0 to 4. Higher levels raise speed (3.2 to 3.8), shorten
    /// attackDelayTime (1.25 to 0.55) and think times, and raise moveBackPercentage (0.25 to 0.45).
    /// Any other value changes only AILevel and applies the tag-based adjustments.
    /// </summary>
    public void setAILevel(int lv) {
        Debug.Log(this.ToString() + " called setAILevel(" + lv + ")");

        AILevel = lv;

        // The scaling applies to the current STR on each call, so repeated calls compound: STR 8
        // becomes Mathf.Round(6.4) = 6, and a second call gives Mathf.Round(4.8) = 5.
        if (gameObject.tag == "allies") {
            characterData.STR = (int)Mathf.Round((float)characterData.STR * 0.8f);
        }


        if (gameObject.tag == "enemy") {
            maxSearchTargetRange = -1;
        }

        switch (lv) {
            case 0:

                characterData.speed = 3.20f;
                fastMoveSpeed = 3.9f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 1.25f;
                attackComboTime = 0.25f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.25f;
                moveBackZRange = 1f;
                // Level 0 is the only level here that turns fastMoveToBack off.
                fastMoveToBack = false;
                thinkWhenFastMove = true;

                break;
            case 1:
                characterData.speed = 3.3f;
                fastMoveSpeed = 4.1f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 1.15f;
                attackComboTime = 0.2f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 1.5f;
                maxThinkTime = 2.2f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.35f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                break;
            case 2:
                characterData.speed = 3.45f;
                fastMoveSpeed = 4.3f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 0.9f;
                attackComboTime = 0.15f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 1.2f;
                maxThinkTime = 2.2f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.35f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                break;
            case 3:
                characterData.speed = 3.65f;
                fastMoveSpeed = 4.5f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 0.75f;
                attackComboTime = 0.1f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 1.0f;
                maxThinkTime = 1.8f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.45f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                break;
            case 4:
                characterData.speed = 3.8f;
                fastMoveSpeed = 5f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 0.55f;
                attackComboTime = 0.1f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 0.8f;
                maxThinkTime = 1.5f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.45f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                break;
        }
    }
     
}
