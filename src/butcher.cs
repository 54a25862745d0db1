/*
 * Defines one enemy type built on EnemyAI1. Start first lets the base initialise, then overwrites
 * the character data: movement timings, one normal attack and three special attacks. It then
 * applies the inspector AI level, which retunes speeds, think times, knockdown resistance and
 * special-attack frequencies for levels 0 to 4. The second special attack is chained through base
 * callbacks. Its bounce move ends in OnLerpEnd, which plays a sound, shakes the camera and starts
 * sp-attack2End. Touching the floor during that animation then stops the body, plays onGround and
 * resumes thinking. A sprite frame event on the third special attack triggers the same sound and
 * shake.
 */
using UnityEngine;
using System.Collections;
using CharController;
using SpriteFactory;
using System.Collections.Generic;
using StageControl;
using DG.Tweening;
using Rewired;

public class butcher : EnemyAI1, SetAI
{
    public override void Start()
    {
        // The base Start runs first, so any value it assigns to the fields below is replaced by
        // this enemy's settings.
        base.Start();
        characterData.name = "Butcher";
        characterData.speed = 3.2f; /* ステータス : 基本スピード */

        // Only objects with these tags are treated as attack targets.
        characterData.targetTags = new string[] { "player", "allies" }; /* 攻撃対象タグ */
        characterData.unAttackSpriteName = new string[] { "down" };
        // "sp-attack2End" and "onGround" are listed here alongside the hit and down states, so the
        // landing sequence of the second special attack counts as a recovery animation.
        characterData.recoverySpriteName = new string[] {
                "hit1",
                "hit2",
                "hitfly",
                "down",
                "getup",
                "sp-attack2End",
        "onGround"
        };
        /* 回避タグ */
        avoidTag = new string[] { "sceneObject", "obstacle" };

        /* 攻撃設定 初期値 */
        maxCombo = 1; /* 最大Combo回数 */
        baseComboTime = 2.35f; /* Combo入力受付時間 */
        doSweepTest = true; /* 回避テストを行うかどうか */
        fastMoveSpeed = 4.2f; /* ダッシュアタック発動時のスピード */
        fastMovePlaySpeed = 1.25f; /* 走る時のモーション速度 */
        hpDmgCountTime = 5.0f;
        attackDelayTime = 0.53f; /* 攻撃後から硬直が解除されるまでの時間 */
        attackComboTime = 0.15f; /* 次の攻撃モーション開始までの硬直時間 */
        minMoveTime = 1.2f; /* 移動継続時間最小値*/
        maxMoveTime = 3.6f; /* 移動継続時間最大値 */
        minThinkTime = 1.6f; /* 行動間隔時間の最小値 */
        maxThinkTime = 2.0f; /* 行動間隔時間の最大値 */
        randomMoveTime = 2.0f; /* ランダムモードでの移動切り替え時間 */
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 8.5f; /* 敵AIがターゲットに近付く距離 */
        closestDistant = 7.5f; /* ターゲットから一定距離以内なら、移動をしないようにする距離 */
        moveBackPercentage = 0.1f; /* 移動で後ろを向く確率 */
        moveBackZRange = 1.0F; /* 水平移動時に上下に動く最大値 */
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        characterData.canFrost = false;


        /* 攻撃の設定 */
        characterData.attackDatas = new List<AttackData>();
        characterData.attackDatas.Add(new AttackData("attack1", 0.05f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }, true));

        /* 特殊の設定 */
        characterData.antiKnockdown = 100.0f;
        characterData.maxAntiKnockdown = 100.0f;
        characterData.antiKnockdownDEF = 1.2f;
        characterData.knockDownRecovery = 20.0f;
        characterData.dodgeEnable = false;
        characterData.dodgeDustIdx = 0;
        characterData.dodgeDustPos = new Vector3(0, -1.1f, -0.2f);

