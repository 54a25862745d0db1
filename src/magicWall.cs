/*
 * Fades a light in, runs the base collider and effect cycle, then fades the light out and
 * deactivates or destroys prefab. OnEnable disables all colliders and starts StartActiveMagic,
 * which starts the cycle at full light and hands over to EndLight after
 * attackData.createObjectColliderDuration seconds.
 */
using UnityEngine;
using System.Collections;

//
public class magicWall : flyingAttackObject
{
    public GameObject prefab;
    public GameObject firelight;
    public float startTime;
    public float endTime;
    public float endLightTime = -1f;
    //
    public float lightIntensity = 8f;
    public bool deactiveOnly = true;

    public override void OnEnable()
    {
        // A negative endLightTime means "use endTime". The field keeps that value afterwards, so
        // later enables reuse it.
        if (endLightTime < 0f)
        {
            endLightTime = endTime;
        }
        disableAllCollider();
        StartCoroutine(StartActiveMagic());
    }

    public override void OnTriggerEnter(Collider data)
    {
        base.OnTriggerEnter(data);
    }

    IEnumerator StartActiveMagic()
    {
        float t = 0f;
        float curIntensity = 0f;
        //
        while (t < startTime)
        {
            // With a startTime of 0 this loop never runs, so there is no division by zero and the
            // light jumps straight to full intensity.
            curIntensity = Mathf.Lerp(0,lightIntensity,t/startTime);
            if(firelight != null)
                firelight.GetComponent<Light>().intensity = curIntensity;
            //
            t+=Time.deltaTime;
            yield return null;
        }
        //
        if (firelight != null)
            firelight.GetComponent<Light>().intensity = lightIntensity;
        //
        StartCoroutine(StartColliderAndEffectCycle(endTime));
        //
        yield return new WaitForSeconds(attackData.createObjectColliderDuration);
        StartCoroutine(EndLight());
    }

    IEnumerator EndLight()
    {
        float t = 0f;
        float curIntensity = lightIntensity;
        //
        Component[] childsParticle = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particle in childsParticle)
        {
            particle.Stop();
        }
        //
        while (t < endLightTime)
        {
            if (firelight != null)
            {
                curIntensity = Mathf.Lerp(lightIntensity, 0, t / endLightTime);
                firelight.GetComponent<Light>().intensity = curIntensity;
            }
            t += Time.deltaTime;
            yield return null;
        }

        // When the fade is shorter than endTime, the rest is waited out. With endTime 2 and
        // endLightTime 1.5, the light fades over 1.5 s and prefab goes away 0.5 s later.
        if (endLightTime != endTime && endTime > endLightTime)
        {
            yield return new WaitForSeconds(endTime - endLightTime);
        }

        if (deactiveOnly)
        {
            prefab.SetActive(false);
        }
        else
        {
            Destroy(prefab);
        }
    }
}
