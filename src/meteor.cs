/*
 * After the base OnEnable, this optionally sets childObj's rotation to the inherited lockRotation.
 * When createHighOverride is above zero, it also moves the object to that height, keeping x and z.
 */
using UnityEngine;

public class meteor : magicWall
{
    public bool lockTheRotation = false;
    public float createHighOverride = 0;

    public override void OnEnable()
    {
        base.OnEnable();
        if (lockTheRotation)
        {
            if (childObj != null)
            {
                childObj.transform.rotation = lockRotation;
            }
        }
        if (createHighOverride > 0)
        {
            transform.position = new Vector3(transform.position.x, createHighOverride, transform.position.z);
        }
    }
}
