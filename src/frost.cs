/*
 * Freeze buff placed as a child of a character. If the character can freeze, it plays a hit pose
 * and pauses the character's animator. When the buff timer ends, or a player's trigger collider
 * touches the buff, it shows a shatter effect, knocks the character down and ends itself.
 * checkIsFrosting lets other code test whether a character carries one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CharController;

public class frost : BuffBase
{
    private GameObject target;
    public GameObject hitEffect;
    public override void Start()
    {
        // The parent is the frozen character, since buffItemBase parents each copy to the target's
        // root.
        target = transform.parent.gameObject;
        MainControl mc = target.GetComponent<MainControl>();
        isIndividual = true;
        if (target != null)
        {
            if (mc.characterData.canFrost)
            {
                StartCoroutine(startFrostTarget(target));

                // These are set before base.Start runs, so they are in place for anything it
                // reads.
                lifeTime = 8f;
                freezeTime = 3f;
                isFreezeEffect = true;
                BuffTimerEnd += Frost_BuffTimerEnd;
                base.Start();
            }
            else
            {
                // A character that cannot freeze ends the buff at once.
                OnBuffEnd(0f);
            }
            
        }
    }



    void Update()
    {
        

    }

    private IEnumerator startFrostTarget(GameObject target)
    {
        MainControl mc = target.GetComponent<MainControl>();

        // An airborne target is lifted with upward velocity 8; after 0.3 seconds its ground checks
        // stop for 0.5 seconds and the pose freezes in the air. A grounded target freezes 0.17
        // seconds into hit2.
        if (!mc.grounded)
        {
            target.GetComponent<Rigidbody>().velocity = new Vector3(0.2f, 8, 0);
            mc.animator.Play("hitfly");

            yield return new WaitForSeconds(0.3f);
            StartCoroutine(mc.disableGroundCheck(0.5f, false));
            mc.animator.Pause();
        }
        else
        {
            mc.animator.Play("hit2");

            yield return new WaitForSeconds(0.17f);
            mc.animator.Pause();
        }


    }

    private void Frost_BuffTimerEnd(GameObject target)
    {
        MainControl mc = target.GetComponent<MainControl>();
        if (effect != null)
        {
            effect.SetActive(false);
        }

        if (hitEffect != null)
        {
            // Detached, so the shatter effect stays at the target's position after the buff object
            // goes.
            hitEffect.transform.parent = null;
            hitEffect.transform.position = target.transform.position;
            hitEffect.SetActive(true);
        }
        

        // A paused animator means the frozen pose is still held. In that case the knockback is a
        // velocity change of 6.5 upward; otherwise it is an impulse of 5.5.
        if (mc.animator.isPaused)
        {
            mc.hitDown();

            target.GetComponent<Rigidbody>().AddForce(1, 6.5f, 0, ForceMode.VelocityChange);
        }
        else
        {
            target.GetComponent<Rigidbody>().AddForce(1, 5.5f, 0, ForceMode.Impulse);
            mc.hitDown();
        }


        OnBuffEnd(0.75f);

        

    }

    public void OnTriggerEnter(Collider col)
    {
        player hitTarget = col.transform.root.gameObject.GetComponent<player>();
        // Only colliders on a player-layer root count, and the player's own hit colliders are
        // skipped, so only its other trigger colliders break the ice early.
        if (hitTarget != null && LayerMask.LayerToName(hitTarget.gameObject.layer).CompareTo("player") == 0)
        {
            if (!hitTarget.isHitCollider(col))
            {
                if (col.isTrigger)
                {
                    Debug.Log("Player hit Frost collider: " + col.name + " layer: " + LayerMask.LayerToName(col.gameObject.layer));
                    Frost_BuffTimerEnd(target);
                }
            }
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        MainControl mc = target.GetComponent<MainControl>();
        // Keeps a downed target in the frozen hit2 pose on any collision.
        if (mc.isDown())
        {
            mc.animator.Play("hit2");
            mc.animator.Pause();
        }

    }

    public static bool checkIsFrosting(GameObject checkObject)
    {
        // Searches the object and its children, so this is true while an active frost component
        // sits anywhere on the character.
        frost _frostControl = checkObject.GetComponentInChildren<frost>();


        if (_frostControl != null)
        {
            return true;

        }

        return false;
    }
}
