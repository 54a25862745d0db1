/*
 * Acts as the parent of a whirlwind attack. On each enable it gives the child "whirlwind0" this
 * object's attackData and hit handler. It also listens to the prefab generator on
 * "whirlwindOffset", so each generated copy gets the same hit handler, this object's layer,
 * activation and a numbered name. Any child hit plays this object's hit sounds and is forwarded
 * through sendHitEvent.
 */
using UnityEngine;
using CharController;
using SpriteFactory;

/// <summary>
/// Player item
/// </summary>

public class whirlwind : flyingAttackObject {

    GameObject extendCreater;
    /// <summary>
    /// Counts generated copies. It is never reset, so names keep rising across enables.
    /// </summary>
    int count = 0;

    /// <summary>
    /// Children are wired before base.OnEnable runs; handlers are removed before being added on
    /// each enable, so repeated enables keep a single subscription.
    /// </summary>
    public override void OnEnable()
    {
        assignAttackDataToChild();
        base.OnEnable();
    }

    public void assignAttackDataToChild()
    {
        GameObject originalCreate = transform.Find("whirlwind0").gameObject;
        originalCreate.GetComponent<flyingAttackObject>().attackData = attackData;
        originalCreate.GetComponent<flyingAttackObject>().ObjectHit -= new flyingAttackObject.hitTarget(Whirlwind_ObjectHit);
        originalCreate.GetComponent<flyingAttackObject>().ObjectHit += new flyingAttackObject.hitTarget(Whirlwind_ObjectHit);

        extendCreater = transform.Find("whirlwindOffset").gameObject;
        extendCreater.GetComponent<SM_prefabGenerator>().OnCreateObject -= new SM_prefabGenerator.createObject(Whirlwind_OnCreateObject);
        extendCreater.GetComponent<SM_prefabGenerator>().OnCreateObject += new SM_prefabGenerator.createObject(Whirlwind_OnCreateObject);
    }

    private void Whirlwind_OnCreateObject(GameObject createdObject)
    {
        Debug.Log("Whirl Wind " + count + " Created.");
        flyingAttackObject attackObject = createdObject.GetComponent<flyingAttackObject>();
        createdObject.GetComponent<flyingAttackObject>().ObjectHit += new flyingAttackObject.hitTarget(Whirlwind_ObjectHit);
        createdObject.layer = gameObject.layer;
        createdObject.SetActive(true);

        

        // Numbering starts at 0, so the first generated copy is also named "whirlwind0", the same
        // name as the original child.
        createdObject.name = "whirlwind" + count;
        attackObject.attackData.name = "whirlwind" + count;
        count++;
    }

    /// <summary>
    /// Only forwards to the base handler.
    /// </summary>
    public override void OnTriggerEnter(Collider data)
    {
        base.OnTriggerEnter(data);
    }

    /// <summary>
    /// Plays every clip in hitSound at once through this object's AudioSource, then returns
    /// sendHitEvent's result as the handler's answer.
    /// </summary>
    bool Whirlwind_ObjectHit(SpriteCollider.CollisionData data, GameObject gameobject)
    {
        if (hitSound != null && GetComponent<AudioSource>() != null)
        {
            for (int i = 0; i < hitSound.Length; i++)
            {
                GetComponent<AudioSource>().PlayOneShot(hitSound[i]);
            }
        }

        return sendHitEvent(data, gameobject);
    }
}
