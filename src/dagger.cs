/*
 * A thrown dagger whose enables alternate between two collider sets and the names dagger0 and
 * dagger1, through a counter shared by all daggers. These names match the two attack entries
 * daggerItem creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dagger : flyingAttackObject
{
    /// <summary>
    /// Static, so the alternation runs across every dagger instance rather than per object.
    /// </summary>
    private static int flag = 0;

    public GameObject[] colliders;

    public override void OnEnable()
    {
        base.OnEnable();

        if (flag == 0)
        {
            gameObject.name = "dagger0";
            colliders[0].SetActive(true);
            colliders[1].SetActive(false);
            colliders[1].GetComponent<Collider>().enabled = false;
            flag = 1;
        }
        else
        {
            gameObject.name = "dagger1";
            colliders[0].SetActive(false);
            colliders[0].GetComponent<Collider>().enabled = false;
            colliders[1].SetActive(true);
            flag = 0;
        }

        
    }

    /// <summary>
    /// Hides the dagger at once and clears its trail by setting the trail time to 0; after
    /// killDelay it deactivates the object rather than destroying it.
    /// </summary>
    public override IEnumerator killObject()
    {
        colliders[0].SetActive(false);
        colliders[1].SetActive(false);
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<TrailRenderer>().time = 0;
        yield return new WaitForSeconds(killDelay);
        gameObject.SetActive(false);
    }
}
