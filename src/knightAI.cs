/*
 * Configures a Knight enemy on top of EnemyAI1. Start calls base.Start, fills characterData with
 * two normal attacks, default movement and timing values and three special attacks (a two-hit
 * thrust, a "run" dash and a jump attack), then lets setAILevel overwrite much of this for the
 * current AILevel. Only after that does it recompute range and special-attack data, refresh, and
 * hook KnightAI_CustomSP to CustomSP. The other overrides answer runtime callbacks for the end of
 * the run lerp, footstep frames and base stats. Every later special-attack index depends on the
 * Add order in Start.
 */
using CharController;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class knightAI : EnemyAI1, SetAI
{
    /// <summary>
    /// Picks which of two footstep sounds plays on a runEffect frame: sound 0 when true, sound 1
    /// otherwise.
    /// </summary>
    bool _runStep;

    /// <summary>
    /// Empty; all setup is done in Start, initBaseData and setAILevel.
    /// </summary>
    public knightAI()
    {
    }

    public override void Start()
    {
        //一定要有這行
        base.Start();

        //設定角色data
        characterData.name = "Knight";

        #region Attack Data
        //===============普攻===============
        characterData.attackDatas = new List<CharController.AttackData>
        {
            //內部名稱, 攻擊間隔(秒), 投射物的種類(buffIdx, -1代表使用AI設定的idx), 劍掉落地方位置偏差(只用於劍掉落的攻擊)
            new CharController.AttackData("attack1", 0.1f, -1,new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) },true),
            new CharController.AttackData("attack2", 0.2f, -1,new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) },true),
        };
        #endregion

        #region 基本移動參數
        // These movement and timing values are defaults only. setAILevel, called later in this
        // method, overwrites speed, fastMoveSpeed, attack and combo delays, move and think times,
        // sweepTestRange, closestDistant, moveBackPercentage and fastMoveToBack for levels 0 to 4,
        // so other levels keep them.
        characterData.speed = 3.6f;                   //速度 大
        // speedZ is not touched by setAILevel, so 1.6 holds at every level.
        characterData.speedZ = 1.6f;                  //Z軸移動速度 小

        characterData.targetTags = new string[] { "player", "allies" };           //攻擊的目標
        characterData.unAttackSpriteName = new string[] { "down" };  //依動畫名稱抓取frame, 不要攻擊
        avoidTag = new string[] { "sceneObject", "boss", "obstacle" };            //攻擊時要避開的目標 會推開他

        // Two matches the number of entries added to attackDatas above. Neither maxCombo nor
        // baseComboTime changes with AI level.
        maxCombo = 2;                   //最大combo次數
        baseComboTime = 2.35f;          //combo重置時間
        
        doSweepTest = true;             //如果色吃到地面 移動&攻擊才能繼續

        fastMoveSpeed = 4.2f;           //移動時加速多少
        fastMovePlaySpeed = 1.45f;      //移動時playanimator速度多少
        // hpDmgCountTime and canInvincible are also left alone by setAILevel.
        hpDmgCountTime = 5f;            //受傷超過一定傷害 變成可被打擊
        attackDelayTime = 0.8f;         //攻擊延遲
        attackComboTime = 0.25f;        //combo延遲

        // All four of these ranges are replaced at every level 0 to 4; level 0, for example, uses
        // 1 to 2.2 for moves and 1.2 to 1.8 for thinking.
        minMoveTime = 1.15f;            //隨機移動最小時間       
        maxMoveTime = 2f;               //隨機移動最大時間
        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;            //隨機思考時間
        randomMoveTime = 1.5f;          //指數行走的時間
        // Every level sets this to 1.5 and randomMoveTime to 2, so 1 and 1.5 only survive outside
        // levels 0 to 4.
        sweepTestRange = 1f;            //sweepTest近範圍    

        moveTargeRandomRange = 8.5f;    //隨機移動的X偏差
        closestDistant = 9.5f;          //跟隨ENEMY最大範圍

        moveBackPercentage = 0.1f;      //往後跳動機率
        moveBackZRange = 1f;            //往後跳動時的z偏差
        // Levels 0 and 1 switch this to false, and levels 2 to 4 keep it true.
        fastMoveToBack = true;          //可以指數往後移動
        thinkWhenFastMove = true;       //指數時中斷思考

        canInvincible = true;           //無敵鎖定
        #endregion

        #region 額外參數
        //===============凍傷===============
        characterData.canFrost = false;

        //===============閃避===============
        characterData.dodgeEnable = false;               //可否迴避
        characterData.dodgeDustIdx = 0;                  //躲閃的dust
        characterData.dodgeDustPos = new Vector3(0f, -1.7f, 0f);      //躲閃的dust 發射位置偏差

        #endregion

        #region 攻擊參數
        //===============傷害===============
        characterData.attackDatas[0].damage = 0.8f;
        // Indexes follow the list order above: 0 is attack1 and 1 is attack2. The second hit is
        // the heavier one, 1 against 0.8 on the ground and 0.9 against 0.7 in the air.
        characterData.attackDatas[1].damage = 1f;
        characterData.attackDatas[0].damageAir = 0.7f;
        characterData.attackDatas[1].damageAir = 0.9f;

        //===============音效===============
        characterData.attackDatas[0].castSoundIdx = new int[] { 7 };
        characterData.attackDatas[0].hitSoundIdx = new int[] { 2 };
        // The cast sound delay here equals the 0.1 passed to attack1's constructor, as 0.2 does
        // for attack2 below.
        characterData.attackDatas[0].castSoundDelay = 0.1f;
        characterData.attackDatas[0].castSoundVol = 1.2f;
        characterData.attackDatas[0].hitSoundVol = 1f;

        characterData.attackDatas[1].castSoundIdx = new int[] { 5 };
        characterData.attackDatas[1].hitSoundIdx = new int[] { 4 };
        characterData.attackDatas[1].castSoundDelay = 0.2f;
        characterData.attackDatas[1].castSoundVol = 0.8f;
        characterData.attackDatas[1].hitSoundVol = 1f;

        //===============攻擊動畫===============
        characterData.attackDatas[0].attackForce = new Vector3[] { new Vector3(5f, 0f, 0f) };
        characterData.attackDatas[0].attackForceAir = new Vector3[] { new Vector3(5f, 0f, 0f) };
        
        // Only attack2 knocks down and shakes the camera. Its force adds an upward 4.8, and its
        // horizontal push is stronger in the air, 11 against 8.
        characterData.attackDatas[1].hitDown = true;
        characterData.attackDatas[1].shakeCamWhenHit = true;
        characterData.attackDatas[1].attackForce = new Vector3[] { new Vector3(8f, 4.8f, 0f) };
        characterData.attackDatas[1].attackForceAir = new Vector3[] { new Vector3(11f, 4.8f, 0f) };
        
        #endregion

        #region 絕招參數
        //===============資料===============
        //內部名稱 撞到地板時的idx(如果=正數 強制進去下一招, 直到沒有此處設定)
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
        // The Add order fixes the indexes: 0 is sp-attack1, 1 is run, 2 is sp-attack3. The blocks
        // below, setAILevel and initBaseData address them only by these numbers. The name "run" is
        // the same string that OnLerpEnd checks.
        characterData.specialAttacks.Add(new SpecialAttack("run", 0));
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack3", 0));
        #endregion

        #region 首個絕招-突刺
        //===============資料===============
        //內部名稱, power偏差(模式1使用), 投射物的種類(buffIdx -1代表使用AI設定的idx), 展示資料
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1-1", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f)}));
        //===============傷害力道===============
        characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[] { new Vector3(0.8f, 5.5f, 0f) };         //未倒地時攻擊力道
        // The first thrust hit pushes mostly upward, 5.5 on the ground and 5.7 in the air, with
        // little horizontal force.
        characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(0.5f, 5.7f, 0f) };    //倒地時攻擊力道
        characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(15f, 0f, 0f) };     //防禦成功時攻擊力道
        characterData.specialAttacks[0].attackDatas[0].hitDown = true;                  //攻擊時是否把目標打倒
        
        //===============移動===============
        characterData.specialAttacks[0].attackDatas[0].move = new Vector3(2.75f, 0f, 0f);             //移動
        // The thrust travels 2.75 on X after a 0.4 delay, and that same move.x also sets the hit
        // box position further down.
        characterData.specialAttacks[0].attackDatas[0].moveSpeed = 2.75f;                             //移動速度
        characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.4f;                              //移動延遲時間
        characterData.specialAttacks[0].attackDatas[0].moveSpeedEnd = 2f;
        characterData.specialAttacks[0].attackDatas[0].moveOffset = 0.1f;
        characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.15f;         //打中敵方時的凍影時間

        //===============傷害===============
        characterData.specialAttacks[0].attackDatas[0].damage = 1f;           //攻擊傷害(角色身上有設定可覆蓋)
        // At damage 1 the first hit outweighs the second hit's 0.6, and the two together deal 1.6
        // on the ground.
        characterData.specialAttacks[0].attackDatas[0].damageAir = 0.8f;      //攻擊傷害(在空中 角色身上有設定可覆蓋)
        
        //===============音效===============
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[] { 7 };
        characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[] { 3 };
        characterData.specialAttacks[0].attackDatas[0].castSoundDelay = 0.3f;
        characterData.specialAttacks[0].attackDatas[0].castSoundVol = 1.2f;

        //===============攻擊動畫===============
        characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true; //命中敵人或是加速終點時 是否抖動畫面
        characterData.specialAttacks[0].attackDatas[0].edgeBouncing = true;         //撞到牆壁的時候大跳
        characterData.specialAttacks[0].attackDatas[0].edgeBounceTime = 1.5f;       ////撞到牆壁的時候大跳的跳動時間
        // Each of the three specials gives a knock back of 25.
        characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25f;     //命中時自身的後座力
        
        characterData.specialAttacks[0].attackDatas[0].moveEase = easeType.linear; //移動時的運動型態

        //===============絕招1 全域設定===============
        characterData.specialAttacks[0].enable = true;                              //必殺技是否可觸發
        characterData.specialAttacks[0].useFrequency = 1f;                         //必殺技使用頻率
        characterData.specialAttacks[0].enableFrequency = 1;                      //必殺技可觸發頻率
        // The box is placed ahead by the thrust's own travel: 0.725 + 2.75 = 3.475 on X. Editing
        // move above shifts it too, and 0.725 is half of the 1.45 width set next.
        characterData.specialAttacks[0].position = new Vector3(0.725f + characterData.specialAttacks[0].attackDatas[0].move.x, 0.37f, 0f);         //碰撞框位置
        characterData.specialAttacks[0].size = new Vector3(1.45f, 0.85f, 4.5f);         //碰撞框大小

        //第二段攻擊
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1-2", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f)}));
        //===============傷害力道===============
        characterData.specialAttacks[0].attackDatas[1].attackForce = new Vector3[] { new Vector3(8.9f, 5f, 0f) };         //未倒地時攻擊力道
        // This Add runs after the global settings, so this entry becomes attackDatas[1]. Only
        // force, damage, sound and bounce fields are set for it, and its movement fields keep the
        // AttackData defaults.
        characterData.specialAttacks[0].attackDatas[1].attackForceAir = new Vector3[] { new Vector3(8.9f, 6.2f, 0f) };    //倒地時攻擊力道
        characterData.specialAttacks[0].attackDatas[1].attackForceBlock = new Vector3[] { new Vector3(15f, 0f, 0f) };     //防禦成功時攻擊力道
        characterData.specialAttacks[0].attackDatas[1].hitDown = true;                  //攻擊時是否把目標打倒
        
        characterData.specialAttacks[0].attackDatas[1].hitFreezeTime = 0.1f;         //打中敵方時的凍影時間
        characterData.specialAttacks[0].attackDatas[1].damage = 0.6f;           //攻擊傷害(角色身上有設定可覆蓋)
        characterData.specialAttacks[0].attackDatas[1].damageAir = 0.4f;      //攻擊傷害(在空中 角色身上有設定可覆蓋)
        characterData.specialAttacks[0].attackDatas[1].castSoundIdx = new int[] { 5 };
        characterData.specialAttacks[0].attackDatas[1].hitSoundIdx = new int[] { 4 };
        // The 0.6 cast delay is twice the first hit's 0.3.
        characterData.specialAttacks[0].attackDatas[1].castSoundDelay = 0.6f;
        characterData.specialAttacks[0].attackDatas[1].castSoundVol = 0.8f;
        characterData.specialAttacks[0].attackDatas[1].shakeCamWhenHit = true; //命中敵人或是加速終點時 是否抖動畫面
        characterData.specialAttacks[0].attackDatas[1].edgeBouncing = true;         //撞到牆壁的時候大跳
        characterData.specialAttacks[0].attackDatas[1].edgeBounceTime = 1.5f;       ////撞到牆壁的時候大跳的跳動時間
        // Within this special only the second hit emits dust.
        characterData.specialAttacks[0].attackDatas[1].emitDust = true;            //是否放砂塵
        characterData.specialAttacks[0].attackDatas[1].knockBackPower = 25f;     //命中時自身的後座力
        
        characterData.specialAttacks[0].attackDatas[1].moveEase = easeType.linear; //移動時的運動型態

        #endregion

        #region 第二個絕招_燕返
        // The dash has one attack entry with the same name as its special, "run".
        characterData.specialAttacks[1].attackDatas.Add(new AttackData("run", 0f, -1,new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }));

        //===============攻擊目標追蹤類型===============
        characterData.specialAttacks[1].type = SpecialAttackType.thinkCustom;
        // specialAttacks[1] is the only one given the thinkCustom type here. KnightAI_CustomSP
        // receives a special attack and starts a standard-typed clone of it.
        characterData.specialAttacks[1].moveType = MoveType.TargetDirection;
        // The dash can start only when the target is at least 5 away. The jump attack below starts
        // from 5.75 and is capped at 15.
        characterData.specialAttacks[1].minTriggerDistance = 5f;           //最近距離
        characterData.specialAttacks[1].maxTriggerDistance = 999;          //最遠距離
        characterData.specialAttacks[1].randomOffsetX = 1.5f;               //施放範圍偏差
        characterData.specialAttacks[1].randomOffsetZ = 1.5f;               //施放範圍偏差

        //===============移動===============
        characterData.specialAttacks[1].attackDatas[0].move = new Vector3(6.5f, 0f, 0f);             //移動
        // When moveTime is what governs, 6.5 units in 0.5 s comes to 13 units per second.
        characterData.specialAttacks[1].attackDatas[0].moveSpeed = 1.15f;                             //移動速度
        characterData.specialAttacks[1].attackDatas[0].moveDelay = 0f;                              //移動延遲時間
        characterData.specialAttacks[1].attackDatas[0].moveTime = 0.5f;           //移動時間 與速度 擇一做用
        characterData.specialAttacks[1].attackDatas[0].moveEase = easeType.linear; //移動時的運動型態

        //===============音效===============
        characterData.specialAttacks[1].attackDatas[0].castSoundIdx = new int[] { -1 };
        // The dash sets no damage or force here, only movement, a cast sound entry and dust.
        characterData.specialAttacks[1].attackDatas[0].emitDust = true;            //是否放砂塵


        //===============絕招全域設定===============
        characterData.specialAttacks[1].enable = true;                              //必殺技是否可觸發
        // setAILevel replaces this 1 with 0.6 to 0.75 depending on level, and initBaseData sets it
        // back to 1.
        characterData.specialAttacks[1].useFrequency = 1f;                         //必殺技使用頻率
        #endregion

        #region 第3個絕招_跳躍連續技
        //===============資料===============
        //內部名稱, power偏差(模式1使用), 投射物的種類(buffIdx -1代表使用AI設定的idx), 展示資料
        characterData.specialAttacks[2].attackDatas.Add(new AttackData("sp-attack3", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }));

        // The jump attack's offsets are 0.5, tighter than the dash's 1.5.
        characterData.specialAttacks[2].randomOffsetX = 0.5f;               //施放範圍偏差
        characterData.specialAttacks[2].randomOffsetZ = 0.5f;               //施放範圍偏差

        //===============目標追蹤類型===============
        characterData.specialAttacks[2].minTriggerDistance = 5.75f;           //最近距離
        characterData.specialAttacks[2].maxTriggerDistance = 15; //最遠距離
        // The jump attack is the only special given a cool down here.
        characterData.specialAttacks[2].coolDownTime = 3f;                           //冷卻時間

        //===============傷害力道===============
        characterData.specialAttacks[2].attackDatas[0].attackForce = new Vector3[] { new Vector3(4f, 8f, 0f) };        //未倒地時攻擊力道
        characterData.specialAttacks[2].attackDatas[0].attackForceAir = new Vector3[] { new Vector3(3f, 8.2f, 0f) };    //倒地時攻擊力道
        characterData.specialAttacks[2].attackDatas[0].attackForceBlock = new Vector3[] { new Vector3(15f, 0f, 0f) };     //防禦成功時攻擊力道
        characterData.specialAttacks[2].attackDatas[0].hitDown = true;                  //攻擊時是否把目標打倒
        // Only the jump attack sets setGrounded and followTarget.
        characterData.specialAttacks[2].attackDatas[0].setGrounded = false;
        
        //===============移動===============
        characterData.specialAttacks[2].attackDatas[0].move = new Vector3(5.15f, 0f, 0f);             //移動
        characterData.specialAttacks[2].attackDatas[0].moveSpeed = 1.1f;                             //移動速度 大
        // With moveTime governing, 5.15 units over 0.9 s is about 5.7 units per second.
        characterData.specialAttacks[2].attackDatas[0].moveTime = 0.9f;            //移動時間 大
        characterData.specialAttacks[2].attackDatas[0].moveDelay = 0f;                              //移動延遲時間

        //===============防禦&反彈===============
        characterData.specialAttacks[2].attackDatas[0].hitFreezeTime = 0.25f;         //打中敵方時的凍影時間

        //===============傷害===============
        characterData.specialAttacks[2].attackDatas[0].damage = 1.35f;           //攻擊傷害(角色身上有設定可覆蓋)
        // At 1.35 on the ground this is the largest damage set anywhere in the file.
        characterData.specialAttacks[2].attackDatas[0].damageAir = 1.15f;      //攻擊傷害(在空中 角色身上有設定可覆蓋)

        //===============音效===============
        characterData.specialAttacks[2].attackDatas[0].castSoundDelay = 0.3f;
        // Two cast sound indexes are given here, where every other attack uses one.
        characterData.specialAttacks[2].attackDatas[0].castSoundIdx = new int[] { 6,8 };
        characterData.specialAttacks[2].attackDatas[0].hitSoundIdx = new int[] { 3 };
        characterData.specialAttacks[2].attackDatas[0].castSoundVol = 0.85f;

        //===============動畫===============
        characterData.specialAttacks[2].attackDatas[0].shakeCamWhenHit = true; //命中敵人或是加速終點時 是否抖動畫面
        characterData.specialAttacks[2].attackDatas[0].emitDust = true;            //是否放砂塵
        characterData.specialAttacks[2].attackDatas[0].knockBackPower = 25f;     //命中時自身的後座力
        characterData.specialAttacks[2].attackDatas[0].moveEase = easeType.linear; //移動時的運動型態
        characterData.specialAttacks[2].attackDatas[0].followTarget = FollowTarget.fixZ;

        //===============絕招3 全域設定===============
        characterData.specialAttacks[2].enable = true;                              //必殺技是否可觸發
        characterData.specialAttacks[2].useFrequency = 1f;                         //必殺技使用頻率
        characterData.specialAttacks[2].enableFrequency = 1f;                      //必殺技可觸發頻率
        // X is read from the run attack's move, 6.5, rather than from this attack's 5.15, so
        // editing the dash distance moves this box as well.
        characterData.specialAttacks[2].position = new Vector3(characterData.specialAttacks[1].attackDatas[0].move.x, .8f, 0f);         //碰撞框位置
        characterData.specialAttacks[2].size = new Vector3(2.15f, 1.7f, 5.25f);         //碰撞框大小
        #endregion

        //設定AI能力(level分為0~4五個等級)
        setAILevel(AILevel);

        // These three calls run after every field above and the level tuning are in place, so
        // whatever they derive from characterData sees the final values.
        getBaseAttackRange();
        initSPAttackData();
        refreshData();

        // Start runs once per component, so the handler is subscribed only once for this object.
        GetComponent<EnemyAI1>().CustomSP += KnightAI_CustomSP;

        Debug.Log(gameObject.name + " init complete.");
    }

    /// <summary>
    /// targetPos is received here but not passed on; the clone is started with a zero position and
    /// zero delay.
    /// </summary>
    void KnightAI_CustomSP(Vector3 targetPos,SpecialAttack sp)
    {
        //如果碰到絕招1 轉換type
        SpecialAttack sp1 = new SpecialAttack();
        // The type change is applied to the object returned by SpecialAttack.Clone, not to sp
        // itself.
        sp1 = SpecialAttack.Clone(sp);
        sp1.type = SpecialAttackType.standard;

        // startSPAttack runs as a coroutine on this component, so it ends with this object.
        StartCoroutine(GetComponent<MainControl>().startSPAttack(characterData.spCastParticleIdx, Vector3.zero, sp1, 0f, new Vector3()));

        
    }

    /// <summary>
    /// This override does not call the base. After a lerp of the "run" action the animator is sent
    /// straight to "stand", and every other action gets no handling here.
    /// </summary>
    public override void OnLerpEnd(string actionName, int lerpIdx)
    {
        if(actionName == "run") animator.Play("stand");
    }

    public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
    {
        // On a runEffect frame one of two footstep sounds is played with a second argument of 2.
        // The base handler then still runs for this and every other frame event.
        if (frameEvent.eventString == "runEffect")
        {
            if (_runStep) playSound(0,2f);
            else playSound(1,2f);
        }
        base.OnSpriteFrameStart(frameEvent);
    }

    /// <summary>
    /// Waits 0.1 s of scaled game time, then runs the same range and refresh pair that Start calls
    /// directly.
    /// </summary>
    IEnumerator getRange()
    {
        yield return new WaitForSeconds(0.1f);

        getBaseAttackRange();

        refreshData();
    }

    /// <summary>
    /// The base runs first so these values override whatever it sets: level 1, exp 5, STR 8, DEF 0.
    /// </summary>
    public override void initBaseData()
    {
        base.initBaseData();

        //設定角色初始level
        characterData.level = 1;

        //此角色同時增加的經驗值, 未達成最大上限所需經驗值時增加量
        characterData.exp = 5;

        //此角色的基礎數值與每升一階的增幅
        characterData.STR = 8;
        characterData.DEF = 0;

        // The guard checks only for a non-empty list, but the body indexes 1 and 2, so it relies
        // on all three specials already being added. If this runs after setAILevel, it resets the
        // dash frequency from the level value back to 1.
        if (characterData.specialAttacks.Count > 0)
        {
            characterData.specialAttacks[1].enable = true;
            characterData.specialAttacks[1].useFrequency = 1;

            characterData.specialAttacks[2].enable = true;
            characterData.specialAttacks[2].useFrequency = 1;
        }
    }

    /// <summary>
    /// Stores lv in AILevel. For levels 0 to 4 it overwrites movement, timing and special-attack
    /// frequencies, and any other value only changes AILevel. Higher levels are faster and more
    /// aggressive: speed rises from 3.5 to 4.15, attack delay drops from 0.53 to 0.15 s, think time
    /// from 1.2–1.8 to 0.25–0.5 s, and moveBackPercentage rises from 0.1 to 0.5.
    /// </summary>
    public override void setAILevel(int lv)
    {
        Debug.Log(ToString() + " called setAILevel(" + lv + "), List status: " + characterData.specialAttacks.Count);
        
        AILevel = lv;
        switch(lv)
        {
            // Level 0 is the only level that also sets specialAttacks[0].useFrequency.
            case 0:
                //移動方織Data
                characterData.speed = 3.5f;                   //速度 大
                fastMoveSpeed = 4.25f;           //移動時加速多少 大
                fastMovePlaySpeed = 1.45f;      //移動時playanimator速度多少

                //攻擊動作data                        
                attackDelayTime = 0.53f;                      //攻擊延遲
                attackComboTime = 0.15f;                      //combo延遲

                //idle data
                minMoveTime = 1f;            //隨機移動最小時間
                maxMoveTime = 2.2f;          //隨機移動最大時間
                minThinkTime = 1.2f;
                maxThinkTime = 1.8f;         //隨機思考時間
                randomMoveTime = 2f;  //指數行走的時間       
                // Every level uses 1.5 here, above the 1 set as the default in Start.
                sweepTestRange = 1.5f;                          //sweepTest近範圍    

                moveTargeRandomRange = 8.5f;    //隨機移動的X偏差
                closestDistant = 9.5f;          //跟隨ENEMY最大範圍

                moveBackPercentage = .1f;             //往後跳動機率
                moveBackZRange = 1f;          //往後跳動時的z偏差
                // Levels 0 and 1 turn off fast movement to the back, while Start's default and
                // levels 2 to 4 keep it on.
                fastMoveToBack = false;         //可以指數往後移動
                thinkWhenFastMove = true;     //指數時中斷思考
                if (characterData.attackDatas.Count > 0)
                {
                }

                if(characterData.specialAttacks.Count > 0)
                {
                    // The indexes reach 2, so this needs all three specials, which Start adds
                    // before calling. The thrust's enableFrequency climbs with level: 0.5, 0.6,
                    // 0.7, 0.7, 0.8.
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.5f;
                    characterData.specialAttacks[0].useFrequency = 1f;

                    // The dash's useFrequency runs 0.6, 0.7, 0.7, 0.7, 0.75 across levels 0 to 4.
                    characterData.specialAttacks[1].useFrequency = 0.6f ;

                    characterData.specialAttacks[2].enable = true;
                    characterData.specialAttacks[2].enableFrequency = 0.6f;
                }
                break;
            // Level 1 differs from level 0 in speed 3.65, attack delay 0.43, combo delay 0.1,
            // think time 0.75 to 1.15 and moveBackPercentage 0.2.
            case 1:
                //移動方織Data
                characterData.speed = 3.65f;                   //速度 大
                fastMoveSpeed = 4.35f;           //移動時加速多少 大
                fastMovePlaySpeed = 1.45f;      //移動時playanimator速度多少

                //攻擊動作data                        
                attackDelayTime = 0.43f;                      //攻擊延遲
                attackComboTime = 0.1f;                      //combo延遲

                //idle data
                minMoveTime = .8f;            //隨機移動最小時間
                maxMoveTime = 2f;          //隨機移動最大時間
                minThinkTime = 0.75f;
                maxThinkTime = 1.15f;         //隨機思考時間
                randomMoveTime = 2f;  //指數行走的時間       
                sweepTestRange = 1.5f;                          //sweepTest近範圍    

                moveTargeRandomRange = 8.5f;    //隨機移動的X偏差
                closestDistant = 9.5f;          //跟隨ENEMY最大範圍

                moveBackPercentage = .2f;             //往後跳動機率
                moveBackZRange = 1f;          //往後跳動時的z偏差
                fastMoveToBack = false;         //可以指數往後移動
                thinkWhenFastMove = true;     //指數時中斷思考
                if (characterData.attackDatas.Count > 0)
                {
                }

                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.6f;

                    characterData.specialAttacks[1].useFrequency = 0.7f;

                    characterData.specialAttacks[2].enable = true;
                    characterData.specialAttacks[2].enableFrequency = 0.7f;
                }
                break;
            // Level 2 is the first level with fastMoveToBack on, and its combo delay drops to
            // 0.05.
            case 2:

                //移動方織Data
                characterData.speed = 3.8f;                   //速度 大
                fastMoveSpeed = 4.5f;           //移動時加速多少 大
                fastMovePlaySpeed = 1.45f;      //移動時playanimator速度多少

                //攻擊動作data                        
                attackDelayTime = 0.35f;                      //攻擊延遲
                attackComboTime = 0.05f;                      //combo延遲

                //idle data
                minMoveTime = .7f;            //隨機移動最小時間
                maxMoveTime = 1.5f;          //隨機移動最大時間
                minThinkTime = 0.65f;
                maxThinkTime = 0.9f;         //隨機思考時間
                randomMoveTime = 2f;  //指數行走的時間       
                sweepTestRange = 1.5f;                          //sweepTest近範圍    

                moveTargeRandomRange = 8.5f;    //隨機移動的X偏差
                closestDistant = 9.5f;          //跟隨ENEMY最大範圍

                moveBackPercentage = .2f;             //往後跳動機率
                moveBackZRange = 1f;          //往後跳動時的z偏差
                fastMoveToBack = true;         //可以指數往後移動
                thinkWhenFastMove = true;     //指數時中斷思考
                if (characterData.attackDatas.Count > 0)
                {
                }

                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.7f;

                    characterData.specialAttacks[1].useFrequency = 0.7f;

                    characterData.specialAttacks[2].enable = true;
                    characterData.specialAttacks[2].enableFrequency =  0.7f;
                }
                break;
            // Level 3 matches level 2 apart from speed 3.95, fastMoveSpeed 4.8, attack delay 0.25,
            // think time 0.5 to 0.8 and moveBackPercentage 0.3.
            case 3:
                //移動方織Data
                characterData.speed = 3.95f;                   //速度 大
                fastMoveSpeed = 4.8f;           //移動時加速多少 大
                fastMovePlaySpeed = 1.45f;      //移動時playanimator速度多少

                //攻擊動作data                        
                attackDelayTime = 0.25f;                      //攻擊延遲
                attackComboTime = 0.05f;                      //combo延遲

                //idle data
                minMoveTime = .7f;            //隨機移動最小時間
                maxMoveTime = 1.5f;          //隨機移動最大時間
                minThinkTime = 0.5f;
                maxThinkTime = 0.8f;         //隨機思考時間
                randomMoveTime = 2f;  //指數行走的時間       
                sweepTestRange = 1.5f;                          //sweepTest近範圍    

                moveTargeRandomRange = 8.5f;    //隨機移動的X偏差
                closestDistant = 9.5f;          //跟隨ENEMY最大範圍

                moveBackPercentage = .3f;             //往後跳動機率
                moveBackZRange = 1f;          //往後跳動時的z偏差
                fastMoveToBack = true;         //可以指數往後移動
                thinkWhenFastMove = true;     //指數時中斷思考
                if (characterData.attackDatas.Count > 0)
                {
                }

                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.7f;

                    characterData.specialAttacks[1].useFrequency = 0.7f;

                    characterData.specialAttacks[2].enable = true;
                    characterData.specialAttacks[2].enableFrequency =  0.7f;
                }
                break;
            // Level 4 is the only level that shrinks closestDistant, from 9.5 to 8.5, and it uses
            // the shortest delays: 0.15 for attacks and 0.03 for combos.
            case 4:
                //移動方織Data
                characterData.speed = 4.15f;                   //速度 大
                fastMoveSpeed = 5f;           //移動時加速多少 大
                fastMovePlaySpeed = 1.45f;      //移動時playanimator速度多少

                //攻擊動作data                        
                attackDelayTime = .15f;                      //攻擊延遲
                attackComboTime = 0.03f;                      //combo延遲

                //idle data
                minMoveTime = .65f;            //隨機移動最小時間
                maxMoveTime = 1.15f;          //隨機移動最大時間
                minThinkTime = 0.25f;
                maxThinkTime = 0.5f;         //隨機思考時間
                randomMoveTime = 2f;  //指數行走的時間       
                sweepTestRange = 1.5f;                          //sweepTest近範圍    

                moveTargeRandomRange = 8.5f;    //隨機移動的X偏差
                closestDistant = 8.5f;          //跟隨ENEMY最大範圍

                moveBackPercentage = .5f;             //往後跳動機率
                moveBackZRange = 1f;          //往後跳動時的z偏差
                fastMoveToBack = true;         //可以指數往後移動
                thinkWhenFastMove = true;     //指數時中斷思考
                if (characterData.attackDatas.Count > 0)
                {
                }

                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = true;
                    characterData.specialAttacks[0].enableFrequency = 0.8f;

                    characterData.specialAttacks[1].useFrequency = 0.75f;

                    characterData.specialAttacks[2].enable = true;
                    characterData.specialAttacks[2].enableFrequency =  0.8f;
                }
                break;
        }


    }
}
