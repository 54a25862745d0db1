using System.Collections.Generic;
using UnityEngine;
using CharController;

/// <summary>
/// Archer ally. Start sets base values, and setAILevel then overrides most movement and timing
/// values for levels 0 to 4.
/// </summary>
public class alliesArcherAI : EnemyAI1, SetAI {
    public override void Start()
    {
        base.Start();
        // 캐릭터 기본데이터 
        characterData.name = "Archer";

        // For AILevel 0 to 4, setAILevel replaces speed and every value from fastMoveSpeed to
        // thinkWhenFastMove set below. These values stay only for other levels. hpDmgCountTime and
        // maxToLeaderRange are never overridden.
        characterData.speed = 3.5f;

        // 캐릭터 기본 행동 모션들
        characterData.unAttackSpriteName = new string[] { "down" };
        
        avoidTag = new string[] { "sceneObject", "player", "obstacle" };

        maxCombo = 1;
        baseComboTime = 2.5f;

        doSweepTest = true;

        maxSearchTargetRange = 35;     // 몬스터 서치레인지가 이정도로 넓지만 거리가 멀면 최대서치시간이 짧고,
        maxToLeaderRange = 150.0f;      // 주인거리보다 150 먼 놈은 최대서치시간이 거의 0이다

        fastMoveSpeed = 5.2f;
        fastMovePlaySpeed = 1.45f;
        hpDmgCountTime = 5.0f;
        attackDelayTime = 0.8f;
        attackComboTime = 0.25f;

        minMoveTime = 1.5f;
        maxMoveTime = 3f;

        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;   // 몬스터 사고하는 시간   // 생각이끝나면 공격을 하게된다, 무기별로 공격범위값이 셋팅되어있는데 생각시간이 짧을수록 공격범위가 줄어든다.

        randomMoveTime = 2.0f;
        sweepTestRange = 1.0f;

        // 목표타겟 범위(이 범위내에서 이동할 목표타겟을 찾게된다)
        moveTargeRandomRange = 9.75f;
        // 타겟과 가장 가까운 거리(이거리보다 가까운 포인트에 이동할 목표타겟을 찾게되면 다시 구함)
        closestDistant = 10.5f;
        // 타겟 뒤로 이동하는 확률, default:0
        moveBackPercentage = 0.1f;
        // 뒤로이동시 x값 조정 범위
        moveBackZRange = 1f;

        // 도망갈때 빨리 뛰는지
        fastMoveToBack = true;
        // 사고시 빨리뛰는지
        thinkWhenFastMove = true;





        // 구르기 가능 여부
        characterData.dodgeEnable = false;




        // 공격정보를 세팅해준다
        characterData.attackDatas = new List<AttackData>();
        // 첫번째 공격
        characterData.attackDatas.Add(
            new AttackData("attack1", 0.25f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }, true)
        );

        // !!range공격만 하도록!!
        characterData.attackDatas[0].rangeDamage = 1f;      // 범위 사용하지않을예정 
        // 캐스팅 사운드
        characterData.attackDatas[0].castSoundIdx = new int[1];
        // 타격 사운드
        characterData.attackDatas[0].hitSoundIdx = new int[] { 1 };
        // 스킬 시전 사운드 Volume(0f ~ 1f, -1f:시스템설정기본사운드)
        characterData.attackDatas[0].castSoundVol = 1.5f;
        // 스킬 시전 사운드 딜레이
        characterData.attackDatas[0].castSoundDelay = 1.5f;
        // 타격 사운드 Volume
        characterData.attackDatas[0].hitSoundVol = 2f;
        // 타격 파티클
        characterData.attackDatas[0].hitParticleIdx = 0;

        // 오브젝트 생성하는 스킬, 무기일경우
        characterData.attackDatas[0].createObject = true;
        // The arrow spawns at the arrowRelease locator 1.4s into the attack, which is 0.1s before
        // the cast sound at 1.5s.
        characterData.attackDatas[0].createObjectName = "attack1";
        characterData.attackDatas[0].createObjectLocator = "arrowRelease";
        characterData.attackDatas[0].createObjectDelay = 1.4f;

