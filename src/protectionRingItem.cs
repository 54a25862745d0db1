/*
 * Sets up a protection ring that holds up to 5, charges in 1.25 seconds and has a buff lifetime of
 * 30. Its single attack entry comes from the "RestoreBase" constructor and spawns a prefab 1.75
 * below the "throwItem" locator.
 */
using UnityEngine;
using CharController;
using UnityEngine.UI;
using SpriteFactory;
using DG.Tweening;

/// <summary>
/// Player item
/// </summary>

public class protectionRingItem : itemBase {

    public override void Start()
    {
        //init data
        baseData.name = "Protection";
        baseData.itemName = "ProtectionRing";
        baseData.displayName = "Protection Ring";
        if (baseData.qty <= 0)
        {
            baseData.qty = 1;
        }
        baseData.maxQty = 5;
        baseData.chargeTime = 1.25f;
        baseData.buffLifeTime = 30;

        //attack
        baseData.attackData.Add(new AttackData("RestoreBase", 0.1f));
        baseData.attackData[0].createObjectAttackType = ObjectAttackType.simple;
        baseData.attackData[0].createObjectType = CreateObjectType.prefab;
        baseData.attackData[0].createObjectLifeTime = 5f;
        baseData.attackData[0].createObjectUseLocatorRotation = false;
        baseData.attackData[0].createObjectLocator = "throwItem";
        baseData.attackData[0].createObjectColliderStart = 0;
        // Start and duration are both 0, so the spawned prefab gets no collider window.
        baseData.attackData[0].createObjectColliderDuration = 0;
        baseData.attackData[0].createObjectFlip = false;
        baseData.attackData[0].createObjectOffset = new Vector3(0, -1.75f, 0);
        baseData.attackData[0].offsetParticle = new Vector3[1] { Vector3.zero };

        base.Start();
    }

}
