/*
 * Sets up the "High Priest" enemy, a caster built like hereticMageAI but with shadows enabled, the
 * "NewColor" material set, canInvincible on, canFrost off, and a projectile pushed harder that is
 * not flagged for removal on hit. Start fills characterData and the AI fields with defaults, lets
 * setAILevel overwrite most of them, then subscribes to the static SPAttackEnd event, which
 * OnDestroy unsubscribes. The buff is applied directly inside OnSpriteFrameStart with no
 * coroutine. On the "castSP1Buff" frame event, every ally in range named "HereticMage" or
 * "Heretic" has any HereticRage replaced by a new one with an attached effect.
 */
using UnityEngine;
using System.Collections.Generic;
using CharController;

public class hereticMageMasterAI : EnemyAI1 , SetAI
{
    // Use this for initialization
    public override void Start()
    {
        base.Start();
        // Both renderer calls require a Renderer on this same object; GetComponent returns null
        // otherwise and the property assignment throws.
        GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        GetComponent<Renderer>().receiveShadows = true;
        // hereticMageAI matches this exact name when choosing allies to buff.
        characterData.name = "High Priest";
        // As in hereticMageAI, setAILevel overwrites speed and most of these movement and timing
        // defaults for levels 0 to 4; for example minThinkTime 1.5 becomes 1.8.
        characterData.speed = 3.5f;
		characterData.targetTags = new string[]{"player", "allies"};
		characterData.unAttackSpriteName = new string[]{"down"};
		avoidTag = new string[]{"sceneObject", "boss", "obstacle"};
        characterData.antiKnockdownDEF = 1.75f;
        // AI behavior code
        maxCombo = 1;
        baseComboTime = 2.5f;
        doSweepTest = true;
        canInvincible = true;
        fastMoveSpeed = 5.2f;
        fastMovePlaySpeed = 1.45f;
        hpDmgCountTime = 5f;
        attackDelayTime = 0.8f;
        attackComboTime = 0.25f;
        minMoveTime = 1.5f;
        maxMoveTime = 3f;
        minThinkTime = 1.5f;
        maxThinkTime = 2.2f;
        randomMoveTime = 2f;
        sweepTestRange = 1.0f;
        moveTargeRandomRange = 9.75f;
        closestDistant = 10.5f;
        moveBackPercentage = 0.1f;
        moveBackZRange = 1f;
        fastMoveToBack = true;
        thinkWhenFastMove = true;
        characterData.canFrost = false;
        characterData.dodgeEnable = false;
        characterData.alliesTags = new string[]{"enemy", "boss"};
        // set attack data
        characterData.attackDatas = new List<AttackData>();
        characterData.attackDatas.Add(new AttackData("attack1", 0.25f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        characterData.attackDatas[0].magicDamage = 1f;
        characterData.attackDatas[0].shakeCamWhenHit = true;
        characterData.attackDatas[0].hitDown = false;
        characterData.attackDatas[0].castSoundIdx = new int[1];
        characterData.attackDatas[0].hitSoundIdx = new int[] { 1 };
        characterData.attackDatas[0].castSoundVol = 1.5f;
        characterData.attackDatas[0].castSoundDelay = 0.39f;
        characterData.attackDatas[0].hitSoundVol = 2f;
        characterData.attackDatas[0].hitParticleIdx = 0;
        characterData.attackDatas[0].createObject = true;
        characterData.attackDatas[0].createObjectName = "attack1";
        characterData.attackDatas[0].createObjectLocator = "magicEmit";
        characterData.attackDatas[0].createObjectDelay = 0.52f;
        characterData.attackDatas[0].createObjectLifeTime = 8;
        characterData.attackDatas[0].createObjectOffset = new Vector3(0.5f, 0.73f, 0f);
        // Force 8.5 along x, against 6.5 in hereticMageAI, with the same delay and
        // createObjectLifeTime.
        characterData.attackDatas[0].createObjectForce = new Vector3(8.5f, 0, 0);
        characterData.attackDatas[0].createObjectType = CreateObjectType.prefab;
        characterData.attackDatas[0].createObjectAttackType = ObjectAttackType.move;
        // Unlike hereticMageAI's projectile, this one is not flagged to be removed when it hits.
        characterData.attackDatas[0].createObjectKillWhenHit = false;
        // set SP data
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
        characterData.specialAttacks[0].type = SpecialAttackType.buffAllies;
        characterData.specialAttacks[0].useFrequency = 1.0f;
        characterData.specialAttacks[0].minTriggerDistance = 0f;
        characterData.specialAttacks[0].maxTriggerDistance = 15f;
        // maxTriggerDistance (15) is reused below as the ally search radius, and attackDatas[0]'s
        // hitParticleIdx and offsetParticle place the burst on each buffed ally; the cooldown is
        // 18, against hereticMageAI's 12.
        characterData.specialAttacks[0].coolDownTime = 18f;
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }));
        characterData.specialAttacks[0].attackDatas[0].hitParticleIdx = 0;
        characterData.specialAttacks[0].attackDatas[0].offsetParticle = new Vector3[] { new Vector3(0f, -1.5f, 0f) };
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[] { -1 };
        // Belongs to the basic attack; it sits after the SP data, and the order has no effect
        // because each statement writes a separate field.
        characterData.attackDatas[0].createObjectUseLocatorRotation = false;
        // For AI Master setting
        setAILevel(AILevel);
        // Find returns null when there is no "BaseAttackRange" child, and .gameObject would then
        // throw.
        atkRangeBox = this.transform.Find("BaseAttackRange").gameObject;
        refreshData();
        // Paired with the removal in OnDestroy so the static event keeps no reference to a
        // destroyed instance.
        MainControl.SPAttackEnd += HereticMageAI_SPAttackEnd;
        animator.ChangeMaterialSet("NewColor");
        Debug.Log(gameObject.name + " init complete.");
    }

    public override void OnDestroy()
    {
        MainControl.SPAttackEnd -= HereticMageAI_SPAttackEnd;
        base.OnDestroy();
    }

    private void HereticMageAI_SPAttackEnd(GameObject obj, SpecialAttack spInfo)
    {
        if (spInfo.name == "sp-attack1")
        {
            return;
        }
    }

    public override void OnSpriteFrameStart(SpriteFactory.Sprite.FrameEvent frameEvent)
    {
        // The buff runs synchronously inside the frame event, so every qualifying ally is handled
        // at once with no wait between them.
        if (frameEvent.eventString == "castSP1Buff")
        {
            SpecialAttack spInfo = characterData.specialAttacks[0];
            List<GameObject> alliesInRange = new List<GameObject>();
            alliesInRange = GetAllAlliesInRange(spInfo.maxTriggerDistance);
            Debug.Log("Get all allies in range return : " + alliesInRange.Count + "\nRange: " + spInfo.maxTriggerDistance);
            if (alliesInRange.Count > 0)
            {
                for (int i = 0; i < alliesInRange.Count; i++)
                {
                    // Only allies named exactly "HereticMage" or "Heretic" qualify; each ally
                    // needs a MainControl component, or this check throws.
                    if (alliesInRange[i].gameObject.GetComponent<MainControl>().characterData.name == "HereticMage" ||
                        alliesInRange[i].gameObject.GetComponent<MainControl>().characterData.name == "Heretic")
                    {
                        // Destroy is deferred to the end of the frame, so the old HereticRage is
                        // still attached when the new one is added below, and its OnBuffEnd is not
                        // called here.
                        HereticRage tmpBuff1 = alliesInRange[i].gameObject.GetComponent<HereticRage>();
                        if (tmpBuff1 != null)
                        {
                            Destroy(tmpBuff1);
                        }
                        // AddComponent returns the new instance directly, so no lookup is needed;
                        // its Start, which sets the buff values, runs on a later frame.
                        HereticRage targetBuff = alliesInRange[i].gameObject.AddComponent<HereticRage>();
                        // add effect
                        targetBuff.effect = Instantiate(particleEffects[1]);
                        targetBuff.effect.transform.position = alliesInRange[i].transform.position + new Vector3(0f, 0.5f, 0f);
                        targetBuff.effect.transform.SetParent(alliesInRange[i].transform);
                        targetBuff.effect.SetActive(true);
                        // The burst sits at the ally position plus offsetParticle[0], which is 1.5
                        // below its origin, and sound 2 is played once per buffed ally.
                        emitParticleSystem(characterData.specialAttacks[0].attackDatas[0].hitParticleIdx, (alliesInRange[i].gameObject.transform.position + characterData.specialAttacks[0].attackDatas[0].offsetParticle[0]), false, false);
                        playSound(2, 1.5f);
                    }
                }
            }
        }
        // Every frame event, including "castSP1Buff", is still passed to the base handler.
        base.OnSpriteFrameStart(frameEvent);
    }

    #region override base method

    /// <summary>
    /// Base defaults are applied first, then level 1, 5 exp, STR 8 and DEF 0, the same as
    /// hereticMageAI.
    /// </summary>
    public override void initBaseData()
    {
        base.initBaseData();
        characterData.level = 1;
        characterData.exp = 5;
        characterData.STR = 8;
        characterData.DEF = 0;
    }
    #endregion

    #region Master AI

    /// <summary>
    /// Stores the level and overwrites fields from a fixed table. Here only speed, fastMoveSpeed,
    /// attackDelayTime, attackComboTime and fastMoveToBack vary; for example attackDelayTime goes
    /// from 1.25 at level 0 down to 0.55 at level 4. Move times stay 1.5–3.0 and think times
    /// 1.8–2.6 at every level, and any level outside 0 to 4 keeps the current values.
    /// </summary>
    public void setAILevel(int lv)
    {
        Debug.Log(this.ToString() + " called setAILevel(" + lv + ")");
        AILevel = lv;
        switch (lv)
        {
            case 0:
                characterData.speed = 3.0f;
                fastMoveSpeed = 3.5f;
                fastMovePlaySpeed = 1.25f;
                attackDelayTime = 1.25f;
                attackComboTime = 0.25f;
                minMoveTime = 1.5f;
                maxMoveTime = 3.0f;
                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;
                randomMoveTime = 2f;
                sweepTestRange = 1.0f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = false;
                thinkWhenFastMove = true;
                break;
            case 1:
                characterData.speed = 3.0f;
                fastMoveSpeed = 3.5f;
                fastMovePlaySpeed = 1.25f;
                attackDelayTime = 1.17f;
                attackComboTime = 0.2f;
                minMoveTime = 1.5f;
                maxMoveTime = 3.0f;
                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;
                randomMoveTime = 2f;
                sweepTestRange = 1.0f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = false;
                thinkWhenFastMove = true;
                break;
            case 2:
                characterData.speed = 3.1f;
                fastMoveSpeed = 3.9f;
                fastMovePlaySpeed = 1.25f;
                attackDelayTime = 0.9f;
                attackComboTime = 0.15f;
                minMoveTime = 1.5f;
                maxMoveTime = 3.0f;
                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;
                randomMoveTime = 2f;
                sweepTestRange = 1.0f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                break;
            case 3:
                characterData.speed = 3.35f;
                fastMoveSpeed = 4f;
                fastMovePlaySpeed = 1.25f;
                attackDelayTime = 0.75f;
                attackComboTime = 0.1f;
                minMoveTime = 1.5f;
                maxMoveTime = 3.0f;
                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;
                randomMoveTime = 2f;
                sweepTestRange = 1.0f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                break;
            case 4:
                characterData.speed = 3.5f;
                fastMoveSpeed = 4.15f;
                fastMovePlaySpeed = 1.25f;
                attackDelayTime = 0.55f;
                attackComboTime = 0.1f;
                minMoveTime = 1.5f;
                maxMoveTime = 3.0f;
                minThinkTime = 1.8f;
                maxThinkTime = 2.6f;
                randomMoveTime = 2f;
                sweepTestRange = 1.0f;
                moveTargeRandomRange = 8.5f;
                closestDistant = 7.5f;
                moveBackPercentage = 0f;
                moveBackZRange = 1f;
                fastMoveToBack = true;
                thinkWhenFastMove = true;
                break;
        }
    }
    #endregion
}