        characterData.attackDatas[0].createObjectLifeTime = 3f;               // 생성한후 얼마나 게임상에 남아있어야하는지(0이면 애니메이션 길이가 설정됨)
        characterData.attackDatas[0].createObjectOffset = new Vector3(0.45f, 0.87f, 0f);     // 생성하는 오브젝트 좌표보정치값(캐릭터좌표+현보정치값)
        // Most of the launch force is along x (35), with a small upward push (1.5).
        characterData.attackDatas[0].createObjectForce = new Vector3(35, 1.5f, 0);
        characterData.attackDatas[0].createObjectType = CreateObjectType.prefab;                    // 공격시 생성 오브젝트 타입(prefab, resource, resourceFrames, number, powerEffect)
        characterData.attackDatas[0].createObjectAttackType = ObjectAttackType.throwObject;        // 공격시 생성 오브젝트 사용 용도(attack, guard, throwObject, field)
        characterData.attackDatas[0].createObjectKillWhenHit = true;                               // 부딪히면 제거



        
        

        // Set AI Level
        setAILevel(AILevel);

        // The character needs a child named BaseAttackRange. Otherwise Find returns null and
        // .gameObject throws.
        atkRangeBox = transform.Find("BaseAttackRange").gameObject;

        

        // Runs after setAILevel, so it reads the level-adjusted values.
        refreshData();

