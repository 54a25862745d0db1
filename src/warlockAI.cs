/*
 * Sets up one enemy type on top of EnemyAI1 by filling the inherited characterData and tuning
 * fields with fixed values. Start builds three projectile basic attacks and an ordered list of
 * special attacks. A sixth special attack is added only when the stage control returns an area
 * attack collider. Start then applies the AI level table and calls the inherited setup methods. At
 * run time the sprite frame event "moreMissile" starts the castMissile coroutine, which emits two
 * more projectiles from the second and third basic attack entries. setAILevel overwrites most of
 * the movement and timing values that Start assigned earlier.
 */
using System.Collections;
using System.Collections.Generic;
using CharController;
using UnityEngine;

    /// <summary>
    /// Every method here either overrides a base member or is the castMissile coroutine. All state
    /// lives in inherited fields such as characterData, AILevel, faceDirection and tmpFlyObjects.
    /// </summary>
    public class warlockAI : EnemyAI1, SetAI
    {
        /// <summary>
        /// base.Start runs first, so every value assigned here replaces whatever the base set. The
        /// steps below depend on their order: later steps index into lists that earlier steps
        /// build, and the setAILevel call near the end overwrites many of the tuning fields set at
        /// the top.
        /// </summary>
        public override void Start()
        {
            base.Start();
            //3. setup characterData, resources first
            characterData.name = "Fafnir";
            // For AILevel 0 to 4 this speed is replaced by setAILevel at the end of Start. For
            // example, at level 2 the final speed is 2.5, not 3.5.
            characterData.speed = 3.5f;
            characterData.targetTags = new string[]{
                "player",
                "allies"};
            characterData.unAttackSpriteName = new string[]{
                "down"};
            this.avoidTag = new string[]{
                "sceneObject",
                "boss",
                "obstacle"};
            // This value does not last: the assignment of 1.2 further down runs later in Start and
            // overwrites it.
            characterData.antiKnockdownDEF = 1.35f;
            

            maxCombo = 1;
            baseComboTime = 2.5f;
            doSweepTest = true;

            // fastMoveSpeed, fastMovePlaySpeed, attackDelayTime, attackComboTime, the move and
            // think time ranges, randomMoveTime, sweepTestRange, moveTargeRandomRange,
            // closestDistant, moveBackPercentage, moveBackZRange, fastMoveToBack and
            // thinkWhenFastMove are all reassigned by each of the cases 0 to 4 in setAILevel. The
            // values in this block remain only when AILevel is outside that range.
            fastMoveSpeed = 5.2f;
            fastMovePlaySpeed = 1.45f;
            hpDmgCountTime = 5f;

            //setting: move target
            attackDelayTime = 0.8f;
            attackComboTime = 0.25f;

            minMoveTime = 0.1f;
            maxMoveTime = 0.8f;
            minThinkTime = 1.5f;
            maxThinkTime = 2.2f;
            randomMoveTime = 2f;

            sweepTestRange = 1f;
            moveTargeRandomRange = 9.75f;
            closestDistant = 10.5f;

            moveBackPercentage = 0.1f;
            moveBackZRange = 1f;
            fastMoveToBack = true;
            thinkWhenFastMove = true;
            // setAILevel never touches flashWhenHit or attackCoolDown, nor maxCombo,
            // baseComboTime, doSweepTest or hpDmgCountTime above. These values hold at every AI
            // level.
            flashWhenHit = true;
            attackCoolDown = 12f;

            // The current value starts equal to the maximum, both 1000.
            characterData.antiKnockdown = 1000f;
            characterData.maxAntiKnockdown = 1000f;
            characterData.antiKnockdownDEF = 1.2f;
            characterData.knockDownRecovery = 80f;
            characterData.antiKnockdownSound = 2;
            characterData.antiKnockdownSoundVol = 2.5f;
            characterData.canFrost = false;
            characterData.canSummon = true;
            characterData.dodgeEnable = false;

            // The ally list shares no tag with targetTags above, and "boss" also appears in
            // avoidTag.
            characterData.alliesTags = new string[]{
                "enemy",
                "boss"
            };
            // The distance attack type comes with an attack range of 4.5 to 13.
            attackType = baseAttackType.Distance;
            minAttackDistance = 4.5f;
            maxAttackDistance = 13f;

            characterData.hitParticleIdx = 0;
            // A new list replaces any attack data that already existed. The loop below and
            // castMissile both rely on exactly these three entries sitting at indices 0, 1 and 2.
            characterData.attackDatas = new List<AttackData>();
            // The three constructor calls are identical; every difference between the entries
            // comes from the loop that follows.
            characterData.attackDatas.Add(new AttackData("attack1", 0.25f, (int)UnitType.enemy, new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}, true));
            characterData.attackDatas.Add(new AttackData("attack2", 0.25f, (int)UnitType.enemy, new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}, true));
            characterData.attackDatas.Add(new AttackData("attack3", 0.25f, (int)UnitType.enemy, new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}, true));
            // All three entries get the same values except for three things: isAnimate is cleared
            // on indices 1 and 2, hitDown is set only on index 2, and the z part of
            // createObjectForce is 0, +4.5 and -4.5 in turn.
            for (int attackIdx = 0; attackIdx < 3; attackIdx++)
            {
                // Index 0 keeps whatever isAnimate value the AttackData constructor gave it.
                if(attackIdx > 0)
                    characterData.attackDatas[attackIdx].isAnimate = false;
                characterData.attackDatas[attackIdx].magicDamage = 0.675f;
                characterData.attackDatas[attackIdx].shakeCamWhenHit = true;
                if(attackIdx == 2)
                    characterData.attackDatas[attackIdx].hitDown = true;
                else
                    characterData.attackDatas[attackIdx].hitDown = false;

                // Every basic attack uses a cast sound index of -1 and a hit sound index of 1.
                characterData.attackDatas[attackIdx].castSoundIdx = new int[]{-1};
                characterData.attackDatas[attackIdx].hitSoundIdx = new int[]{1};

                characterData.attackDatas[attackIdx].castSoundVol = 1.5f;
                characterData.attackDatas[attackIdx].castSoundDelay = 0.4f;
                characterData.attackDatas[attackIdx].hitSoundVol = 2f;
                characterData.attackDatas[attackIdx].hitParticleIdx = 0;

                // Ground and air forces differ only in the y component, which is 0 on the ground
                // and 4 in the air.
                characterData.attackDatas[attackIdx].attackForce = new Vector3[]{new Vector3(5.5f, 0, 0)};
                characterData.attackDatas[attackIdx].attackForceAir = new Vector3[]{new Vector3(5.5f, 4f, 0)};

                //emit objects
                characterData.attackDatas[attackIdx].createObject = true;
                // All three entries name the same prefab, "attack1". So castMissile, which always
                // takes the name from entry 0, emits that same prefab for entries 1 and 2 as well.
                characterData.attackDatas[attackIdx].createObjectName = "attack1";
                characterData.attackDatas[attackIdx].createObjectLocator = "magicEmit";
                characterData.attackDatas[attackIdx].createObjectUseLocator = true;
                characterData.attackDatas[attackIdx].createObjectUseLocatorRotation = true;
                characterData.attackDatas[attackIdx].createObjectDelay = 0.6f;
                characterData.attackDatas[attackIdx].createObjectLifeTime = 4.5f;
                // For example, index 1 gets (2.75, 1, 4.5) and index 2 gets (2.75, 1, -4.5),
                // mirrored on z, while index 0 keeps z at 0 and uses a larger y of 4.5.
                if(attackIdx == 0)
                    characterData.attackDatas[attackIdx].createObjectForce = new Vector3(2.75f, 4.5f, 0);
                else if(attackIdx == 1)
                    characterData.attackDatas[attackIdx].createObjectForce = new Vector3(2.75f, 1f, 4.5f);
                else
                    characterData.attackDatas[attackIdx].createObjectForce = new Vector3(2.75f, 1f, -4.5f);
                characterData.attackDatas[attackIdx].createObjectType = CreateObjectType.prefab;
                characterData.attackDatas[attackIdx].createObjectAttackType = ObjectAttackType.throwObject;
                characterData.attackDatas[attackIdx].createObjectFollowType = FollowTarget.fullForce;
                characterData.attackDatas[attackIdx].createObjectKillWhenHit = true;
            }

            // Special attacks are addressed by fixed indices 0 to 4, in the order they are added
            // here. Those indices match the new entries only if specialAttacks is empty when Start
            // reaches this line. The ThunderStorm entry further down uses Count instead.
            characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
            characterData.specialAttacks[0].type = SpecialAttackType.moveUseMyFaceDir;
            characterData.specialAttacks[0].castIfAllEnemiesDie = true;
            characterData.specialAttacks[0].useWithHPCheck = true;
            characterData.specialAttacks[0].useBelowHP = 0.75f;
            characterData.specialAttacks[0].useFrequency = 0.5f;
            characterData.specialAttacks[0].minTriggerDistance = 3f;
            characterData.specialAttacks[0].maxTriggerDistance = 87f;
            characterData.specialAttacks[0].coolDownTime = 130f;
            characterData.specialAttacks[0].randomOffsetX = 0;
            characterData.specialAttacks[0].randomOffsetZ = 0;
            // The loop runs once, so attackIdx is always 0 and attackDatas[attackIdx] is the entry
            // added just above.
            for (int attackIdx = 0; attackIdx < 1; attackIdx++)
            {
                characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0f, (int)UnitType.enemy, new Vector3[]{new Vector3(0f, -0.35f, -0.15f)}));

                //emit objects
                characterData.specialAttacks[0].attackDatas[attackIdx].createObject = true;
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectFlip = false;
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectOnGround = true;
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectName = "sp-attack1";
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectSummonName = "Skeleton1";
                // The summon creates three objects named "Skeleton1"; damage, damageAir and
                // magicDamage are all set to 0 below.
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectCount = 3;
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectDelay = 0.02f;
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectLifeTime = 5f;
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectColliderDuration = 0.1f;
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectOffset = new Vector3(0.0f, 0.5f, 0f);
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectForce = new Vector3(1.25f, 10.75f, 1.25f);
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectTorque = new Vector3(0, 1.2f, 0);
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectType = CreateObjectType.prefab;
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectAttackType = ObjectAttackType.summon;
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectKillWhenHit = false;
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectUseLocatorRotation = false;
                characterData.specialAttacks[0].attackDatas[attackIdx].createObjectRotateByVelocity = false;
                characterData.specialAttacks[0].attackDatas[attackIdx].hitFreezeTime = 0.01f;
                characterData.specialAttacks[0].attackDatas[attackIdx].damage = 0f;
                characterData.specialAttacks[0].attackDatas[attackIdx].damageAir = 0f;
                characterData.specialAttacks[0].attackDatas[attackIdx].magicDamage = 0f;
                characterData.specialAttacks[0].attackDatas[attackIdx].castSoundIdx = new int[]{-1};
                characterData.specialAttacks[0].attackDatas[attackIdx].castSoundVol = 1.2f;
                characterData.specialAttacks[0].attackDatas[attackIdx].castSoundDelay = 0.1f;
                characterData.specialAttacks[0].attackDatas[attackIdx].hitDown = false;
                characterData.specialAttacks[0].attackDatas[attackIdx].shakeCamWhenHit = false;
            }

            // Entry 1 holds a single attack data with move settings: direction (1, 0, 0), speed
            // 6.5, starting after 0.52 and lasting 0.5.
            characterData.specialAttacks.Add(new SpecialAttack("sp-attack2", 0));
            characterData.specialAttacks[1].type = SpecialAttackType.moveInViewport;
            characterData.specialAttacks[1].useFrequency = 0.45f;
            characterData.specialAttacks[1].minTriggerDistance = 0f;
            characterData.specialAttacks[1].maxTriggerDistance = 9999f;
            characterData.specialAttacks[1].coolDownTime = 2f;
            characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2", 0f, (int)UnitType.enemy, new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}));
            characterData.specialAttacks[1].attackDatas[0].move = new Vector3(1f, 0, 0);
            characterData.specialAttacks[1].attackDatas[0].moveSpeed = 6.5f;
            characterData.specialAttacks[1].attackDatas[0].moveDelay = 0.52f;
            characterData.specialAttacks[1].attackDatas[0].moveTime = 0.5f;
            characterData.specialAttacks[1].attackDatas[0].moveEase = easeType.linear;
            // new int[1] holds a single 0, unlike the {-1} arrays that the other entries use.
            characterData.specialAttacks[1].attackDatas[0].castSoundIdx = new int[1];
            characterData.specialAttacks[1].attackDatas[0].castSoundVol = 1.5f;
            characterData.specialAttacks[1].attackDatas[0].castSoundDelay = 0.15f;
            characterData.specialAttacks[1].attackDatas[0].emitDust = true;

            // Entry 2 has useFrequency 0 but is enabled with enableFrequency 0.5, and it sets a
            // position and size that no other entry here uses.
            characterData.specialAttacks.Add(new SpecialAttack("sp-attack3", 0));
            characterData.specialAttacks[2].type = SpecialAttackType.standard;
            characterData.specialAttacks[2].coolDownTime = 17f;
            characterData.specialAttacks[2].enable = true;
            characterData.specialAttacks[2].enableFrequency = 0.5f;
            characterData.specialAttacks[2].useFrequency = 0f;
            characterData.specialAttacks[2].position = new Vector3(0, -0.9f, 0);
            characterData.specialAttacks[2].size = new Vector3(6f, 2f, 6f);
            characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3", 0f, (int)UnitType.enemy, new Vector3[]{new Vector3(-0.2f, 0.9f, 0f)}));
            characterData.specialAttacks[2].attackDatas[0].attackForce = new Vector3[]{new Vector3(0f, 0, 0)};
            characterData.specialAttacks[2].attackDatas[0].attackForceAir = new Vector3[]{new Vector3(0f, 0, 0)};
            characterData.specialAttacks[2].attackDatas[0].magicDamage = 0.5f;
            characterData.specialAttacks[2].attackDatas[0].hitDown = false;
            characterData.specialAttacks[2].attackDatas[0].hitFreezeTime = 0.05f;
            characterData.specialAttacks[2].attackDatas[0].hitParticleIdx = -1;
            characterData.specialAttacks[2].attackDatas[0].castSoundDelay = 0.82f;
            characterData.specialAttacks[2].attackDatas[0].castSoundVol = 1f;
            characterData.specialAttacks[2].attackDatas[0].castSoundIdx = new int[]{-1};
            characterData.specialAttacks[2].attackDatas[0].hitSoundIdx = new int[]{-1};
            characterData.specialAttacks[2].attackDatas[0].createObject = true;
            characterData.specialAttacks[2].attackDatas[0].createObjectFlip = false;
            characterData.specialAttacks[2].attackDatas[0].createObjectUseLocator = true;
            characterData.specialAttacks[2].attackDatas[0].createObjectUseLocatorDir = false;
            characterData.specialAttacks[2].attackDatas[0].createObjectUseLocatorRotation = false;
            // Unlike the other prefab attacks, the FireRing is emitted with zero force and the
            // move object attack type.
            characterData.specialAttacks[2].attackDatas[0].createObjectName = "FireRing";
            characterData.specialAttacks[2].attackDatas[0].createObjectLocator = "magicEmit";
            characterData.specialAttacks[2].attackDatas[0].createObjectDelay = 2.23f;
            characterData.specialAttacks[2].attackDatas[0].createObjectColliderDuration = 5f;
            characterData.specialAttacks[2].attackDatas[0].createObjectLifeTime = 8f;
            characterData.specialAttacks[2].attackDatas[0].createObjectForce = new Vector3(0f, 0f, 0f);
            characterData.specialAttacks[2].attackDatas[0].createObjectType = CreateObjectType.prefab;
            characterData.specialAttacks[2].attackDatas[0].createObjectAttackType = ObjectAttackType.move;
            characterData.specialAttacks[2].attackDatas[0].createObjectKillWhenHit = false;

            // BlackHole is entry 3 and has a single attack data, so its fields are set directly on
            // attackDatas[0] without a loop.
            characterData.specialAttacks.Add(new SpecialAttack("BlackHole", 0));
            characterData.specialAttacks[3].type = SpecialAttackType.magicAtPos;
            characterData.specialAttacks[3].useFrequency = 0.65f;
            characterData.specialAttacks[3].minTriggerDistance = 0f;
            characterData.specialAttacks[3].maxTriggerDistance = 13f;
            characterData.specialAttacks[3].coolDownTime = 30f;
            characterData.specialAttacks[3].randomOffsetX = 0f;
            characterData.specialAttacks[3].randomOffsetZ = 0f;
                characterData.specialAttacks[3].attackDatas.Add(new AttackData("BlackHole", 0f, (int)UnitType.enemy, new Vector3[]{new Vector3(0f, -0.35f, -0.15f)}));
                characterData.specialAttacks[3].attackDatas[0].attackForce = new Vector3[]{new Vector3(9f, 0, 0)};
                characterData.specialAttacks[3].attackDatas[0].attackForceAir = new Vector3[]{new Vector3(1.2f, 10f, 0)};

                //emit objects
                characterData.specialAttacks[3].attackDatas[0].createObject = true;
                characterData.specialAttacks[3].attackDatas[0].createObjectFlip = false;
                characterData.specialAttacks[3].attackDatas[0].createObjectOnGround = true;
                characterData.specialAttacks[3].attackDatas[0].createObjectName = "BlackHole";
                // BlackHole timing values: a delay of 3.83, a collider start of 1, a collider
                // duration of 9.2 and a lifetime of 12.
                characterData.specialAttacks[3].attackDatas[0].createObjectDelay = 3.83f;
                characterData.specialAttacks[3].attackDatas[0].createObjectLifeTime = 12f;
                characterData.specialAttacks[3].attackDatas[0].createObjectColliderStart = 1f;
                characterData.specialAttacks[3].attackDatas[0].createObjectColliderDuration = 9.2f;
                characterData.specialAttacks[3].attackDatas[0].createObjectOffset = new Vector3(0.0f, 0.5f, 0f);
                characterData.specialAttacks[3].attackDatas[0].createObjectForce = new Vector3(0f, 3f, 0);
                characterData.specialAttacks[3].attackDatas[0].createObjectTorque = new Vector3(0, 1.2f, 0);
                characterData.specialAttacks[3].attackDatas[0].createObjectType = CreateObjectType.prefab;
                characterData.specialAttacks[3].attackDatas[0].createObjectAttackType = ObjectAttackType.miscMagic;
                characterData.specialAttacks[3].attackDatas[0].createObjectKillWhenHit = false;
                characterData.specialAttacks[3].attackDatas[0].createObjectUseLocatorRotation = false;
                characterData.specialAttacks[3].attackDatas[0].hitParticleIdx = 0;
                characterData.specialAttacks[3].attackDatas[0].hitFreezeTime = 0.05f;
                characterData.specialAttacks[3].attackDatas[0].damage = 0f;
                characterData.specialAttacks[3].attackDatas[0].damageAir = 0f;
                characterData.specialAttacks[3].attackDatas[0].magicDamage = 0.55f;
                characterData.specialAttacks[3].attackDatas[0].castSoundIdx = new int[]{-1};
                characterData.specialAttacks[3].attackDatas[0].hitSoundIdx = new int[]{3};
                characterData.specialAttacks[3].attackDatas[0].castSoundVol = 1.2f;
                characterData.specialAttacks[3].attackDatas[0].castSoundDelay = 0.1f;
                characterData.specialAttacks[3].attackDatas[0].hitDown = true;
                characterData.specialAttacks[3].attackDatas[0].shakeCamWhenHit = true;
                characterData.specialAttacks[3].attackDatas[0].hitChecking = 0.2f;

            // Meteor is entry 4. It uses the same HP check fields as entry 0, but with a lower
            // threshold of 0.5 instead of 0.75.
            characterData.specialAttacks.Add(new SpecialAttack("Meteor", 0));
            characterData.specialAttacks[4].type = SpecialAttackType.magicAtPos;
            characterData.specialAttacks[4].useWithHPCheck = true;
            characterData.specialAttacks[4].useBelowHP = 0.5f;
            characterData.specialAttacks[4].useFrequency = 0.85f;
            characterData.specialAttacks[4].minTriggerDistance = 0.1f;
            characterData.specialAttacks[4].maxTriggerDistance = 70f;
            characterData.specialAttacks[4].coolDownTime = 22f;
            characterData.specialAttacks[4].randomOffsetX = 0f;
            characterData.specialAttacks[4].randomOffsetZ = 0f;

            // creationTime staggers the delays of the three Meteor entries: 3.93, then 6.43, then
            // 8.93.
            float creationTime = 3.93f;
            for (int attackIdx = 0; attackIdx < 3; attackIdx++)
            {
                characterData.specialAttacks[4].attackDatas.Add(new AttackData("Meteor", 0f, (int)UnitType.enemy, new Vector3[]{new Vector3(0f, -0.35f, -0.15f)}));
                characterData.specialAttacks[4].attackDatas[attackIdx].attackForce = new Vector3[]{new Vector3(1f, 15f, 0)};
                characterData.specialAttacks[4].attackDatas[attackIdx].attackForceAir = new Vector3[]{new Vector3(1f, 15f, 0)};

                //emit objects
                characterData.specialAttacks[4].attackDatas[attackIdx].createObject = true;
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectFlip = false;
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectOnGround = true;
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectName = "Meteor";
                // Each entry takes the delay as it stands before the increment at the bottom of
                // the loop.
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectDelay = creationTime;
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectLifeTime = 30f;
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectColliderDuration = 0.2f;
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectOffset = new Vector3(0.0f, -1.67f, 0f);
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectForce = new Vector3(4.5f, 4.5f, 0f);
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectType = CreateObjectType.prefab;
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectAttackType = ObjectAttackType.castAtTargetPosition;
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectKillWhenHit = false;
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectUseLocatorRotation = false;
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectUseLocatorDir = false;
                characterData.specialAttacks[4].attackDatas[attackIdx].createObjectUpdateTargetPos = true;
                characterData.specialAttacks[4].attackDatas[attackIdx].hitFreezeTime = 0.1f;
                characterData.specialAttacks[4].attackDatas[attackIdx].damage = 0f;
                characterData.specialAttacks[4].attackDatas[attackIdx].damageAir = 0f;
                // At 2.68, this is the highest magicDamage assigned anywhere in Start.
                characterData.specialAttacks[4].attackDatas[attackIdx].magicDamage = 2.68f;
                characterData.specialAttacks[4].attackDatas[attackIdx].castSoundIdx = new int[]{-1};
                characterData.specialAttacks[4].attackDatas[attackIdx].castSoundVol = 1.2f;
                characterData.specialAttacks[4].attackDatas[attackIdx].castSoundDelay = 0.1f;
                characterData.specialAttacks[4].attackDatas[attackIdx].hitDown = true;
                characterData.specialAttacks[4].attackDatas[attackIdx].shakeCamWhenHit = true;

                // The increment comes after the assignment, so the first entry keeps the starting
                // value of 3.93.
                creationTime += 2.5f;
            }

            // When this call returns null, ThunderStorm is never added and the list ends with five
            // special attacks instead of six.
            areaAttackCollider = StageControl.mainStageControl.GetAreaAttackColldier();
            if(areaAttackCollider != null)
            {
                Debug.Log("Got Area Attack Collider");
                // The index is taken from Count before the Add, so it always names the entry added
                // on the next line, whatever the list held before.
                int newSPIndex = characterData.specialAttacks.Count;
                characterData.specialAttacks.Add(new SpecialAttack("ThunderStorm", 0));
                characterData.specialAttacks[newSPIndex].type = SpecialAttackType.magicAtPos;
                characterData.specialAttacks[newSPIndex].useFrequency = 0.75f;
                characterData.specialAttacks[newSPIndex].minTriggerDistance = 0f;
                characterData.specialAttacks[newSPIndex].maxTriggerDistance = 13f;
                characterData.specialAttacks[newSPIndex].coolDownTime = 20f;
                characterData.specialAttacks[newSPIndex].randomOffsetX = 0f;
                characterData.specialAttacks[newSPIndex].randomOffsetZ = 0f;

                // The shared creationTime variable is reset for this loop. The delays come out as
                // 0.83 plus 0.27 per index: index 1 gets 1.10, and index 44 gets 0.83 + 11.88 =
                // 12.71, subject to small float rounding from the repeated additions.
                creationTime = 0.83f;
                for (int attackIdx = 0; attackIdx < 45; attackIdx++)
                {
                    // Each attack data gets a numbered name, "ThunderStorm0" through
                    // "ThunderStorm44", but every entry emits the same prefab, "ThunderStorm", set
                    // below.
                    characterData.specialAttacks[newSPIndex].attackDatas.Add(new AttackData("ThunderStorm" + attackIdx, 0f, (int)UnitType.enemy, new Vector3[]{new Vector3(0f, -0.35f, -0.15f)}));
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].attackForce = new Vector3[]{new Vector3(5f, 0, 0)};
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].attackForceAir = new Vector3[]{new Vector3(5f, 5f, 0)};

                    //emit objects
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObject = true;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectFlip = false;
                    // ThunderStorm differs from the other special attacks here: it does not set
                    // createObjectOnGround, and it uses the randomInArea attack type.
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectOnGround = false;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectName = "ThunderStorm";
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectDelay = creationTime;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectLifeTime = 10f;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectColliderStart = 1.5f;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectColliderDuration = 0.25f;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectOffset = new Vector3(0.0f, 0.5f, 0f);
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectType = CreateObjectType.prefab;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectAttackType = ObjectAttackType.randomInArea;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectKillWhenHit = false;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].createObjectUseLocatorRotation = false;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].hitParticleIdx = 1;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].hitFreezeTime = 0.05f;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].damage = 0f;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].damageAir = 0f;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].magicDamage = 1.75f;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].castSoundIdx = new int[]{-1};
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].castSoundVol = 1.2f;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].castSoundDelay = 0.1f;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].hitDown = true;
                    characterData.specialAttacks[newSPIndex].attackDatas[attackIdx].shakeCamWhenHit = true;

                    // As in the Meteor loop, the increment comes after the delay is assigned.
                    creationTime += 0.27f;
                }
            }

            //4. set monster AI playLevel
            setAILevel(AILevel);
            // setAILevel(AILevel) runs on the line just above. After it, initSPAttackData and
            // refreshData run, once every attack entry and the AI level values are in place;
            // moving data assignments below these calls would place them after this setup step.
            initSPAttackData();
            refreshData();

            // Logs the GameObject name once Start has finished.
            Debug.Log(base.gameObject.name + " init complete.");
        }

        /// <summary>
        /// Handles sprite frame events. Only the event string "moreMissile" gets extra handling
        /// here.
        /// </summary>
        public override void OnSpriteFrameStart (SpriteFactory.Sprite.FrameEvent frameEvent)
        {
            switch(frameEvent.eventString)
            {
            // Starting the coroutine returns at once, so the two extra projectiles appear over the
            // next 0.6 seconds while the animation keeps running.
            case "moreMissile":
                StartCoroutine(castMissile());
                break;
            default:
                break;
            }
            // The base handler runs for every event, including "moreMissile", after any coroutine
            // has been started.
            base.OnSpriteFrameStart (frameEvent);
        }

        /// <summary>
        /// Emits two more projectiles after the frame event. The first comes 0.35 seconds in, built
        /// from entry 1's attack data; the second comes 0.6 seconds in (0.35 + 0.25), built from
        /// entry 2's.
        /// </summary>
        IEnumerator castMissile()
        {
            // Entry 0 supplies the prefab name, the offset and the lifetime for the first
            // emission, while entry 1 is passed as the attack data.
            AttackData atk = characterData.attackDatas[0];
            // The position is read after this wait, so the projectile starts from where the
            // character stands at that moment, not where it stood when the event fired.
            yield return new WaitForSeconds(0.35f);
            // Only the x offset is multiplied by faceDirection. For example, with an offset x of
            // 0.5 and faceDirection -1, the x position becomes transform.position.x - 0.5; y and z
            // are added unchanged.
            StartCoroutine(CreateObjAfter(tmpFlyObjects, atk.createObjectName, characterData.attackDatas[1], new Vector3(transform.position.x + (atk.createObjectOffset.x * faceDirection), transform.position.y + atk.createObjectOffset.y, transform.position.z + atk.createObjectOffset.z), 0F, atk.createObjectLifeTime));

            AttackData atk2 = characterData.attackDatas[2];
            // This wait follows the first one, so the second emission happens 0.6 seconds after
            // the frame event.
            yield return new WaitForSeconds(0.25f);
            StartCoroutine(CreateObjAfter(tmpFlyObjects, atk2.createObjectName, characterData.attackDatas[2], new Vector3(transform.position.x + (atk2.createObjectOffset.x * faceDirection), transform.position.y + atk2.createObjectOffset.y, transform.position.z + atk2.createObjectOffset.z), 0F, atk2.createObjectLifeTime));
        }

        /// <summary>
        /// Adds nothing beyond the base behaviour when hit.
        /// </summary>
        public override void GotHit(Collider collider)
        {
            base.GotHit(collider);
        }

        /// <summary>
        /// Adds nothing beyond the base cleanup.
        /// </summary>
        public override void OnDestroy()
        {

            base.OnDestroy();
        }

        /// <summary>
        /// The base initialisation runs first; the level, experience, STR and DEF values that
        /// follow then replace any the base set.
        /// </summary>
        public override void initBaseData()
        {
            base.initBaseData();
            characterData.level = 1;
            characterData.exp = 5;
            characterData.STR = 8;
            characterData.DEF = 0;
        }

        /// <summary>
        /// Stores lv in AILevel and then applies a fixed table of tuning values for levels 0 to 4.
        /// Start calls this after its own assignments, so for those levels these values are the
        /// ones that last.
        /// </summary>
        public override void setAILevel(int lv)
        {
            // Logs every call together with the requested level.
            Debug.Log(this.ToString() + " called setAILevel(" + lv + ")");
            AILevel = lv;
            switch (AILevel)
            {
                // Level 0 is the slowest case: speed 1.75, fastMoveSpeed 2 and the longest
                // attackDelayTime, 1.25.
                case 0:
                    characterData.speed = 1.75f;
                    fastMoveSpeed = 2f;
                    fastMovePlaySpeed = 1.25f;
                    attackDelayTime = 1.25f;
                    attackComboTime = 0.25f;
                    minMoveTime = 0.75f;
                    maxMoveTime = 1.5f;
                    minThinkTime = 1.8f;
                    maxThinkTime = 2.6f;
                    randomMoveTime = 2f;
                    sweepTestRange = 1f;
                    moveTargeRandomRange = 8.5f;
                    closestDistant = 7.5f;
                    // moveBackPercentage is 0 at every level, replacing the 0.1 set in Start.
                    moveBackPercentage = 0f;
                    moveBackZRange = 1f;
                    // fastMoveToBack is false only at levels 0 and 1; levels 2 to 4 set it to
                    // true.
                    fastMoveToBack = false;
                    thinkWhenFastMove = true;
                    break;

                case 1:
                    characterData.speed = 2f;
                    fastMoveSpeed = 2.5f;
                    fastMovePlaySpeed = 1.25f;
                    // Across the levels attackDelayTime drops from 1.25 to 1.17, 0.9, 0.75 and
                    // 0.55. attackComboTime drops from 0.25 to 0.2, 0.15 and then 0.1 at levels 3
                    // and 4.
                    attackDelayTime = 1.17f;
                    attackComboTime = 0.2f;
                    minMoveTime = 0.75f;
                    maxMoveTime = 1.5f;
                    minThinkTime = 1.8f;
                    maxThinkTime = 2.6f;
                    randomMoveTime = 2f;
                    sweepTestRange = 1f;
                    moveTargeRandomRange = 8.5f;
                    closestDistant = 7.5f;
                    moveBackPercentage = 0f;
                    moveBackZRange = 1f;
                    fastMoveToBack = false;
                    thinkWhenFastMove = true;
                    break;

                case 2:
                    characterData.speed = 2.5f;
                    // fastMoveSpeed rises with the level (2, 2.5, 2.9, 3.1, 3.5), while speed
                    // stops rising at 2.5 from level 2 onward.
                    fastMoveSpeed = 2.9f;
                    fastMovePlaySpeed = 1.25f;
                    attackDelayTime = 0.9f;
                    attackComboTime = 0.15f;
                    minMoveTime = 0.75f;
                    maxMoveTime = 1.5f;
                    minThinkTime = 1.8f;
                    maxThinkTime = 2.6f;
                    randomMoveTime = 2f;
                    sweepTestRange = 1f;
                    moveTargeRandomRange = 8.5f;
                    closestDistant = 7.5f;
                    moveBackPercentage = 0f;
                    moveBackZRange = 1f;
                    fastMoveToBack = true;
                    thinkWhenFastMove = true;
                    break;

                case 3:
                    characterData.speed = 2.5f;
                    // Apart from speed, fastMoveSpeed, attackDelayTime, attackComboTime and
                    // fastMoveToBack, every field gets the same value at all five levels.
                    fastMoveSpeed = 3.1f;
                    fastMovePlaySpeed = 1.25f;
                    attackDelayTime = 0.75f;
                    attackComboTime = 0.1f;
                    minMoveTime = 0.75f;
                    maxMoveTime = 1.5f;
                    minThinkTime = 1.8f;
                    maxThinkTime = 2.6f;
                    randomMoveTime = 2f;
                    sweepTestRange = 1f;
                    moveTargeRandomRange = 8.5f;
                    closestDistant = 7.5f;
                    moveBackPercentage = 0f;
                    moveBackZRange = 1f;
                    fastMoveToBack = true;
                    thinkWhenFastMove = true;
                    break;

                case 4:
                    characterData.speed = 2.5f;
                    fastMoveSpeed = 3.5f;
                    fastMovePlaySpeed = 1.25f;
                    attackDelayTime = 0.55f;
                    attackComboTime = 0.1f;
                    minMoveTime = 0.75f;
                    maxMoveTime = 1.5f;
                    minThinkTime = 1.8f;
                    maxThinkTime = 2.6f;
                    randomMoveTime = 2f;
                    sweepTestRange = 1f;
                    moveTargeRandomRange = 8.5f;
                    closestDistant = 7.5f;
                    moveBackPercentage = 0f;
                    moveBackZRange = 1f;
                    fastMoveToBack = true;
                    thinkWhenFastMove = true;
                    break;

                // For any other level, AILevel still takes the new value but every tuning field
                // keeps what it held before, which after Start means the values assigned at the
                // top of Start.
                default:
                    break;
            }
        }
    }
