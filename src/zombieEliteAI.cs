/*
 * Configures an elite zombie enemy on top of the shared enemy AI. Start first runs the base setup
 * and then overwrites movement, combat timing, defense, two basic attacks and one special attack.
 * It next calls setAILevel with the current AILevel, which for levels 0 to 4 replaces most
 * movement and timing values and disables the special attack, and only then runs the three init
 * calls. initBaseData sets starting stats, and sprite frame events named randomMoan play a random
 * moan sound.
 */
using UnityEngine;
using CharController;
using SpriteFactory;

public class zombieEliteAI : EnemyAI1, SetAI
{
    /// <summary>
    /// Pairs an index passed to playSound with a multiplier applied to soundVolume when that moan
    /// is picked.
    /// </summary>
    [System.Serializable] public struct randomMoan { public int index; public float vol; }
    public randomMoan[] randomMoanSoundIdx;
    public override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Everything here runs after base.Start, so these values replace whatever the base set up;
    /// order inside matters too, since setAILevel near the end overwrites many of them.
    /// </summary>
    public override void Start()
    {
        base.Start();
        //basic
        animatorPlaybackSpeed = 1.3f;
        //AI init
        characterData.speed = 3.5f;
        // speedZ is half of speed here (1.75 against 3.5); setAILevel changes speed but never
        // speedZ, so at levels 0 to 4 that ratio no longer holds.
        characterData.speedZ = 1.75f;
        // New arrays replace any tags the base assigned rather than adding to them.
        characterData.targetTags = new string[2] { "player", "allies" };
        characterData.unAttackSpriteName = new string[1] { "down" };
        avoidTag = new string[3] { "sceneObject", "boss", "obstacle" }; //avoid to collider those tag objects
        maxCombo = 2;
        baseComboTime = 7;
        flashWhenHit = false;
        doSweepTest = true;
        //AI combat
        fastMoveSpeed = 5.2f;           //fasy move speed, used when too far from target
        // Along with fastMoveSpeed above, every field set from here to thinkWhenFastMove except
        // hpDmgCountTime is reassigned by setAILevel for AILevel 0 to 4, so these values stand
        // only for other levels.
        fastMovePlaySpeed = 1.45f;      //fasy move animation playback speed
        hpDmgCountTime = 5f;            //how fast will clear (hp / damageTaken)
        attackDelayTime = 0.8f;         //delay time before this character attack
        attackComboTime = 0.25f;        //the delay time of combo attack
        minMoveTime = 1.5f;             //minimum time of move
        maxMoveTime = 3.0f;             //maximum time of move
        minThinkTime = 1.5f;            //minimum time to stop action and think
        maxThinkTime = 2.2f;            //maximum time to stop action and think
        randomMoveTime = 2.0f;          //how many time to update once move action
        sweepTestRange = 1f;            //sweeptest range before attack
        moveTargeRandomRange = 8.5f;    //move target random in this range
        closestDistant = 7.5f;          //closest distant to AI
        moveBackPercentage = 0.1f;      //the percentage of move to back when player attack
        moveBackZRange = 1f;            //the range of how far from enemy when moveback
        fastMoveToBack = true;          //fast move to the back instead of only stand there
        thinkWhenFastMove = true;       //can think while fast moving

        //defense
        characterData.antiKnockdown = 45;
        characterData.maxAntiKnockdown = 45;
        characterData.knockDownRecovery = 5;
        characterData.antiKnockdownDEF = 1.35f;
        characterData.dodgeEnable = false;

        //attack data
        characterData.attackDatas = new System.Collections.Generic.List<AttackData>();
        // A fresh list drops any attacks the base added, so indices 0 and 1 below refer to these
        // two, in this order.
        characterData.attackDatas.Add(new AttackData("attack1", 0.05f, -1, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0) }, true));
        characterData.attackDatas.Add(new AttackData("attack2", 0.05f, -1, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0) }, true));
        characterData.attackDatas[0].damage = 1;
        characterData.attackDatas[1].damage = 1.15f;
        characterData.attackDatas[0].castSoundIdx = new int[1] { 0 };
        characterData.attackDatas[0].hitSoundIdx = new int[1] { 2 };
        characterData.attackDatas[0].castSoundVol = 1;
        // This hit volume of 2, and the one for attack 1, are replaced by 0.8 in the loop after
        // the special attack setup.
        characterData.attackDatas[0].hitSoundVol = 2;

        characterData.attackDatas[1].castSoundIdx = new int[1] { 0 };
        characterData.attackDatas[1].hitSoundIdx = new int[1] { 2 };
        characterData.attackDatas[1].castSoundVol = 1;
        characterData.attackDatas[1].hitSoundVol = 2;
        // Only the second basic attack sets hitDown and launch forces; the first keeps whatever
        // its constructor leaves.
        characterData.attackDatas[1].hitDown = true;
        characterData.attackDatas[1].attackForce = new Vector3[1] { new Vector3(7.5f, 3.8f, 0) };
        characterData.attackDatas[1].attackForceAir = new Vector3[1] { new Vector3(8.7f, 4.8f, 0) };

        //Special attack data
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0f, -1, new Vector3[1] { new Vector3(-0.2f, 0.9f, 0) }));
        characterData.specialAttacks[0].attackDatas[0].attackForce = new Vector3[1] { new Vector3(7.9f, 5f, 0) };
        characterData.specialAttacks[0].attackDatas[0].attackForceAir = new Vector3[1] { new Vector3(6.9f, 6.2f, 0) };
        characterData.specialAttacks[0].attackDatas[0].attackForceBlock = new Vector3[1] { new Vector3(15,0,0) };
        characterData.specialAttacks[0].attackDatas[0].hitDown = true;
        characterData.specialAttacks[0].attackDatas[0].move = new Vector3(2.35f, 0, 0);
        characterData.specialAttacks[0].attackDatas[0].moveSpeed = 3.75f;
        characterData.specialAttacks[0].attackDatas[0].moveDelay = 0.463f;
        characterData.specialAttacks[0].attackDatas[0].hitFreezeTime = 0.25f;
        characterData.specialAttacks[0].attackDatas[0].damage = 1.35f;
        characterData.specialAttacks[0].attackDatas[0].damageAir = 0.9f;
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[1] { 1 };
        characterData.specialAttacks[0].attackDatas[0].hitSoundIdx = new int[1] { 3 };
        characterData.specialAttacks[0].attackDatas[0].castSoundDelay = 0.7f;
        characterData.specialAttacks[0].attackDatas[0].shakeCamWhenHit = true;
        characterData.specialAttacks[0].attackDatas[0].emitDust = true;
        characterData.specialAttacks[0].attackDatas[0].knockBackPower = 25;

        // For AILevel 0 to 4, setAILevel turns enable off, sets useFrequency to 0 and assigns its
        // own enableFrequency, so these three values stand only for other levels.
        characterData.specialAttacks[0].enable = true;
        characterData.specialAttacks[0].useFrequency = 1;
        characterData.specialAttacks[0].enableFrequency = 0.5f;
        // The x offset includes the move distance set above: 1.81 + 2.35 gives 4.16.
        characterData.specialAttacks[0].position = new Vector3(1.81f + characterData.specialAttacks[0].attackDatas[0].move.x, 0.57f, 0f);
        characterData.specialAttacks[0].size = new Vector3(1.8f, 0.88f, 2.8f);

        // Covers only the two basic attacks; the special attack's hit volume is not touched by
        // this loop.
        foreach (AttackData attack in characterData.attackDatas)
        {
            attack.hitSoundVol = 0.8f;
        }

        // Runs after all the hand-set values above so the level table wins over them; with an
        // AILevel outside 0 to 4 it only logs and stores the level.
        setAILevel(AILevel);

        //action init
        getBaseAttackRange();
        initSPAttackData();
        refreshData();
        Debug.Log(gameObject.name + " init complete.");
    }

    /// <summary>
    /// Base values are set first, then level, exp, STR and DEF are overridden for this enemy.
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
    /// Handles the randomMoan frame event itself and still passes every event, including that one,
    /// to the base handler.
    /// </summary>
    public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
    {
        if (frameEvent.eventString == "randomMoan")
        {
            // Random.Range with ints excludes the upper bound, so each entry is equally likely;
            // the array needs at least one entry when the event fires.
            int i = Random.Range(0, randomMoanSoundIdx.Length);
            // Volume scales soundVolume: 0.5 times an entry vol of 1.2 plays at 0.6.
            playSound(randomMoanSoundIdx[i].index, soundVolume * randomMoanSoundIdx[i].vol);
        }
        base.OnSpriteFrameStart(frameEvent);
    }

    /// <summary>
    /// Applies a fixed tuning table per level: higher levels move faster and wait less, e.g.
    /// attackDelayTime falls from 1.15 at level 0 to 0.55 at levels 3 and 4.
    /// </summary>
    public void setAILevel(int lv)
    {
        Debug.Log(this.ToString() + " called setAILevel("+lv+")");
        // The level is stored before the switch, so an unlisted level is still recorded while
        // every tuned field keeps its current value.
        AILevel = lv;
        switch (lv)
        {
            case 0:
                characterData.speed = 2.9f;
                fastMoveSpeed = 3.1f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 1.15f;
                attackComboTime = 1.7f;
                minMoveTime = 0.75f;
                maxMoveTime = 2.5f;
                minThinkTime = 1.5f;
                maxThinkTime = 2.2f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                // moveBackPercentage is 0 at every level, replacing the 0.1 set in Start.
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                // fastMoveToBack is false only at level 0.
                fastMoveToBack = false;
                thinkWhenFastMove = true;
                // The guard skips the special attack tweaks when the list is empty.
                if (characterData.specialAttacks.Count > 0)
                {
                    // Every level disables the special attack; only enableFrequency differs,
                    // rising from 0.45 at level 0 to 0.75 at level 4.
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0f;
                    characterData.specialAttacks[0].enableFrequency = 0.45f;
                }
                break;
            // Level 1 is slightly faster than level 0, with shorter attack delays and a shorter
            // minimum think time.
            case 1:
                characterData.speed = 3.1f;
                fastMoveSpeed = 3.35f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.9f;
                attackComboTime = 1.35f;
                minMoveTime = 0.75f;
                maxMoveTime = 2.5f;
                minThinkTime = 1.2f;
                maxThinkTime = 2.2f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0f;
                    characterData.specialAttacks[0].enableFrequency = 0.5f;
                }
                break;
            case 2:
                characterData.speed = 3.35f;
                fastMoveSpeed = 3.75f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.75f;
                attackComboTime = 0.95f;
                minMoveTime = 0.75f;
                maxMoveTime = 2.5f;
                minThinkTime = 1f;
                maxThinkTime = 1.8f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0f;
                    characterData.specialAttacks[0].enableFrequency = 0.55f;
                }
                break;
            // Level 3 brings think time down to 0.8 to 1.5 and the combo delay to 0.75.
            case 3:
                characterData.speed = 3.95f;
                fastMoveSpeed = 4.1f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.55f;
                attackComboTime = 0.75f;
                minMoveTime = 0.75f;
                maxMoveTime = 2.5f;
                minThinkTime = 0.8f;
                maxThinkTime = 1.5f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0f;
                    characterData.specialAttacks[0].enableFrequency = 0.65f;
                }
                break;
            // Level 4 keeps level 3's attack delay but has the shortest combo delay (0.4) and move
            // times (0.5 to 2).
            case 4:
                characterData.speed = 4.1f;
                fastMoveSpeed = 4.35f;
                fastMovePlaySpeed = 1.45f;
                attackDelayTime = 0.55f;
                attackComboTime = 0.4f;
                minMoveTime = 0.5f;
                maxMoveTime = 2f;
                minThinkTime = 0.8f;
                maxThinkTime = 1.5f;
                randomMoveTime = 2f;
                sweepTestRange = 1f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                if (characterData.specialAttacks.Count > 0)
                {
                    characterData.specialAttacks[0].enable = false;
                    characterData.specialAttacks[0].useFrequency = 0f;
                    characterData.specialAttacks[0].enableFrequency = 0.75f;
                }
                break;
        }
    }
}
