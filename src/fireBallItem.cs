/*
 * Fills in the fire ball scroll's record at Start: stack limit 5, a 0.75 second charge, and two
 * attack entries, a projectile at index 0 and an explosion entry at index 1.
 */
using UnityEngine;
using CharController;

public class fireBallItem : itemBase
{

    public override void Start()
    {

        baseData.name = "FireBall";
        baseData.itemName = "FireBallScroll";
        baseData.displayName = "Fire Ball";
        if (baseData.qty <= 0)
        {
            baseData.qty = 1;
        }

        baseData.maxQty = 5;

        baseData.chargeTime = 0.75f;

        // Entry 1 takes its name and second value from the two-argument AttackData constructor;
        // only entry 0 is renamed below.
        baseData.attackData.Add(new AttackData());
        baseData.attackData.Add(new AttackData("Explosion", 0.1f));

        baseData.attackData[0].name = baseData.name;
        // Both entries deal only magic damage: 75 for the projectile and 50 for the explosion.
        baseData.attackData[0].actualMagicDamage = 75.0f;
        baseData.attackData[0].hitDown = true;
        // The projectile flies straight forward at 12.5 with no vertical force.
        baseData.attackData[0].createObjectForce = new Vector3(12.5f, 0, 0);
        baseData.attackData[0].attackForce = new Vector3[] { new Vector3(5.75f, 8, 0) };
        baseData.attackData[0].attackForceAir = new Vector3[] { new Vector3(5.75f, 7f, 0) };
        baseData.attackData[0].attackForceBlock = new Vector3[] { new Vector3(7.5f, 0, 0) };
        baseData.attackData[0].createObjectAttackType = ObjectAttackType.projectile;
        baseData.attackData[0].createObjectType = CreateObjectType.prefab;
        baseData.attackData[0].createObjectLifeTime = 5.0f;
        baseData.attackData[0].createObjectUseLocator = true;
        baseData.attackData[0].createObjectUseLocatorRotation = false;
        baseData.attackData[0].createObjectLocator = "throwItem";
        baseData.attackData[0].createObjectColliderStart = 0f;
        // The projectile's collider is live from spawn for 3 seconds within its 5 second life.
        baseData.attackData[0].createObjectColliderDuration = 3.0f;

        baseData.attackData[1].actualMagicDamage = 50.0f;
        baseData.attackData[1].hitDown = true;
        baseData.attackData[1].attackForce = new Vector3[] { new Vector3(5.75f, 8, 0) };
        baseData.attackData[1].attackForceAir = new Vector3[] { new Vector3(5.75f, 7f, 0) };
        baseData.attackData[1].attackForceBlock = new Vector3[] { new Vector3(7.5f, 0, 0) };
        // This code sets no lifetime or locator for the explosion entry, and its collider lasts
        // 0.2 seconds from its start.
        baseData.attackData[1].createObjectAttackType = ObjectAttackType.projectile;
        baseData.attackData[1].createObjectType = CreateObjectType.prefab;
        baseData.attackData[1].createObjectColliderStart = 0f;
        baseData.attackData[1].createObjectColliderDuration = 0.2f;

        base.Start();
    }



}
