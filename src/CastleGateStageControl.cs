/*
 * Stage controller that links an arrow-volley object to a boss character. Start runs the base
 * set-up, then finds the children named 0, 1 and 2 under ArrowAttacker and adds each to both
 * attackPoint and the wallAttacker's own attackPoints list. When section point9 loads, it waits 3
 * seconds and takes the first scene target. It adds sp-attack4 to that target and configures it as
 * index 3. It copies the target's stats into the wallAttacker and subscribes to the target's
 * CustomSP event. Each raise of that event fires the volley unless sp-attack4 is still cooling
 * down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using StageControl;
using CharController;

public class CastleGateStageControl : mainStageControl {

    public GameObject ArrowAttacker;
    public List<GameObject> attackPoint;

    private GameObject samObj;
    private EnemyAI1 samCon;

    //箭陣
    private wallAttacker WallAttacker;

    public override void Start ()
    {
        Debug.Log("Demo Stage Started.");
        base.Start();

        // Replaces any list set in the inspector, after base.Start, so the list holds only the
        // points the loop below adds.
        attackPoint = new List<GameObject>();
        initArrowAttacker();
    }

    public override IEnumerator loadSection(string sectionName, bool isTriggerEnter = false)
    {
        // The base load runs as a separate coroutine, so this one keeps going; for point9 the
        // 3-second wait starts alongside the base load, not after it.
        StartCoroutine(base.loadSection(sectionName));

        if(sectionName == "point9")
        {
            yield return new WaitForSeconds(3f);

            //初始化Sam
            if (inScenesTargets != null)
            {
                if (inScenesTargets.Count > 0)
                {
                    addNewSP();
                }
                else
                {
                    Debug.LogError("inScenesTargets count is 0.");
                }
            }
            else
            {
                Debug.LogError("inScenesTargets is null.");
            }
        }
    }


    void initArrowAttacker()
    {
        if(ArrowAttacker != null)
        {
            for(int i=0; i<=2; i++)
            {
                Debug.Log("Initizating attack point " + i);
                // Lookup is by child name, so ArrowAttacker must have children named 0, 1 and 2 (i
                // runs from 0 to 2 inclusive).
                GameObject point = ArrowAttacker.transform.Find(i.ToString()).gameObject;
                if(point != null)
                {
                    attackPoint.Add(point);
                }
                WallAttacker = ArrowAttacker.GetComponent<wallAttacker>();
                WallAttacker.attackPoints.Add(point);
            }
        }
        else
        {
            Debug.LogError("Attacker is null.");
        }
    }

    void addNewSP()
    {
        Debug.Log("Add new sp attack to Samuari.");
        // Only the first entry of inScenesTargets is used; getEnemyObject turns it into the scene
        // object.
        samObj = getEnemyObject(inScenesTargets[0]);
        if (samObj != null)
        {
            samCon = samObj.GetComponent<EnemyAI1>();
            

            // The new attack is addressed as index 3 below, so the character must already hold
            // three special attacks for the appended one to land there.
            samCon.characterData.specialAttacks.Add(new SpecialAttack("sp-attack4", 0));
            samCon.characterData.specialAttacks[3].attackDatas.Add(new AttackData(
                "sp-attack4",
                0f,                                                         //攻擊觸發時間
                -1,                                                         //快取編號
                new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }              //傷害區
            ));
            samCon.characterData.specialAttacks[3].type = CharController.SpecialAttackType.thinkCustom;
            samCon.characterData.specialAttacks[3].minTriggerDistance = 4.15f;
            samCon.characterData.specialAttacks[3].maxTriggerDistance = 16f;
            samCon.characterData.specialAttacks[3].randomOffsetX = 1.5f;
            samCon.characterData.specialAttacks[3].randomOffsetZ = 1.5f;
            samCon.characterData.specialAttacks[3].coolDownTime = 24f;
            samCon.characterData.specialAttacks[3].attackDatas[0].rangeDamage = 0.8f;
            samCon.characterData.specialAttacks[3].attackDatas[0].magicDamage = 0.6f;
            samCon.characterData.specialAttacks[3].enable = true;
            samCon.characterData.specialAttacks[3].useFrequency = 1;
            // samuraiAI is fetched from the same object as EnemyAI1; raising its CustomSP event
            // calls the handler at the end of this class.
            samObj.GetComponent<samuraiAI>().CustomSP += CastleGateStageControl_CustomSP;
            // The volley takes the samurai's STR, DEX, MGD, target tags and the new attack
            // definition, so its damage is based on the samurai's stats.
            WallAttacker.characterData.STR = samCon.characterData.STR;
            WallAttacker.characterData.DEX = samCon.characterData.DEX;
            WallAttacker.characterData.MGD = samCon.characterData.MGD;
            WallAttacker.attackInfo = samCon.characterData.specialAttacks[3];
            WallAttacker.characterData.targetTags = samCon.characterData.targetTags;
            WallAttacker.Init();
            // Runs after the stats, attackInfo and Init above, so the recalculation sees the
            // copied values.
            WallAttacker.characterData.calculateAllAttackData();
            WallAttacker.audioSource = mainAudio;
        }
    }
    
    /// <summary>
    /// The target position and attack passed in are ignored; the only gate is the samurai's
    /// cooldown for sp-attack4, looked up by name.
    /// </summary>
    void CastleGateStageControl_CustomSP(Vector3 targetPos, SpecialAttack sp)
    {
        //檢查冷卻
        if (!samCon.characterData.isSkillCoolingDown("sp-attack4"))
        {
            WallAttacker.FIRE();
        }
    }
}
