/*
 * Stationary enemy that shoots flame arrows at its targets on command. Start sets sp and disables
 * the component. Init must then build shootCount special attacks from the first attack data of
 * attackInfo, and FIRE spawns one arrow per attack, cycling through targets and attackPoints. The
 * collision, hit and knock-down overrides are empty or return fixed values and never call the base
 * versions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class wallAttacker : CharController.EnemyAI1
{
    public List<GameObject> attackPoints;
    public CharController.SpecialAttack attackInfo;

    public int shootCount = 3;
    public float fireRate = 0.2f;
    #region override methods
    public override void Start()
    {
        int ptSize = attackPoints.Count;

        characterData.sp = 10f;
        // Disabling the component stops Unity from calling Update and FixedUpdate on it.
        this.enabled = false;
    }

    public override void Update()
    {
    }

    public override void FixedUpdate()
    {
    }

    public override void OnCollisionEnter(Collision col)
    {
    }

    /// <summary>
    /// Appends one attack per shot and then edits it through index i, so specialAttacks is expected
    /// to start empty. Each entry holds AttackData.Clone of attackInfo's first data, named with the
    /// shot index appended, for example base name plus 0, 1, 2. Calling Init again appends another
    /// shootCount entries.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < shootCount; i++)
        {
            characterData.specialAttacks.Add(new CharController.SpecialAttack("Fire" + i, 0));
            characterData.specialAttacks[i].attackDatas.Add(CharController.AttackData.Clone(attackInfo.attackDatas[0]));
            characterData.specialAttacks[i].attackDatas[0].name = attackInfo.attackDatas[0].name + i;
            characterData.specialAttacks[i].attackDatas[0].createObject = true;
            characterData.specialAttacks[i].attackDatas[0].createObjectName = "flameArrow";
            characterData.specialAttacks[i].attackDatas[0].createObjectLifeTime = 15f;
            characterData.specialAttacks[i].attackDatas[0].createObjectColliderDuration = 5f;
            characterData.specialAttacks[i].attackDatas[0].createObjectColliderStart = 0f;
            // Every shot gets the same flameArrow prefab, lifetime, force, locator and follow
            // settings; only the names differ between shots.
            characterData.specialAttacks[i].attackDatas[0].createObjectForce = new Vector3(45f, 2f, 0f);
            characterData.specialAttacks[i].attackDatas[0].createObjectType = CharController.CreateObjectType.prefab;
            characterData.specialAttacks[i].attackDatas[0].createObjectAttackType = CharController.ObjectAttackType.throwObject;
            characterData.specialAttacks[i].attackDatas[0].createObjectFollowType = CharController.FollowTarget.fullForce;
            characterData.specialAttacks[i].attackDatas[0].createObjectDisableOnHit = false;
            characterData.specialAttacks[i].attackDatas[0].createObjectUseLocator = false;
            characterData.specialAttacks[i].attackDatas[0].createObjectUseLocatorRotation = true;
            characterData.specialAttacks[i].attackDatas[0].createObjectRotateByVelocity = true;
        }
    }

    #endregion override methods

    public void FIRE()
    {
        StartCoroutine(fireArrow());
    }

    /// <summary>
    /// Targets and fire points advance together but wrap separately. With shootCount 3, two targets
    /// and two points, the shots go to target 0 from point 0, then target 1 from point 1, then
    /// target 0 from point 0. fireRate is waited after every shot, including the last.
    /// </summary>
    public IEnumerator fireArrow()
    {
        List<GameObject> targets = new List<GameObject>();
        int targetIdx = 0;
        int firePtIdx = 0;
        targets = getAllTargets();
        if (targets.Count > 0)
        {
            for (int i = 0; i < shootCount; i++)
            {
                // Relies on Init having run, since it reads specialAttacks[i] for every i below
                // shootCount.
                CharController.AttackData atkData = characterData.specialAttacks[i].attackDatas[0];
                // The spawn position is read from the fire point at the moment of each shot, and
                // the lifetime comes from that shot's attack data.
                StartCoroutine(CreateObjAfter(tmpFlyObjects, atkData.createObjectName, atkData, attackPoints[firePtIdx].transform.position, 0f, atkData.createObjectLifeTime, targets[targetIdx]));
                yield return new WaitForSeconds(fireRate);
                targetIdx++;
                firePtIdx++;
                if (targetIdx >= targets.Count)
                {
                    targetIdx = 0;
                }
                if (firePtIdx >= attackPoints.Count)
                {
                    firePtIdx = 0;
                }
            }
        }
        else
        {
            // With no targets nothing is fired; only an error is logged.
            Debug.LogError("Wall Archer error: no targets found.");
        }
    }

    /// <summary>
    /// Every collider counts as a hit, yet GotHit does nothing with it and isDown always reports
    /// false.
    /// </summary>
    public override bool isHitCollider(Collider hitObj)
    {
        return true;
    }

    public override void GotHit(Collider collider)
    {
    }

    public override bool isDown()
    {
        return false;
    }

    public override void hitDown()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
    }
}
