/*
 * Test behaviour that caches the sprite component and plays attack1 or attack2 at random when a
 * physics trigger is entered; Random.Range with int bounds excludes the upper bound, so rand is 1
 * or 2.
 */
using UnityEngine;

public class spriteTest : MonoBehaviour
{
    public SpriteFactory.Sprite animator;

    void Start()
    {
        animator = GetComponent<SpriteFactory.Sprite>();
    }

    void Update()
    {
    }

    public virtual void OnTriggerEnterSprite(SpriteFactory.SpriteCollider.CollisionData data)
    {
        Debug.Log("test");
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        int rand = Random.Range(1, 3);
        Debug.Log("Trigger enter on test sprite");
        if (rand == 1)
        {
            animator.Play("attack1");
        }
        else if (rand == 2)
        {
            animator.Play("attack2");
        }
    }
}
