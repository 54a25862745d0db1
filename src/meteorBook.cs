/*
 * Sets up the meteor item by filling baseData before itemBase.Start runs. It holds up to 3, takes
 * a 3-second charge, and has one attack entry that spawns a ground-placed prefab with magic damage
 * 275 and knock-back that hits the target down.
 */
using UnityEngine;
using CharController;
using UnityEngine.UI;
using SpriteFactory;

/// <summary>
/// Player item
/// </summary>

public class meteorBook : itemBase {

    public override void Start()
    {
        //init data
        baseData.name = "Meteor";
        baseData.itemName = "MeteorBook";
        baseData.displayName = "Meteor";
        baseData.chargeTime = 3f;
        // A quantity already above zero is kept, and zero or less becomes 1. maxQty is set
        // afterwards and does not clamp a larger existing qty.
        if (baseData.qty <= 0)
        {
            baseData.qty = 1;
        }
        baseData.maxQty = 3;

        //attack
        baseData.attackData.Add(new AttackData());
        baseData.attackData[0].name = "MeteorExplosion";
        baseData.attackData[0].actualMagicDamage = 275;
        baseData.attackData[0].knockBackPower = 100;
        baseData.attackData[0].hitDown = true;
        baseData.attackData[0].offsetParticle = new Vector3[1]{ new Vector3(0, -1.7f, 0) };
        baseData.attackData[0].createObjectForce = new Vector3(0, 0, 0);
        baseData.attackData[0].createObjectAttackType = ObjectAttackType.miscMagic;
        baseData.attackData[0].createObjectType = CreateObjectType.prefab;
        baseData.attackData[0].createObjectLifeTime = 16f;
        baseData.attackData[0].createObjectKillWhenHit = false;
        baseData.attackData[0].createObjectFlip = false;
        baseData.attackData[0].createObjectLocator = "throwItem";
        baseData.attackData[0].createObjectUseLocator = false;
        baseData.attackData[0].createObjectUseLocatorRotation = false;
        baseData.attackData[0].createObjectUseLocatorDir = false;
        baseData.attackData[0].createObjectOnGround = true;
        baseData.attackData[0].createObjectLocator = "throwItem";
        baseData.attackData[0].createObjectColliderStart = 0.15f;
        baseData.attackData[0].createObjectColliderDuration = 0.35f;
        // Each force array holds one vector. The ground force is (2.75, 17, 0) and the air force
        // is (1.5, 15, 0).
        baseData.attackData[0].attackForce = new Vector3[1] { new Vector3(2.75f, 17f, 0) };
        baseData.attackData[0].attackForceAir = new Vector3[1] { new Vector3(1.50f, 15f, 0) };

        // Called after every field is filled, so anything itemBase.Start reads sees these values.
        base.Start();
    }

}
