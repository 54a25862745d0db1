/*
 * Gives characters that hit this wall while playing the "hitfly" animation a short pause and a
 * fresh bounce. OnCollisionEnter skips objects whose names are in bounceingObj and otherwise
 * starts holdAddForce. That coroutine records the name, holds the body kinematic for holdTime
 * while shaking it, then plays hit effects, sets a clamped velocity and flips the character.
 * removeObjAfter clears the name 0.5 s later, so the same object cannot bounce again within that
 * window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bounceWall : MonoBehaviour
{
    public GameObject hitParticle;
    public AudioClip audio;
    /// <summary>
    /// Holds names, not references, so objects sharing a name share one entry.
    /// </summary>
    public List<string> bounceingObj = new List<string>();

    public void OnCollisionEnter(Collision col)
    {
        GameObject go = col.gameObject;
        if (go != null)
        {
            string name = bounceingObj.Find(delegate (string str)
            {
                return str == go.name;
            });

            if (name != null)
            {
                return;
            }


            Debug.Log("bouncing object " + go.name + " not found. do bounce process." + go.tag);
            // Objects that are not characters playing hitfly pass through holdAddForce unchanged.
            StartCoroutine(holdAddForce(go, 0.2f));
        }
    }

    IEnumerator holdAddForce(GameObject objTarget, float holdTime)
    {
        // Velocity is read before the body goes kinematic, so the bounce is based on the speed at
        // impact. The target must have a Rigidbody.
        Vector3 vel = objTarget.GetComponent<Rigidbody>().velocity;
        CharController.MainControl control = objTarget.GetComponent<CharController.MainControl>();
        if (control != null)
        {
            SpriteFactory.Sprite animator = control.animator;
            if (animator != null && animator.IsAnimationPlaying("hitfly"))
            {
                string targetName = objTarget.name;
                bounceingObj.Add(targetName);

                objTarget.GetComponent<Rigidbody>().isKinematic = true;
                // At the 0.2 s hold the punch lasts 0.35 s, a little past the freeze.
                iTween.PunchPosition(objTarget, new Vector3(0.8f, 0, 0), holdTime + 0.15f);
                StartCoroutine(objTarget.GetComponent<CharController.MainControl>().disableGroundCheck(0.5f, false));
                animator.Pause(holdTime);
                yield return new WaitForSeconds(holdTime);
                // The target may have been destroyed during the wait.
                if (objTarget != null)
                {
                    //效果
                    if (hitParticle != null)
                    {
                        GameObject particle = Instantiate(hitParticle);
                        particle.transform.position = objTarget.transform.position;
                        particle.SetActive(true);
                    }
                    if (audio != null)
                    {
                        AudioSource.PlayClipAtPoint(audio, objTarget.transform.position);
                    }
                    objTarget.GetComponent<Rigidbody>().isKinematic = false;
                    objTarget.GetComponent<Rigidbody>().WakeUp();
                    // Six is added upward before clamping. For example, an impact velocity of (-5,
                    // 2, 0) becomes (-5, 8, 0), which reCalBounceForce turns into (-3.7, 8, 0).
                    objTarget.GetComponent<Rigidbody>().velocity = reCalBounceForce(new Vector3(vel.x, (vel.y + 6), vel.z));
                    objTarget.GetComponent<CharController.MainControl>().flip();
                }
                //remove bouceing list
                StartCoroutine(removeObjAfter(targetName, 0.5f));
            }
        }

    }

    IEnumerator removeObjAfter(string name, float t)
    {
        yield return new WaitForSeconds(t);
        bounceingObj.Remove(name);
    }

    public Vector3 reCalBounceForce(Vector3 velocity)
    {
        Vector3 result = new Vector3();
        // x keeps its sign, and its size is held between 2.8 and 3.7; zero falls into the negative
        // branch and becomes -2.8. z is 0 in the result.
        if (velocity.x > 0)
        {
            result.x = Mathf.Clamp(velocity.x, 2.8f, 3.7f);
        }
        else
        {
            result.x = Mathf.Clamp(velocity.x, -3.7f, -2.8f);
        }
        result.y = Mathf.Clamp(velocity.y, 8, 12);
        return result;
    }
}
