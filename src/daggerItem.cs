/*
 * Fills in the dagger's item record at Start: stack limit 25, no charge time, and two throwing
 * attacks that are identical except for their names.
 */
using UnityEngine;
using CharController;

public class daggerItem : itemBase
{

    public override void Start()
    {
        baseData.name = "dagger";
        baseData.itemName = "dagger";
        
        baseData.displayName = "Dagger";

        if (baseData.qty <= 0)
        {
            baseData.qty = 1;
        }

        baseData.maxQty = 25;

        baseData.chargeTime = 0.0f;

        // Creates the entries dagger0 and dagger1, the same names dagger objects give themselves
        // on alternate enables; index i refers to the new entry only if the list starts empty.
        for (int i = 0; i < 2; i++)
        {
            baseData.attackData.Add(new AttackData());

            baseData.attackData[i].name = baseData.name + i;
            baseData.attackData[i].actualDamage = 21.0f;
            baseData.attackData[i].actualDamageAir = 19.0f;
            baseData.attackData[i].hitChecking = 0.1f;
            // Strong forward launch of 45 with almost no lift, for a flat throw.
            baseData.attackData[i].createObjectForce = new Vector3(45.0f, 1.15f, 0f);
            baseData.attackData[i].createObjectAttackType = ObjectAttackType.throwObject;
            baseData.attackData[i].createObjectType = CreateObjectType.prefab;
            baseData.attackData[i].createObjectLifeTime = 3.0f;
            baseData.attackData[i].createObjectColliderDuration = 3.0f;
            // Unlike the axe's, the dagger's prefab is flagged for removal on hit, and its
            // collider lasts its full 3 second life.
            baseData.attackData[i].createObjectKillWhenHit = true;
            baseData.attackData[i].createObjectUseLocator = true;
            baseData.attackData[i].createObjectUseLocatorRotation = false;
            baseData.attackData[i].createObjectFlip = true;
            baseData.attackData[i].createObjectLocator = "throwItem";
            // A hit on the ground pushes only along x, while a hit in the air adds 4.5 upward.
            baseData.attackData[i].attackForce = new Vector3[] { new Vector3(0.75f, 0f, 0) };
            baseData.attackData[i].attackForceAir = new Vector3[] { new Vector3(0.75f, 4.5f, 0) };
        }

        base.Start();
    }


    void Update()
    {

    }
}
