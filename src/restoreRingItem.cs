/*
 * Sets up a heal ring that holds up to 3, has no charge time and a 30-second buff lifetime. Its
 * single "RestoreBase" attack entry spawns a prefab 1.75 below the "throwItem" locator with no
 * collider window.
 */
using UnityEngine;
using CharController;
using UnityEngine.UI;
using SpriteFactory;
using DG.Tweening;

/// <summary>
/// Player item
/// </summary>

public class restoreRingItem : itemBase {

    public override void Start()
    {
        //init data
        baseData.name = "HealRing";
        baseData.itemName = "HealRing";
        baseData.displayName = "Heal Ring";
        if (baseData.qty <= 0)
        {
            baseData.qty = 1;
        }
        baseData.maxQty = 3;
        baseData.chargeTime = 0f;
        // itemInfo is written directly, unlike the other settings, which all go through baseData;
        // it sets hp to 3.
        itemInfo.hp = 3;
        baseData.buffLifeTime = 30f;

        //attack
        baseData.attackData.Add(new AttackData("RestoreBase", 0.1f));
        baseData.attackData[0].createObjectAttackType = ObjectAttackType.simple;
        baseData.attackData[0].createObjectType = CreateObjectType.prefab;
        baseData.attackData[0].createObjectLifeTime = 5f;
        baseData.attackData[0].createObjectUseLocatorRotation = false;
        baseData.attackData[0].createObjectLocator = "throwItem";
        baseData.attackData[0].createObjectColliderStart = 0;
        baseData.attackData[0].createObjectColliderDuration = 0;
        baseData.attackData[0].createObjectFlip = false;
        baseData.attackData[0].createObjectOffset = new Vector3(0, -1.75f, 0);
        baseData.attackData[0].offsetParticle = new Vector3[1] { Vector3.zero };

        base.Start();
    }

}
