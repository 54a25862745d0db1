/*
 * Plays a landing clip and a short-lived particle effect when a MainControl character collides
 * with this object. It uses fallBody for knocked-down characters and fallJump for ones not
 * grounded. Each character's name stays in onGroundObj for 2.5 seconds, which blocks repeats for
 * that name during that time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fallObjectSound : MonoBehaviour	
{
  public AudioClip fallBody;
  public AudioClip fallJump;
  [Range(0,1)]
  public float checkOffset = .1f;
  [Range (0, 1)]
  public float soundVolume = 1;
  private string _markObj;
  public List<string> onGroundObj = new List<string>();	

  public GameObject[] particles;

  public void OnCollisionEnter(Collision col)
  {
    CharController.MainControl script = col.gameObject.GetComponent<CharController.MainControl>();
    // The effect is placed at the character's position plus this offset.
    Vector3 groundPos = new Vector3(0, -0.7f, -.2f);
    if (script != null)
    {
      // Matching is by name, so two characters with the same name share one cooldown.
      string str = onGroundObj.Find(delegate (string obj){return obj == script.name;});

      if (str == null)
      {
        Vector3 pos = (col.transform.position + groundPos);
        // Knockdown is checked first, so a knocked-down character that is also airborne plays
        // fallBody.
        if (script.isKnockdown)
        {
          AudioSource.PlayClipAtPoint(fallBody, col.gameObject.transform.position);
          emitParticleSystem(0, pos, .5f);
          Debug.Log("emit position z: " + col.transform.position.z + "/" + pos.z);
          onGroundObj.Add(script.name);
          StartCoroutine(removeObjAfter(script.name, 2.5f));
        }
        else if (!script.grounded)
        {
          AudioSource.PlayClipAtPoint(fallJump, col.gameObject.transform.position);
          emitParticleSystem(0, pos, .5f);
          onGroundObj.Add(script.name);
          StartCoroutine(removeObjAfter(script.name, 2.5f));
        }
      }
    }
  }

  IEnumerator removeObjAfter(string name, float t)
  {
    yield return new WaitForSeconds(t);
    // Remove takes out the first matching entry, the one added for this name.
    onGroundObj.Remove(name);
  }


  public void emitParticleSystem (int idx, Vector3 position, float emitTime = 0)
  {
    GameObject ghost = Instantiate(particles[idx]) as GameObject;
    ghost.SetActive(true);
    for (int i = 0; i < ghost.transform.childCount; i++)
    {
      ghost.transform.GetChild(i).gameObject.SetActive(true);
    }

    // A zero position leaves the clone at the prefab's stored position.
    if (position != Vector3.zero)
      ghost.transform.position = position;

    // With emitTime 0 the clone is never destroyed here; the callers in this class pass 0.5.
    if (emitTime > 0)
      Destroy (ghost, emitTime);
	}

}
