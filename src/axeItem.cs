/*
 * Fills in the axe's item record when Unity calls Start: names, a quantity of at least 1, a stack
 * limit of 12, a 0.12 second charge time, and one thrown prefab attack that spins about the z
 * axis.
 */
using UnityEngine;
using CharController;

public class axeItem : itemBase
{
    public override void Start()
    {
        baseData.name = "axe";
        baseData.itemName = "axe";

        baseData.displayName = "Axe";
        
        // A positive quantity set before Start is kept, and zero or a negative value becomes 1.
        if (baseData.qty <= 0)
        {
            baseData.qty = 1;
        }

        baseData.maxQty = 12;

        baseData.chargeTime = 0.12f;
      
        // Index 0 refers to this new entry only if attackData starts empty.
        baseData.attackData.Add(new AttackData());

        baseData.attackData[0].name = baseData.name;
        baseData.attackData[0].actualDamage = 32.0f;
        baseData.attackData[0].actualDamageAir = 28.0f;
        baseData.attackData[0].hitDown = true;
        baseData.attackData[0].createObjectForce = new Vector3(15f, 20f, 0f);
        baseData.attackData[0].createObjectTorque = new Vector3(0f, 0f, -2950);
        baseData.attackData[0].createObjectAttackType = ObjectAttackType.throwObject;
        baseData.attackData[0].createObjectType = CreateObjectType.prefab;
        baseData.attackData[0].createObjectLifeTime = 3.75f;
        baseData.attackData[0].createObjectColliderDuration = 3.75f;
        // The thrown prefab is not flagged for removal on hit; its collider lasts its full 3.75
        // second life.
        baseData.attackData[0].createObjectKillWhenHit = false;
        baseData.attackData[0].createObjectUseLocator = true;
        baseData.attackData[0].createObjectLocator = "throwItem";


        baseData.attackData[0].attackForce = new Vector3[] { new Vector3(3.75f, 5.75f, 0) };//攻擊擊退力道
                                                                                           //飛天時擊退
        baseData.attackData[0].attackForceAir = new Vector3[] { new Vector3(3.75f, 4.75f, 0) };


        base.Start();
    }


    void Update()
    {

    }
}
