/*
 * Configures a ranged archer on top of EnemyAI1 that targets objects tagged "player" or "allies".
 * Start runs the base setup, writes default movement and timing values and builds a single attack
 * that spawns a prefab object. It then applies the chosen level through setAILevel, looks up the
 * attack-range child and refreshes. setAILevel overrides the inherited method and, unlike the
 * soldiers' version, makes no tag-dependent changes. initBaseData sets base level, experience, STR
 * and DEF after the inherited version runs.
 */
using UnityEngine;
using System.Collections.Generic;
using CharController;

public class archerAI : EnemyAI1, SetAI {
    
    public override void Start() {
        base.Start();
        characterData.name = "Archer";
        characterData.speed= 3.5f;
        // Target tags are set explicitly here; the soldier controllers leave them as inherited.
        characterData.targetTags = new string[] { "player", "allies" };
        characterData.unAttackSpriteName = new string[] { "down" };
        avoidTag = new string[] {                
                "sceneObject",
                "boss",
                "obstacle"
        };

        // One combo step, matching the single attack entry built below.
        maxCombo = 1;
        baseComboTime = 2.5f;
        doSweepTest = true;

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
        // These wider distances (9.75 and 10.5) hold only when AILevel is outside 0–4; every level
        // case resets them to 8.5 and 7.5.
        moveTargeRandomRange = 9.75f;
        closestDistant = 10.5f;
        moveBackPercentage = 0.1f;
        moveBackZRange = 1f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;


        characterData.dodgeEnable = false;

        // A new list replaces any inherited attacks, leaving "attack1" as the only entry, at index
        // 0.
        characterData.attackDatas = new List<AttackData>();
        characterData.attackDatas.Add(new AttackData("attack1",0.25f,-1,new Vector3[] { new Vector3(-0.2f,0.9f,0)} ,true));
        // This sets rangeDamage rather than the damage field that the melee soldiers set.
        characterData.attackDatas[0].rangeDamage = 1f;

        characterData.attackDatas[0].castSoundIdx = new int[1] { 0 };
        characterData.attackDatas[0].hitSoundIdx = new int[] { 1 };
        characterData.attackDatas[0].castSoundVol = 1.5f;
        // The cast sound delay of 1.5 is slightly later than the createObjectDelay of 1.4 below.
        characterData.attackDatas[0].castSoundDelay = 1.5f;
        characterData.attackDatas[0].hitSoundVol = 2f;
        characterData.attackDatas[0].hitParticleIdx = 0;
        characterData.attackDatas[0].useWhenVisible = true;
        // The spawn settings name the prefab "attack1" and the "arrowRelease" locator, with delay
        // 1.4, life time 3, offset (0.45, 0.87, 0) and force (35, 1.5, 0).
        characterData.attackDatas[0].createObject = true;
        characterData.attackDatas[0].createObjectName = "attack1";
        characterData.attackDatas[0].createObjectLocator = "arrowRelease";
        characterData.attackDatas[0].createObjectDelay = 1.4f;
        characterData.attackDatas[0].createObjectLifeTime = 3;
        characterData.attackDatas[0].createObjectOffset = new Vector3(0.45f,0.87f,0);
        characterData.attackDatas[0].createObjectForce = new Vector3(35f, 1.5f, 0);
        characterData.attackDatas[0].createObjectType = CreateObjectType.prefab ;
        characterData.attackDatas[0].createObjectAttackType = ObjectAttackType.throwObject;
        characterData.attackDatas[0].createObjectKillWhenHit = true;
        characterData.attackDatas[0].createObjectFlip = false;

        characterData.attackDatas[0].attackForce = new Vector3[] { new Vector3(2f, 0, 0) };
        characterData.attackDatas[0].attackForceAir = new Vector3[] { new Vector3(1.15f, 4.8f, 0) };


        // The level is applied before the range lookup and refreshData, so anything refreshData
        // reads from this object is already level-adjusted.
        setAILevel(AILevel);
        // Instead of calling getBaseAttackRange, this takes the range object from a child named
        // "BaseAttackRange". If that child is missing, Find returns null and reading .gameObject
        // throws NullReferenceException, which stops the rest of Start.
        atkRangeBox = transform.Find("BaseAttackRange").gameObject;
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
    /// Levels 0 to 4 raise speed from 2.75 to 3.3 and lower attackDelayTime from 1.25 to 0.55.
    /// Think times stay at 1.8–2.6 and moveBackPercentage stays 0 at every level, and any other
    /// level value changes only AILevel. With no tag branch, STR and maxSearchTargetRange are left
    /// unchanged.
    /// </summary>
    public override void setAILevel(int lv) {
        Debug.Log(this.ToString() + " called setAILevel(" + lv + ")");

        AILevel = lv;

        
        switch (lv) {
            case 0:

                characterData.speed = 2.75f;
                fastMoveSpeed = 3.5f;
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
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                // fastMoveToBack is off at levels 0 and 1 and on from level 2 upward.
                fastMoveToBack = false;
                thinkWhenFastMove = true;

                break;
            case 1:

                characterData.speed = 2.75f;
                fastMoveSpeed = 3.5f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 1.17f;
                attackComboTime = 0.2f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = false;
                thinkWhenFastMove = true;

                break;
            case 2:
                characterData.speed = 3f;
                fastMoveSpeed = 3.9f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 0.9f;
                attackComboTime = 0.15f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                break;
            case 3:
                characterData.speed = 3.25f;
                fastMoveSpeed = 4f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 0.75f;
                attackComboTime = 0.1f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                break;
            case 4:
                characterData.speed = 3.3f;
                fastMoveSpeed = 4.15f;
                fastMovePlaySpeed = 1.45f;

                attackDelayTime = 0.55f;
                attackComboTime = 0.1f;

                minMoveTime = 1.5f;
                maxMoveTime = 3;

                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;

                randomMoveTime = 2;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                break;
        }
    }
}
