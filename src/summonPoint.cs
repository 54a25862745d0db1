/*
 * Acts as a thrown summoning marker. On its first contact with an object tagged "floor" it shows
 * its effect and raises ReadySummon, handing listeners its own game object, summonOffset and
 * summonDelay so they can spawn at its position.
 */
using UnityEngine;
using System.Collections;
using AbilitySystem;

using CharController;
using StatusSystem;

public class summonPoint : flyingAttackObject
{
    public GameObject summonEffect;
    bool _OnGrounded = false;

    // Event
    // Use to allow summon on other object
    public delegate void readyToSummon(GameObject spawnPos, Vector3 offset, float delay);
    public event readyToSummon ReadySummon;

    // Summon object information
    public string summonObjectName = "Skeleton";
    public int summonLevel = 10;
    public int summonQty = 1;
    public float summonDelay = 0.3f;
    public Vector3 summonOffset = Vector3.zero;

    // Use this for initialization
    public override void Start()
    {
        // Clearing the flag at start lets the marker react to one floor contact again.
        _OnGrounded = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnCollisionEnter(Collision collision)
    {
        // The grounded flag makes later floor contacts do nothing, so the effect and event fire
        // only once.
        if (collision.gameObject.tag == "floor" && !_OnGrounded)
        {
            _OnGrounded = true;
            StartCoroutine(castEffect(0));

            // The null check skips the event when nothing has subscribed.
            if (ReadySummon != null)
            {
                ReadySummon(gameObject, summonOffset, summonDelay);
            }
        }
    }

    /// <summary>
    /// Called with zero, so the effect turns on in the frame after landing.
    /// </summary>
    IEnumerator castEffect(float t)
    {
        yield return new WaitForSeconds(t);
        if (summonEffect != null)
        {
            summonEffect.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
    }


}
