/*
 * Fills in the bomb's item record at Start: stack limit 9, no charge time, and one bomb-type
 * attack spawned at the throwItem locator without taking the locator's rotation.
 */
using UnityEngine;
using CharController;

public class bombItem : itemBase
{

    public override void Start()
    {
        baseData.name = "bomb";
        baseData.itemName = "bomb";
        
        baseData.displayName = "Bomb";

        // A positive quantity set before Start is kept, and zero or a negative value becomes 1.
        if (baseData.qty <= 0)
        {
            baseData.qty = 1;
        }

        baseData.maxQty = 9;

        baseData.chargeTime = 0.0f;

        // Index 0 refers to this new entry only if attackData starts empty.
        baseData.attackData.Add(new AttackData());

        baseData.attackData[0].name = baseData.name;
        baseData.attackData[0].actualDamage = 39.0f;
        baseData.attackData[0].actualDamageAir = 35.0f;
        baseData.attackData[0].hitDown = true;
        // Launch force of 5 forward and 2.75 upward, a lower arc than the axe's 15 and 20.
        baseData.attackData[0].createObjectForce = new Vector3(5.0f, 2.75f, 0f);
        baseData.attackData[0].attackForce = new Vector3[] { new Vector3(1.25f, 7f, 0) };
        baseData.attackData[0].attackForceAir = new Vector3[] { new Vector3(1.25f, 7f, 0) };
        baseData.attackData[0].attackForceBlock = new Vector3[] { new Vector3(7.5f, 0, 0) };
        baseData.attackData[0].createObjectAttackType = ObjectAttackType.bomb;
        baseData.attackData[0].createObjectType = CreateObjectType.prefab;
        baseData.attackData[0].createObjectLifeTime = 5.0f;
        baseData.attackData[0].createObjectUseLocator = true;
        baseData.attackData[0].createObjectUseLocatorRotation = false;
        baseData.attackData[0].createObjectLocator = "throwItem";
        // The damaging collider opens 0.05 seconds after spawn and stays for 0.6 seconds, well
        // inside the 5 second object life.
        baseData.attackData[0].createObjectColliderStart = 0.05f;
        baseData.attackData[0].createObjectColliderDuration = 0.6f;
        baseData.attackData[0].attackForce = new Vector3[] { new Vector3(5.75f, 8f, 0) };
        baseData.attackData[0].attackForceAir = new Vector3[] { new Vector3(3.75f, 9.5f, 0) };




        base.Start();
    }



}
