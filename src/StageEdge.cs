/*
 * Applies an impulse to a character touching this edge while that character's sprite plays the
 * "hitfly" animation. The push runs against the character's horizontal velocity and slightly
 * downward, so a knocked-back body is driven back and down instead of sliding along or over the
 * edge.
 */
using UnityEngine;

using SpriteFactory;

using CharController;

public class stageEdge : MonoBehaviour
{

    public float forcePower = 1;

    private void Start()
    {
        
    }

    /// <summary>
    /// Runs every physics step while the contact lasts, so the impulse repeats for as long as the
    /// flying character stays against the edge.
    /// </summary>
    public void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.GetComponent<MainControl>() != null)
        {
            var sprite = collisionInfo.gameObject.GetComponent<SpriteFactory.Sprite>();

            if (sprite != null && sprite.IsAnimationPlaying("hitfly"))
            {
                // Flips x and z of the other body's velocity and adds a fixed -1 in y. A velocity
                // of (3, y, 4) gives (-3, -1, -4) before normalizing, and zero horizontal velocity
                // gives a straight-down push.
                Vector3 pushDirection = new Vector3(-collisionInfo.rigidbody.velocity.x, -1, -collisionInfo.rigidbody.velocity.z);
                // Normalizing makes the impulse size equal forcePower whatever the incoming speed.
                var force = pushDirection.normalized * forcePower;

                collisionInfo.rigidbody.AddForce(force, ForceMode.Impulse);
            }
        }
    }
}
