/*
 * Fills in the ice blast scroll's record at Start: stack limit 5 and one miscMagic attack spawned
 * without force at the throwItem locator.
 */
using UnityEngine;
using CharController;

public class iceblastScroll : itemBase
{
    public override void Start()
    {
        baseData.name = "iceblast";
        baseData.itemName = "iceblastScroll";
        baseData.displayName = "Ice Blast";
        if (baseData.qty <= 0)
        {
            baseData.qty = 1;
        }

        baseData.maxQty = 5;

        // Index 0 refers to this new entry only if attackData starts empty; chargeTime is not set
        // here, so it keeps whatever value baseData already had.
        baseData.attackData.Add(new AttackData());        

        baseData.attackData[0].name = baseData.name;
        baseData.attackData[0].actualMagicDamage = 15.0f;
        // The particle offset places the effect 1.7 units below the spawn point.
        baseData.attackData[0].offsetParticle = new Vector3[] { new Vector3(0, -1.7f, 0) };
        baseData.attackData[0].createObjectForce = new Vector3(0, 0, 0);
        baseData.attackData[0].createObjectAttackType = ObjectAttackType.miscMagic;
        baseData.attackData[0].createObjectType = CreateObjectType.prefab;
        // The object lives 16 seconds, but its damaging collider opens at 0.15 seconds and stays
        // open for only 0.35 seconds.
        baseData.attackData[0].createObjectLifeTime = 16.0f;
        baseData.attackData[0].createObjectKillWhenHit = false;
        baseData.attackData[0].createObjectFlip = false;
        baseData.attackData[0].createObjectUseLocator = true;
        baseData.attackData[0].createObjectLocator = "throwItem";
        baseData.attackData[0].createObjectUseLocator = true;
        baseData.attackData[0].createObjectUseLocatorRotation = false;
        baseData.attackData[0].createObjectLocator = "throwItem";
        baseData.attackData[0].createObjectColliderStart = 0.15f;
        baseData.attackData[0].createObjectColliderDuration = 0.35f;

        baseData.attackData[0].attackForce = new Vector3[] { new Vector3(5f, 0, 0) };//攻擊擊退力道
                                                                                     //飛天時擊退
        baseData.attackData[0].attackForceAir = new Vector3[] { new Vector3(3f, 0, 0) };

        base.Start();
    }
}
