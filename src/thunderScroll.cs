/*
 * Sets up a thunder scroll that holds up to 5 and charges in 0.37 seconds. It defines four
 * identical magic attack entries spawned from the "throwItem" locator. Each deals 60 magic damage
 * with knock-back 75 and is not removed on hit.
 */
using UnityEngine;
using CharController;
using UnityEngine.UI;
using SpriteFactory;

/// <summary>
/// Player item
/// </summary>

public class thunderScroll : itemBase {

    public override void Start()
    {
        //init data
        baseData.name = "Thunder";
        baseData.itemName = "ThunderScroll";
        baseData.displayName = "Thunder Bolt";
        if (baseData.qty <= 0)
        {
            baseData.qty = 1;
        }
        baseData.maxQty = 5;
        baseData.chargeTime = 0.37f;

        // i is both the loop count and the index written after each Add, so entries 0 to 3 are the
        // new ones only when attackData is empty on entry. Their names come out as "Thunder0" to
        // "Thunder3".
        for (int i = 0; i < 4; i++)
        {
            //attack
            baseData.attackData.Add(new AttackData());
            baseData.attackData[i].name = baseData.name + i;
            baseData.attackData[i].actualMagicDamage = 60;
            baseData.attackData[i].knockBackPower = 75;
            baseData.attackData[i].hitDown = true;
            // hitChecking is set only here among these items, at 0.7.
            baseData.attackData[i].hitChecking = 0.7f;
            baseData.attackData[i].createObjectForce = new Vector3(1.5f, 0, 0);
            baseData.attackData[i].createObjectAttackType = ObjectAttackType.miscMagic;
            baseData.attackData[i].createObjectType = CreateObjectType.prefab;
            baseData.attackData[i].createObjectLifeTime = 7f;
            baseData.attackData[i].createObjectKillWhenHit = false;
            baseData.attackData[i].createObjectFlip = false;
            baseData.attackData[i].createObjectLocator = "throwItem";
            baseData.attackData[i].createObjectUseLocator = true;
            baseData.attackData[i].createObjectUseLocatorRotation = false;
            baseData.attackData[i].createObjectColliderStart = 0f;
            baseData.attackData[i].createObjectColliderDuration = 0.25f;
            // The ground force is (4, 7, 0) and the air force is (1.75, 8, 0); each array holds
            // one vector.
            baseData.attackData[i].attackForce = new Vector3[1] { new Vector3(4f, 7f, 0) };
            baseData.attackData[i].attackForceAir = new Vector3[1] { new Vector3(1.75f, 8f, 0) };
        }

        base.Start();
    }

}
