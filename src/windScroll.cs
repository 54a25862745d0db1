/*
 * Sets up the wind scroll, whose name "whirlwind" matches the names whirlwind.cs gives its
 * children. It holds up to 5, charges in 0.05 seconds and defines five identical wind-magic
 * entries spawned from the "throwItem" locator.
 */
using UnityEngine;
using CharController;
using UnityEngine.UI;
using SpriteFactory;

/// <summary>
/// Player item
/// </summary>

public class windScroll : itemBase {

    public override void Start()
    {
        //init data
        baseData.name = "whirlwind";
        baseData.itemName = "windscroll";
        baseData.displayName = "Whirl Wind";
        if (baseData.qty <= 0)
        {
            baseData.qty = 1;
        }
        baseData.maxQty = 5;
        baseData.chargeTime = 0.05f;

        // As in thunderScroll, i is both count and index, so the names come out "whirlwind0" to
        // "whirlwind4" only when attackData starts empty.
        for (int i = 0; i < 5; i++)
        {
            //attack
            baseData.attackData.Add(new AttackData());
            baseData.attackData[i].name = baseData.name + i;
            baseData.attackData[i].actualMagicDamage = 14;
            baseData.attackData[i].createObjectForce = new Vector3(1.75f, 0, 0);
            baseData.attackData[i].createObjectAttackType = ObjectAttackType.windMagic;
            baseData.attackData[i].createObjectType = CreateObjectType.prefab;
            baseData.attackData[i].createObjectLifeTime = 3f;
            baseData.attackData[i].createObjectKillWhenHit = false;
            baseData.attackData[i].createObjectFlip = false;
            baseData.attackData[i].createObjectUseLocator = true;
            baseData.attackData[i].createObjectLocator = "throwItem";
            baseData.attackData[i].createObjectUseLocator = true;
            baseData.attackData[i].createObjectUseLocatorRotation = false;
            baseData.attackData[i].createObjectLocator = "throwItem";
            // The collider opens 0.35 after spawn and stays 0.35, ending at 0.7 within the
            // 3-second lifetime.
            baseData.attackData[i].createObjectColliderStart = 0.35f;
            baseData.attackData[i].createObjectColliderDuration = 0.35f;
            baseData.attackData[i].attackForce = new Vector3[1] { new Vector3(7.5f, 0, 0) };
            // The ground force pushes along x only (7.5). The air force is mostly upward at (0.75,
            // 12, 0).
            baseData.attackData[i].attackForceAir = new Vector3[1] { new Vector3(0.75f, 12f, 0) };
        }
        
        base.Start();
    }

}