        // The normal attack knocks the target down on hit, pushes it away and up, and shakes the
        // camera.
        characterData.attackDatas[0].damage = 1f;
        characterData.attackDatas[0].damageAir = 0.9f;
        characterData.attackDatas[0].castSoundIdx = new int[] { 0 };
        characterData.attackDatas[0].hitSoundIdx = new int[] { 1 };
        characterData.attackDatas[0].castSoundVol = 2.55f;
        characterData.attackDatas[0].hitSoundVol = 0.75f;
        characterData.attackDatas[0].castSoundDelay = 1.12f;
        characterData.attackDatas[0].hitDown = true;
        characterData.attackDatas[0].shakeCamWhenHit = true;
        characterData.attackDatas[0].attackForce = new Vector3[] { new Vector3(5.0f, 6.8f, 0) };
        characterData.attackDatas[0].attackForceAir = new Vector3[] { new Vector3(6.0f, 5.8f, 0) };

        // Special attacks are indexed by position from here on: 0 is sp-attack1, 1 is sp-attack2,
        // 2 is sp-attack3. setAILevel and OnLerpEnd rely on this order.
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack1"));
        // sp-attack1 has two hits. The first (index 0) does not knock down; the second (index 1)
        // knocks down with a larger force.
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1-1", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));

        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1-2", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));

        characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] { new Vector3(10.9f, 0, 0) };
        characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(7.9f, 8.2f, 0) };
        characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(5, 0, 0) };
        characterData.specialAttacks[0].attackDatas[0].hitDown = false;
        characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.1f;
        characterData.specialAttacks[0].attackDatas[0].damage = 0.6f;
        characterData.specialAttacks[0].attackDatas[0].damageAir = 0.7f;
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[] { 2 };
        characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[] { 3 };
        characterData.specialAttacks[0].attackDatas[0].castSoundDelay = 0.55f;
        characterData.specialAttacks[0].attackDatas[0].emitDust = false;
        characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25f;

        characterData.specialAttacks[0].attackDatas[1].attackForce = new Vector3[] { new Vector3(15.0f, 6, 0) };
        characterData.specialAttacks[0].attackDatas[1].attackForceAir = new Vector3[] { new Vector3(12.0f, 6.2f, 0) };
        characterData.specialAttacks[0].attackDatas[1].attackForceBlock = new Vector3[] { new Vector3(7, 0, 0) };
        characterData.specialAttacks[0].attackDatas[1].hitDown = true;
        characterData.specialAttacks[0].attackDatas[1].hitFreezeTime = 0.15f;
        characterData.specialAttacks[0].attackDatas[1].damage = 0.85f;
        characterData.specialAttacks[0].attackDatas[1].damageAir = 0.75f;
        characterData.specialAttacks[0].attackDatas[1].castSoundIdx = new int[] { 2 };
        characterData.specialAttacks[0].attackDatas[1].hitSoundIdx = new int[] { 3 };
        characterData.specialAttacks[0].attackDatas[1].castSoundDelay = 0.55f;
        characterData.specialAttacks[0].attackDatas[1].shakeCamWhenHit = true;
        characterData.specialAttacks[0].attackDatas[1].edgeBouncing = false; /* trueだとEdge接触時に地面に叩きつけられてダウンする */
        characterData.specialAttacks[0].attackDatas[1].edgeBounceTime = 1.5f;
        characterData.specialAttacks[0].attackDatas[1].emitDust = true;
        characterData.specialAttacks[0].attackDatas[1].knockBackPower = 25f;

        characterData.specialAttacks[0].enable = true;
        characterData.specialAttacks[0].useFrequency = 1.0f;
        characterData.specialAttacks[0].enableFrequency = 1.0f;
        // The hit area's x is copied from the first sub-attack's move.x, which this method never
        // sets, so it takes whatever AttackData starts with.
        characterData.specialAttacks[0].position = new Vector3(characterData.specialAttacks[0].attackDatas[0].move.x, -0.595f, 0);
        characterData.specialAttacks[0].size = new Vector3(3.5f, 1.05f, 3.2f);

        characterData.specialAttacks.Add(new SpecialAttack("sp-attack2"));
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2", 0, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));

        // This attack travels in the direction the butcher faces before striking. It is only
        // considered when the target is between 4.75 and 20 units away.
        characterData.specialAttacks[1].type = SpecialAttackType.moveUseMyFaceDir; /* 自身の向き方向に移動してから攻撃を行う */
        characterData.specialAttacks[1].randomOffsetX = 0.3f; /* Random時発生位置 底辺とのX軸距離 */
        characterData.specialAttacks[1].randomOffsetZ = 0.3f; /* Random時発生位置 底辺とのZ軸距離 */
        characterData.specialAttacks[1].minTriggerDistance = 4.75f; /* 攻撃を発動する最小距離(ターゲットとの距離)  */
        characterData.specialAttacks[1].maxTriggerDistance = 20.0f; /* 攻撃を発動する最大距離(ターゲットとの距離)  */

        characterData.specialAttacks[1].attackDatas[0].attackForce = new Vector3[] { new Vector3(5.0f, 5.0f, 0) };
        characterData.specialAttacks[1].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(6.0f, 6.2f, 0) };
        characterData.specialAttacks[1].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(15, 0, 0) };
        characterData.specialAttacks[1].attackDatas[0].hitDown = true;
        characterData.specialAttacks[1].attackDatas[0].setGrounded = false;
        // The first stage jumps forward 0.5 units over 1.55 s at speed 2.75, starting 0.467 s into
        // the attack.
        characterData.specialAttacks[1].attackDatas[0].move = new Vector3(0.5f, 0, 0);
        characterData.specialAttacks[1].attackDatas[0].moveSpeed = 2.75f;
        characterData.specialAttacks[1].attackDatas[0].moveTime = 1.55f;
        characterData.specialAttacks[1].attackDatas[0].moveDelay = 0.467f;
        characterData.specialAttacks[1].attackDatas[0].hitFreezeTime = 0.12f;
        characterData.specialAttacks[1].attackDatas[0].damage = 0.9f;
        characterData.specialAttacks[1].attackDatas[0].damageAir = 0.8f;
        characterData.specialAttacks[1].attackDatas[0].castSoundDelay = 0.5f;
        characterData.specialAttacks[1].attackDatas[0].castSoundIdx = new int[] { 2 };
        characterData.specialAttacks[1].attackDatas[0].hitSoundIdx = new int[] { 3 };
        characterData.specialAttacks[1].attackDatas[0].shakeCamWhenHit = true;
        characterData.specialAttacks[1].attackDatas[0].emitDust = true;
        characterData.specialAttacks[1].attackDatas[0].knockBackPower = 25f;
        characterData.specialAttacks[1].attackDatas[0].moveEase = easeType.jump;

        // The second stage, "sp-attack2Bounce", launches the body back and up with a velocity-type
        // move. OnLerpEnd watches for this name to start the landing animation.
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("sp-attack2Bounce", 0f));
        characterData.specialAttacks[1].attackDatas[1].move = new Vector3(-2.45f, 8, 0);
        characterData.specialAttacks[1].attackDatas[1].moveEase = easeType.velocity;
        characterData.specialAttacks[1].attackDatas[1].moveSpeed = 5.25f;
        characterData.specialAttacks[1].attackDatas[1].moveOffset = 0.10f;
        characterData.specialAttacks[1].attackDatas[1].setGrounded = false;

        characterData.specialAttacks[1].enable = true;
        characterData.specialAttacks[1].useFrequency = 1.0f;
        // After use, sp-attack2 waits 2 s before it can be chosen again.
        characterData.specialAttacks[1].coolDownTime = 2.0f;

        characterData.specialAttacks.Add(new SpecialAttack("sp-attack3"));
        characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3", 0.0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0) }));
        characterData.specialAttacks[2].attackDatas[0].attackForce = new Vector3[] { new Vector3(0.9f, 0f, 0) };
        characterData.specialAttacks[2].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(1.9f, 8.2f, 0) };
        characterData.specialAttacks[2].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(7, 0, 0) };
        characterData.specialAttacks[2].attackDatas[0].hitDown = false;
        characterData.specialAttacks[2].attackDatas[0].hitFreezeTime = 0.1f;
        characterData.specialAttacks[2].attackDatas[0].damage = 0.7f;
        characterData.specialAttacks[2].attackDatas[0].damageAir = 0.5f;
        characterData.specialAttacks[2].attackDatas[0].castSoundIdx = new int[] { 2 };
        characterData.specialAttacks[2].attackDatas[0].hitSoundIdx = new int[] { 3 };
        characterData.specialAttacks[2].attackDatas[0].castSoundDelay = 0.5f;
        characterData.specialAttacks[2].attackDatas[0].emitDust = false;
        characterData.specialAttacks[2].attackDatas[0].knockBackPower = 50f;

        characterData.specialAttacks[2].enable = true;
        characterData.specialAttacks[2].enableFrequency = 0.5f;
        // sp-attack3 starts with a use frequency of 0 here. setAILevel changes only its
        // enableFrequency, not its useFrequency.
        characterData.specialAttacks[2].useFrequency = 0f;
        characterData.specialAttacks[2].coolDownTime = 3.2f;
        // The hit box sits 1.76 units below the reference object and is 4.8 wide, 2 high and 3.75
        // deep.
        characterData.specialAttacks[2].position = new Vector3(0, -1.76f, 0); /* 基準Objectからの相対位置 */
        characterData.specialAttacks[2].size = new Vector3(4.8f, 2f, 3.75f); /* 幅、高さ、奥行きの大きさ */

        // The base attack range is computed once all attack data exists and before the special
        // attacks are initialised.
        getBaseAttackRange();

        initSPAttackData(); /* 特殊攻撃の初期化処理 */

        // Levels outside 0–4 match no case in setAILevel, so the Start values stay. antiKnockdown
        // is still refilled to maxAntiKnockdown (100 here).
        setAILevel(AILevel); /* inspectorでのLvの値を適用 */

        refreshData();
        Debug.Log(gameObject.name + " init complete.");
    }

    public override void OnLerpEnd(string actionName, int lerpIdx)
    {
        // The base lerp handling runs before the butcher-specific reactions.
        base.OnLerpEnd(actionName, lerpIdx);
        Debug.Log("butcher " + actionName + " End. ");
        if (actionName == "sp-attack2Bounce")
        {
            SpecialAttack data = characterData.specialAttacks[1];
            Debug.Log("sp2Effect call.");
            playSound(4, 1.0f);
            MainControl.shakeCam();

            // Ground checking is handed to disableGroundCheck with 0.375 before the landing
            // animation starts. OnCollisionEnter only finishes the landing once
            // isOnGroundChecking() reports true.
            StartCoroutine(disableGroundCheck(0.375f, false));
            animator.Play("sp-attack2End");
        }

        /* 高速移動の時にdoThinkingの呼び出しが正しくされないので、superにもう1つリザーブ */
        else if (actionName == "sp-attack1")
        {
            doThinking();
        }
    }

    public override void OnCollisionEnter(Collision col)
    {

        if (col.gameObject.tag == "floor")
        {
            // Only a floor hit during sp-attack2End, with ground checking active, ends the special
            // attack here. Every other collision goes to the base handler.
            if (animator.IsAnimationPlaying("sp-attack2End") && isOnGroundChecking())
            {
                // Zeroing velocity stops any leftover bounce motion before the idle-on-ground
                // animation and the next decision.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                animator.Play("onGround");
                doThinking();
            }
            else
            {
                base.OnCollisionEnter(col);
            }
        }
        else
        {
            base.OnCollisionEnter(col);
        }
    }

    /// <summary>
    /// This coroutine waits 0.1 s and then recomputes the base attack range.
    /// </summary>
    IEnumerator getRange()
    {
        yield return new WaitForSeconds(0.1f);
        getBaseAttackRange();
    }

    /* SpriteのFrameでEventを呼び出し */
    public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
    {
        base.OnSpriteFrameStart(frameEvent);
        // Frame events named "sp3Shake" add the same impact sound (index 4) and camera shake used
        // when sp-attack2 lands.
        if (frameEvent.eventString == "sp3Shake")
        {
            playSound(4, 1.0f);
            MainControl.shakeCam();
        }
    }

    /* Useならtrueを返す */
    public override bool checkSuck()
    {
        // The override answers true while sp-attack2End is playing and the body is exactly at
        // rest. Otherwise the base check decides.
        if (animator.IsAnimationPlaying("sp-attack2End") && Rigidbody.velocity == Vector3.zero)
        {
            return true;
        }

        return base.checkSuck();
    }

    /* AI用の初期ステータスを設定 */
    public override void initBaseData()
    {
        // Base stats are set first, then replaced with this enemy's level 1, 5 exp, 8 STR and 0
        // DEF.
        base.initBaseData();
        characterData.level = 1;
        characterData.exp = 5;
        characterData.STR = 8;
        characterData.DEF = 0;
    }

    public void setAILevel(int lv)
    {
        Debug.Log(this + " called setAILevel(" + lv + "), List status: " + characterData.specialAttacks.Count);
        AILevel = lv;
        // Higher levels move faster and think sooner. Speed rises from 2.25 at level 0 to 2.6 at
        // level 4. The think window shrinks from 1.5–2.2 s to 0.5–1.2 s. The post-attack delay
        // drops from 1.45 s to 0.75 s. Each case overwrites the Start values for the fields it
        // sets.
        switch (lv)
        {
            /* LEVEL0-------------------------------------------- */
            case 0:

                // Level 0 leaves maxAntiKnockdown, antiKnockdownDEF and knockDownRecovery
                // unchanged. On first setup that means Start's 100, 1.2 and 20; after an earlier
                // call it means the previous level's values.
                characterData.speed = 2.25f;

                fastMoveSpeed = 2.45f;
                fastMovePlaySpeed = 1.25f;
                attackDelayTime = 1.45f;
                attackComboTime = 0.15f;
                minMoveTime = 1.2f;
                maxMoveTime = 3.5f;
                minThinkTime = 1.5f;
                maxThinkTime = 2.2f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.0f;
                moveBackZRange = 1.0f;
                fastMoveToBack = false;
                thinkWhenFastMove = true;

                if (characterData.attackDatas.Count > 0)
                {

                }


                if (characterData.specialAttacks.Count > 0)
                {
                    // Level 0 turns sp-attack1 off entirely, and sp-attack2 gets a 0.22 use
                    // frequency.
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0.00f;
                    characterData.specialAttacks[0].enableFrequency = 0.5f;
                    characterData.specialAttacks[1].enable = true;
                    characterData.specialAttacks[1].useFrequency = 0.22f;
                    // sp-attack3 stays enabled at every level from Start; only its enableFrequency
                    // rises, from 0.85 at level 0 to 1.0 at level 2 and above.
                    characterData.specialAttacks[2].enableFrequency = 0.85f;
                }

                break;

            /* LEVEL1-------------------------------------------- */
            case 1:
                characterData.speed = 2.32f;

                fastMoveSpeed = 2.58f;
                fastMovePlaySpeed = 1.35f;
                attackDelayTime = 1.25f;
                attackComboTime = 0.15f;
                minMoveTime = 1.2f;
                maxMoveTime = 3.5f;
                minThinkTime = 1.2f;
                maxThinkTime = 1.7f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.0f;
                moveBackZRange = 1.0f;
                fastMoveToBack = false;
                thinkWhenFastMove = true;

                // Knockdown resistance grows with level: the maximum goes from 110 at level 1 to
                // 180 at level 4, with recovery rising from 10 to 18.
                characterData.maxAntiKnockdown = 110.0f;
                characterData.antiKnockdownDEF = 1.15f;
                characterData.knockDownRecovery = 10.0f;

                if (characterData.attackDatas.Count > 0)
                {

                }


                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].useFrequency = 0.05f;
                    characterData.specialAttacks[0].enableFrequency = 0.6f;
                    characterData.specialAttacks[1].enable = true;
                    characterData.specialAttacks[1].useFrequency = 0.27f;
                    characterData.specialAttacks[2].enableFrequency = 0.9f;
                }
                break;

            /* LEVEL2-------------------------------------------- */
            case 2:
                characterData.speed = 2.39f;

                fastMoveSpeed = 2.62f;
                fastMovePlaySpeed = 1.25f;
                attackDelayTime = 1.15f;
                attackComboTime = 0.15f;
                minMoveTime = 1.2f;
                maxMoveTime = 3.5f;
                minThinkTime = 0.9f;
                maxThinkTime = 1.35f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.00f;
                moveBackZRange = 1.0f;
                // From level 2 upward, fastMoveToBack is turned back on, matching the value Start
                // uses.
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                characterData.maxAntiKnockdown = 130.0f;
                characterData.antiKnockdownDEF = 1.18f;
                characterData.knockDownRecovery = 12.0f;

                if (characterData.attackDatas.Count > 0)
                {

                }

                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].useFrequency = 0.1f;
                    characterData.specialAttacks[0].enableFrequency = 0.7f;
                    characterData.specialAttacks[1].enable = true;
                    characterData.specialAttacks[1].useFrequency = 0.35f;
                    characterData.specialAttacks[2].enableFrequency = 1.0f;
                }
                break;

            /* LEVEL3-------------------------------------------- */
            case 3:
                characterData.speed = 2.45f;

                fastMoveSpeed = 2.7f;
                fastMovePlaySpeed = 1.5f;
                attackDelayTime = 1.0f;
                attackComboTime = 0.1f;
                minMoveTime = 1.2f;
                maxMoveTime = 3.5f;
                minThinkTime = 0.8f;
                maxThinkTime = 1.2f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.0f;
                moveBackZRange = 1.0f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;

                characterData.maxAntiKnockdown = 145.0f;
                characterData.antiKnockdownDEF = 1.2f;
                characterData.knockDownRecovery = 15.0f;


                if (characterData.attackDatas.Count > 0)
                {

                }

                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].useFrequency = 0.15f;
                    characterData.specialAttacks[0].enableFrequency = 0.7f;
                    characterData.specialAttacks[1].enable = true;
                    // sp-attack2's use frequency rises per level, from 0.22 at level 0 through
                    // 0.27, 0.35 and 0.5 to 0.6 at level 4.
                    characterData.specialAttacks[1].useFrequency = 0.5f;
                    characterData.specialAttacks[2].enableFrequency = 1.0f;
                }
                break;

            /* LEVEL4-------------------------------------------- */
            case 4:

                characterData.speed = 2.6f;

                fastMoveSpeed = 3.0f;
                fastMovePlaySpeed = 1.25f;
                attackDelayTime = 0.75f;
                attackComboTime = 0.1f;
                minMoveTime = 1.2f;
                maxMoveTime = 3.5f;
                minThinkTime = 0.5f;
                maxThinkTime = 1.2f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0.0f;
                moveBackZRange = 1.0f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                characterData.maxAntiKnockdown = 180.0f;
                characterData.antiKnockdownDEF = 1.25f;
                characterData.knockDownRecovery = 18.0f;


                if (characterData.attackDatas.Count > 0)
                {

                }

                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].useFrequency = 0.05f;
                    characterData.specialAttacks[0].enableFrequency = 1f;
                    characterData.specialAttacks[1].enable = true;
                    characterData.specialAttacks[1].useFrequency = 0.6f;
                    characterData.specialAttacks[2].enableFrequency = 1.0f;
                }
                break;
        }

        // This refills the current resistance to the chosen level's maximum. For example, level 3
        // starts at 145.
        characterData.antiKnockdown = characterData.maxAntiKnockdown; /* antiKnockdown値をMax値にしておく */


    }
}
