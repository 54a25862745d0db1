/*
 * Sets up an enemy caster that fires a moving prefab projectile and buffs nearby allies with
 * HereticRage. Start fills characterData and the movement and timing fields with defaults, then
 * setAILevel overwrites most of them from a per-level table before refreshData runs. When the
 * sprite animation raises the "castSP1Buff" frame event, OnSpriteFrameStart starts buffRage.
 * buffRage searches for allies within the special attack's maxTriggerDistance and gives each one
 * named "Heretic" or "High Priest" a fresh HereticRage with an attached effect. The static
 * SPAttackEnd subscription made in Start is removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharController;

public class hereticMageAI : EnemyAI1 , SetAI
{
    // Use this for initialization
    public override void Start()
    {
        base.Start();
        // hereticMageMasterAI matches this exact string when choosing allies to buff, so renaming
        // it stops that character from buffing this one.
        characterData.name = "HereticMage";
        // For levels 0 to 4, setAILevel below overwrites speed and most of the movement and timing
        // values set here; for example fastMoveSpeed 5.2 becomes 3.5 at level 0, so these defaults
        // last only for other levels.
        characterData.speed = 3.5f;
        characterData.targetTags = new string[] { "player", "allies" };
        characterData.unAttackSpriteName = new string[] { "down" };
		avoidTag = new string[]{"sceneObject","boss", "obstacle"};
        characterData.antiKnockdownDEF = 1.35f;
        // AI behavior code
        maxCombo = 1;
        baseComboTime = 2.5f;
        doSweepTest = true;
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
        characterData.dodgeEnable = false;
        characterData.alliesTags = new string[]{"enemy", "boss"};
        // set attack data
        characterData.attackDatas = new List<AttackData>();
        characterData.attackDatas.Add(new AttackData("attack1", 0.25f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }, true));
        characterData.attackDatas[0].magicDamage = 1f;
        characterData.attackDatas[0].shakeCamWhenHit = true;
        characterData.attackDatas[0].hitDown = false;
        // A one-element array holding 0, so cast sound index 0 is used.
        characterData.attackDatas[0].castSoundIdx = new int[1];
        characterData.attackDatas[0].hitSoundIdx = new int[] { 1 };
        characterData.attackDatas[0].castSoundVol = 1.5f;
        characterData.attackDatas[0].castSoundDelay = 0.39f;
        characterData.attackDatas[0].hitSoundVol = 2f;
        characterData.attackDatas[0].hitParticleIdx = 0;
        // The projectile is the "attack1" prefab spawned at the "magicEmit" locator after a
        // createObjectDelay of 0.52, pushed with force 6.5 along x and flagged to be removed when
        // it hits.
        characterData.attackDatas[0].createObject = true;
        characterData.attackDatas[0].createObjectName = "attack1";
        characterData.attackDatas[0].createObjectLocator = "magicEmit";
        characterData.attackDatas[0].createObjectDelay = 0.52f;
        characterData.attackDatas[0].createObjectLifeTime = 8;
        characterData.attackDatas[0].createObjectOffset = new Vector3(0.5f, 0.73f, 0);
        characterData.attackDatas[0].createObjectForce = new Vector3(6.5f, 0, 0);
        characterData.attackDatas[0].createObjectType = CreateObjectType.prefab;
        characterData.attackDatas[0].createObjectAttackType = ObjectAttackType.move;
        characterData.attackDatas[0].createObjectKillWhenHit = true;
        characterData.attackDatas[0].createObjectUseLocatorRotation = false;
        // set SP data
        characterData.specialAttacks.Add(new SpecialAttack("sp-attack1", 0));
        characterData.specialAttacks[0].type = SpecialAttackType.buffAllies;
        characterData.specialAttacks[0].useFrequency = 1.0f;
        characterData.specialAttacks[0].minTriggerDistance = 0f;
        characterData.specialAttacks[0].maxTriggerDistance = 15f;
        characterData.specialAttacks[0].coolDownTime = 12f;
        characterData.specialAttacks[0].attackDatas.Add(new AttackData("sp-attack1", 0f, -1, new Vector3[] { new Vector3(-0.2f, 0.9f, 0f) }));
        characterData.specialAttacks[0].attackDatas[0].hitParticleIdx = 0;
        characterData.specialAttacks[0].attackDatas[0].offsetParticle = new Vector3[] { new Vector3(0f, -1.5f, 0f) };
        characterData.specialAttacks[0].attackDatas[0].castSoundIdx = new int[] { -1 };
        // For AI Master setting
        setAILevel(AILevel);
        // transform.Find returns null when there is no child named "BaseAttackRange", and reading
        // .gameObject would then throw, so the prefab needs that child.
        atkRangeBox = this.transform.Find("BaseAttackRange").gameObject;
        refreshData();
        // The static event holds a reference to this instance; OnDestroy removes it so destroyed
        // mages stop receiving calls.
        MainControl.SPAttackEnd += HereticMageAI_SPAttackEnd;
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
        // Only "castSP1Buff" is handled here; every frame event, this one included, still goes on
        // to the base handler.
        if (frameEvent.eventString == "castSP1Buff")
        {
            StartCoroutine(buffRage());
        }
        base.OnSpriteFrameStart(frameEvent);
    }

    /// <summary>
    /// Runs as a coroutine because it may wait. An ally already holding HereticRage gets OnBuffEnd
    /// and Destroy first, then a 0.1 s pause lets the deferred Destroy finish before a new
    /// component is added. Each pause also delays every later ally, so with three already-buffed
    /// allies the last is refreshed about 0.3 s after the cast.
    /// </summary>
    private IEnumerator buffRage()
    {
        SpecialAttack spInfo = characterData.specialAttacks[0];
        List<GameObject> alliesInRange = new List<GameObject>();
        alliesInRange = GetAllAlliesInRange(spInfo.maxTriggerDistance);
        Debug.Log("Get all allies in range return : " + alliesInRange.Count + "\nRange: " + spInfo.maxTriggerDistance);

        if (alliesInRange.Count > 0)
        {
			for (int i = 0; i < alliesInRange.Count; i++)
			{
				// Only allies named exactly "Heretic" or "High Priest" (the name
				// hereticMageMasterAI sets) qualify; each ally needs a MainControl component, or
				// this check throws.
				if (alliesInRange [i].gameObject.GetComponent<MainControl> ().characterData.name == "Heretic" ||
					alliesInRange [i].gameObject.GetComponent<MainControl> ().characterData.name == "High Priest") 
				{
					HereticRage tmpBuff = alliesInRange [i].gameObject.GetComponent<HereticRage> ();
					if (tmpBuff != null)
					{
						tmpBuff.OnBuffEnd (0f);
						Destroy (tmpBuff);
						yield return new WaitForSeconds (0.1f);
					}
					// HereticRage.Start, which sets lifeTime, endure and speed, runs on a later
					// frame rather than inside AddComponent; the MainControl link is supplied
					// right away.
					alliesInRange [i].gameObject.AddComponent<HereticRage> ();
					HereticRage targetBuff = alliesInRange [i].gameObject.GetComponent<HereticRage> ();
					targetBuff.setMainControl (alliesInRange [i].gameObject.GetComponent<MainControl> ());
					// add effect
					targetBuff.effect = Instantiate (particleEffects [1]);
					targetBuff.effect.transform.position = alliesInRange [i].transform.position + new Vector3 (0f, 0.5f, -0.015f);
					targetBuff.effect.transform.SetParent (alliesInRange [i].transform);
					targetBuff.effect.SetActive (true);
					// The burst appears at the ally position plus offsetParticle[0], which puts it
					// 1.5 below the ally's origin, and sound 2 is played once per buffed ally.
					emitParticleSystem (characterData.specialAttacks [0].attackDatas [0].hitParticleIdx, (alliesInRange [i].gameObject.transform.position + characterData.specialAttacks [0].attackDatas [0].offsetParticle [0]), false, false);
					playSound (2, 2.0f);
				}
			}
        }
    }

    #region override base method

    /// <summary>
    /// Base defaults are applied first, then this enemy is fixed at level 1, 5 exp, STR 8 and DEF
    /// 0.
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
    /// Stores the level and overwrites the movement and timing fields from a fixed table. Higher
    /// levels act sooner: attackDelayTime falls from 1.25 at level 0 to 0.55 at level 4, and the
    /// think window from 1.8–2.6 to 0.8–1.2. With no default branch, any other level keeps the
    /// current field values.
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
                minMoveTime = 0.5f;
                maxMoveTime = 1.7f;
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
                minMoveTime = 0.5f;
                maxMoveTime = 1.7f;
                minThinkTime = 1.3f;
                maxThinkTime = 2.2f;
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
                minMoveTime = 0.5f;
                maxMoveTime = 1.7f;
                minThinkTime = 1.1f;
                maxThinkTime = 1.8f;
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
                minMoveTime = 0.5f;
                maxMoveTime = 1.7f;
                minThinkTime = 0.9f;
                maxThinkTime = 1.5f;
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
                minMoveTime = 0.5f;
                maxMoveTime = 1.7f;
                minThinkTime = 0.8f;
                maxThinkTime = 1.2f;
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
