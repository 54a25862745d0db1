/*
 * Turns a MainControl character into a breakable scene object that does not move, get knocked down
 * or handle collisions as a character. Start fills hp and antiKnockdown and hooks
 * BreakableObject's onBreak, which is passed on as SceneObjectBreak with this object. GotHit
 * triggers the break once hp is 0 or below. OnTriggerEnter sends a tag-based hit to any character
 * with another tag that touches it, and breakableItemsInfo holds a drop entry.
 */
using CharController;
using SpriteFactory;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class breakableItemsInfo
{
    [SerializeField] public StageControl.dropItemResult info;

    [SerializeField] public int dropForPlayers;

    public breakableItemsInfo()
    {
        // A new entry defaults to one random item.
        info = new StageControl.dropItemResult();
        info.item = StageControl.DropItem.random;
        info.qty = 1;
    }
}

[System.Serializable]
public class breakableItems : MainControl, RangeDetector
{
    public BreakableObject breakableObject;

    [SerializeField] public StageControl.DropItem SpawnItem;

    [SerializeField] public int dropForPlayer;

    public int qty;


    [SerializeField]
    public List<breakableItemsInfo> dropItemList;


    public delegate void sceneObjectBreak(breakableItems obj);

    //声明事件
    public event sceneObjectBreak SceneObjectBreak;

    public override void Start()
    {
        // base.Start is not called, so only the setup here runs.
        breakableObject = GetComponent<BreakableObject>();

        // ------- default value ---------//
        characterData.hp = characterData.maxHp;
        characterData.antiKnockdown = characterData.maxAntiKnockdown;

        if (breakableObject != null)
        {
            //bind event
            breakableObject.onBreak += BreakableObject_onBreak;
        }

        // Velocity is zeroed before the body is handed to setRigidbody.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        setRigidbody(GetComponent<Rigidbody>());
    }

    //event bind function
    public void BreakableObject_onBreak(GameObject obj)
    {
        if (SceneObjectBreak != null)
        {
            //被击破，invoke event callback.
            SceneObjectBreak(this);
        }
    }

    /// <summary>
    /// Empty overrides switch off the base per-frame logic and collision handling.
    /// </summary>
    public override void Update()
    {
        
    }

    public override void OnCollisionEnter(Collision col)
    {
        
    }

    public override bool isHitCollider(Collider hitObj)
    {
        // Every collider is treated as a hit.
        return true;
    }
    public override void GotHit(Collider collider)
    {
        // GotHit does not change hp itself; it only checks it. A BreakableObject must be on the
        // same GameObject.
        if (characterData.hp <= 0)
        {
            breakableObject.triggerBreak();
        }
    }

    public override bool isDown()
    {
        return false;
    }

    public override void hitDown()
    {
        return;
    }

    public void OnTriggerEnter(Collider other)
    {
        MainControl hitChar = other.transform.root.gameObject.GetComponent<MainControl>();
        // Colliders named "hit" and those sharing this object's tag are ignored.
        if (hitChar != null && other.name != "hit" && other.tag != gameObject.tag)
        {
            // The BoxCollider is passed in the collision data, so without one no hit is sent.
            if (GetComponent<BoxCollider>() != null)
            {
                Debug.Log("Hit !! " + hitChar.gameObject.name + " - " + other.name);
                SpriteCollider.CollisionData collisionData =
                  new SpriteCollider.CollisionData("hit", 0, gameObject.tag, string.Empty, GetComponent<BoxCollider>(), CollisionType.TagHit, false);

                hitChar.OnTriggerEnterSprite(collisionData);
            }
        }
    }

    public bool isRangeDetector(string transformName)
    {
        // No child transform is treated as a range detector.
        return false;
    }
}
