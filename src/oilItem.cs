/*
 * Sets up a throwable fire-oil item that holds up to 9 and charges in 0.05 seconds. Its one
 * bomb-type attack entry spawns a prefab from the "throwItem" locator, deals 17 damage on the
 * ground and 16 in the air, and pushes a blocker with (7.5, 0, 0).
 */
using UnityEngine;
using CharController;
using UnityEngine.UI;
using SpriteFactory;

/// <summary>
/// Player item
/// </summary>

public class oilItem : itemBase {

    public override void Start()
    {
        //init data
        baseData.name = "oilFire";
        baseData.itemName = "oil";
        baseData.displayName = "Fire Oil";
        // A quantity above zero is kept, and zero or less becomes 1.
        if (baseData.qty <= 0)
        {
            baseData.qty = 1;
        }
        baseData.maxQty = 9;
        baseData.chargeTime = 0.05f;


        //attack
        baseData.attackData.Add(new AttackData());
        // The attack entry takes the item's name, "oilFire".
        baseData.attackData[0].name = baseData.name;
        baseData.attackData[0].actualDamage = 17;
        baseData.attackData[0].actualDamageAir = 16;
        baseData.attackData[0].hitDown = false;
        baseData.attackData[0].createObjectForce = new Vector3(7, -2f, 0);
        baseData.attackData[0].attackForceBlock = new Vector3[] { new Vector3(7.5f, 0, 0) };
        baseData.attackData[0].createObjectAttackType = ObjectAttackType.bomb;
        baseData.attackData[0].createObjectType = CreateObjectType.prefab;
        baseData.attackData[0].createObjectLifeTime = 9F;
        baseData.attackData[0].createObjectUseLocator = true;
        baseData.attackData[0].createObjectUseLocatorRotation = false;
        baseData.attackData[0].createObjectLocator = "throwItem";
        baseData.attackData[0].createObjectColliderStart = 0.15f;
        // The collider window opens at 0.15 and lasts 4.35, so it closes at 4.5. That is well
        // inside the 9-second object lifetime.
        baseData.attackData[0].createObjectColliderDuration = 4.35f;

        base.Start();
    }

}
