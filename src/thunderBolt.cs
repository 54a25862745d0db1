/*
 * Spell effect that, when enabled, turns off its colliders and drops a row of bolts: createCounts
 * copies of childObj are spawned one at a time, each given this object's attackData, with a camera
 * shake per step.
 */
using UnityEngine;
using System.Collections;

public class thunderBolt : magicWall
{
    public int createCounts = 3;
    public float createRange = 1.2f;
    public float createTime = 0.35f;
    public float createHeight = 10f;
    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    public override void OnEnable()
    {
        disableAllCollider();
        StartCoroutine(CastThunder());
    }

    /// <summary>
    /// An empty override with no base call keeps the base per-physics-step logic from running for
    /// this spell.
    /// </summary>
    public override void FixedUpdate()
    {
    }

    IEnumerator CastThunder()
    {
        // Bolt i appears at x + createRange * i * moveDirection, createHeight above this object;
        // with the defaults and moveDirection 1, bolt 2 lands 2.4 along x and 10 up, and the loop
        // waits 0.35 s after each bolt.
        for (int i = 0; i < createCounts; i++)
        {
            if (childObj != null)
            {
                GameObject newObj = Instantiate(childObj, new Vector3(transform.position.x + createRange * i * moveDirection, transform.position.y + createHeight, transform.position.z), Quaternion.identity, transform) as GameObject;
                newObj.GetComponent<magicWall>().attackData = attackData;
                newObj.name = "Thunder" + i;
                newObj.SetActive(true);
            }
            CharController.MainControl.shakeCam();
            yield return new WaitForSeconds(createTime);
        }
    }
}
