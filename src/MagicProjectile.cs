/*
 * On the first hit that the base trigger handling flags, the projectile moves its explosion object
 * to its own position and hands it explosionAttackData when that is set. It then raises
 * BombExplosion, activates the explosion and destroys itself.
 */
using UnityEngine;
//
public class magicProjectile : flyingAttackObject
{
    public GameObject explosionObj;
    public CharController.AttackData explosionAttackData;
    //
    public delegate void bombExplosion(GameObject bombObj, GameObject explObj, int soundIdx, float soundVol ,bool shakeCamWhenExplode );
    public event bombExplosion BombExplosion;
    //
    private bool _objectHasHit;
    //

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnTriggerEnter(Collider data)
    {
        base.OnTriggerEnter(data);
        //
        if (!_objectHasHit && _isHitTarget)
        {
            // The flag limits this to one explosion, since Destroy takes effect only after the
            // current frame's updates and more triggers can arrive first.
            _objectHasHit=true;
            // newBombObj is explosionObj itself, not a copy; unparenting it keeps this
            // projectile's Destroy from taking it along.
            GameObject newBombObj = explosionObj;
            newBombObj.transform.parent = null;
            newBombObj.transform.position = transform.position;
            newBombObj.name = explosionObj.name;
            if (newBombObj.GetComponent<flyingAttackObject>())
            {
                if (explosionAttackData != null)
                {
                    newBombObj.GetComponent<flyingAttackObject>().attackData = explosionAttackData;
                }
                //
                if (BombExplosion != null)
                {
                    BombExplosion(null, explosionObj,-1,1,false);
                }
            }
            //
            newBombObj.SetActive(true);
            Debug.Log("fireball on hit");
            //
            //
            Destroy(gameObject);
        }
    }
}
