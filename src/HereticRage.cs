/*
 * Timed buff that sets lifeTime, endure and speed before base setup, then removes its own
 * component when the buff ends.
 */
using UnityEngine;

public class HereticRage : BuffBase
{
    public override void Start()
    {
        lifeTime = 15f;
        endure = 100f;
        speed = 1.75f;
        base.Start();
    }

    public override void OnBuffEnd(float destroyDelay = 0f)
    {
        base.OnBuffEnd(destroyDelay);
        if (GetComponent<HereticRage>() != null)
        {
            Destroy(GetComponent<HereticRage>());
        }
    }
}