        Debug.Log(this.gameObject.name + " init complete.");
    }

    public override void initBaseData()
    {
        base.initBaseData();

        characterData.level = 1;
        characterData.exp = 5;

        characterData.STR = 8;
        characterData.DEF = 0;
    }

    /// <summary>
    /// Stores the level, applies the tag adjustments, then overwrites tuning values from the level
    /// table. A level outside 0 to 4 changes nothing past the tag checks.
    /// </summary>
    public void setAILevel(int lv)
    {
        Debug.Log(this.ToString() + " called setAILevel(" + lv + ")");


        AILevel = lv;

        if (gameObject.tag == "allies")
        {
            // Each call scales DEX again, and Mathf.Round rounds halves to even. Starting at DEX
            // 10, one call gives 8 and a second gives 6 (6.4 rounded).
            characterData.DEX = (int)Mathf.Round(characterData.DEX * 0.8f);
        }



        if (gameObject.tag == "enemy")
        {
            // For enemies the search range is set to -1, and the attack range child is moved to
            // the character's layer.
            maxSearchTargetRange = -1;
            GameObject baseAttackRange = gameObject.transform.Find("BaseAttackRange").gameObject;

            if(baseAttackRange != null)
                baseAttackRange.layer = gameObject.layer;
        }
            


        // Higher levels move faster and attack more often. Level 0 has speed 2.75 and a 1.25s
        // attack delay, while level 4 has 3.5 and 0.55s. Think time stays 1.8 to 2.6s at every
        // level, which is longer than the 1.5 to 2.2s set in Start.
        switch (lv)
        {
            case 0:
                characterData.speed = 2.75f;
                fastMoveSpeed = 3.5f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 1.25f;
                attackComboTime = 0.25f;

                minMoveTime = 1.5f;
                maxMoveTime = 3f;

                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;

                randomMoveTime = 2.0f;
                sweepTestRange = 1.0f;

                // 목표타겟 범위(이 범위내에서 이동할 목표타겟을 찾게된다)
                moveTargeRandomRange = 8.5f;
                // 타겟과 가장 가까운 거리(이거리보다 가까운 포인트에 이동할 목표타겟을 찾게되면 다시 구함)
                closestDistant = 7.5f;
                // 타겟 뒤로 이동하는 확률, default:0
                moveBackPercentage = 0.0f;
                // 뒤로이동시 x값 조정 범위
                moveBackZRange = 1f;

                // 도망갈때 빨리 뛰는지
                fastMoveToBack = false;
                // 사고시 빨리뛰는지
                thinkWhenFastMove = true;

                break;

            case 1:
                characterData.speed = 2.75f;
                fastMoveSpeed = 3.5f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 1.17f;
                attackComboTime = 0.2f;

                minMoveTime = 1.5f;
                maxMoveTime = 3f;

                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;

                randomMoveTime = 2.0f;
                sweepTestRange = 1.0f;

                // 목표타겟 범위(이 범위내에서 이동할 목표타겟을 찾게된다)
                moveTargeRandomRange = 8.5f;
                // 타겟과 가장 가까운 거리(이거리보다 가까운 포인트에 이동할 목표타겟을 찾게되면 다시 구함)
                closestDistant = 7.5f;
                // 타겟 뒤로 이동하는 확률, default:0
                moveBackPercentage = 0.0f;
                // 뒤로이동시 x값 조정 범위
                moveBackZRange = 1f;

                // 도망갈때 빨리 뛰는지
                fastMoveToBack = false;
                // 사고시 빨리뛰는지
                thinkWhenFastMove = true;

                break;

            case 2:
                characterData.speed = 3.1f;
                fastMoveSpeed = 3.9f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.9f;
                attackComboTime = 0.15f;

                minMoveTime = 1.5f;
                maxMoveTime = 3f;

                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;

                randomMoveTime = 2.0f;
                sweepTestRange = 1.0f;

                // 목표타겟 범위(이 범위내에서 이동할 목표타겟을 찾게된다)
                moveTargeRandomRange = 8.5f;
                // 타겟과 가장 가까운 거리(이거리보다 가까운 포인트에 이동할 목표타겟을 찾게되면 다시 구함)
                closestDistant = 7.5f;
                // 타겟 뒤로 이동하는 확률, default:0
                moveBackPercentage = 0.0f;
                // 뒤로이동시 x값 조정 범위
                moveBackZRange = 1f;

                // 도망갈때 빨리 뛰는지
                fastMoveToBack = true;
                // 사고시 빨리뛰는지
                thinkWhenFastMove = true;

                break;

            case 3:
                characterData.speed = 3.35f;
                fastMoveSpeed = 4f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.75f;
                attackComboTime = 0.1f;

                minMoveTime = 1.5f;
                maxMoveTime = 3f;

                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;

                randomMoveTime = 2.0f;
                sweepTestRange = 1.0f;

                // 목표타겟 범위(이 범위내에서 이동할 목표타겟을 찾게된다)
                moveTargeRandomRange = 8.5f;
                // 타겟과 가장 가까운 거리(이거리보다 가까운 포인트에 이동할 목표타겟을 찾게되면 다시 구함)
                closestDistant = 7.5f;
                // 타겟 뒤로 이동하는 확률, default:0
                moveBackPercentage = 0.0f;
                // 뒤로이동시 x값 조정 범위
                moveBackZRange = 1f;

                // 도망갈때 빨리 뛰는지
                fastMoveToBack = true;
                // 사고시 빨리뛰는지
                thinkWhenFastMove = true;

                break;

            case 4:
                characterData.speed = 3.5f;
                fastMoveSpeed = 4.15f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.55f;
                attackComboTime = 0.1f;

                minMoveTime = 1.5f;
                maxMoveTime = 3f;

                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;

                randomMoveTime = 2.0f;
                sweepTestRange = 1.0f;

                // 목표타겟 범위(이 범위내에서 이동할 목표타겟을 찾게된다)
                moveTargeRandomRange = 8.5f;
                // 타겟과 가장 가까운 거리(이거리보다 가까운 포인트에 이동할 목표타겟을 찾게되면 다시 구함)
                closestDistant = 7.5f;
                // 타겟 뒤로 이동하는 확률, default:0
                moveBackPercentage = 0.0f;
                // 뒤로이동시 x값 조정 범위
                moveBackZRange = 1f;

                // 도망갈때 빨리 뛰는지
                fastMoveToBack = true;
                // 사고시 빨리뛰는지
                thinkWhenFastMove = true;

                break;
        }

        
    }




}
