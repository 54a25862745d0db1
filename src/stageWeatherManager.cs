/*
 * Starts rain and optional thunder the first time anything enters this trigger. The sun light is
 * tweened down to the rain level. After rainDelay the rain effect is moved to the camera and
 * parented to it, the environment sound starts, and the weather system can be flagged as raining.
 * With thunder enabled, an endless coroutine repeatedly waits a random interval, flashes the sun
 * light several times and plays a random thunder clip after a further random delay. iTween drives
 * every light change by calling UpdateLightValue by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using StageControl;

public class stageWeatherManager : MonoBehaviour
{
    /// <summary>
    /// Latches after the first entry so later entries do not restart the tweens or coroutines.
    /// </summary>
    protected bool _hasTrigger = false;

    public GameObject mainCam;
    public GameObject rainEffect;
    public AudioClip enviromentSound;
    public Light sunLight;
    public bool hasThunderStorm = false;
    public DynamicWeather.WeatherManager weatherManager;
    public bool setObjectWet = false;

    [UnityEngine.SerializeField]
    public ThunderSoundInfo[] thunder;

    public float rainingLightIntensity = 1.0F;//rain light level
    public float tweenTime = 0.7f;
    public float rainDelay = 1.0f;

    public int thunderLightCount = 2;

    public float lightingIntensity = 6.0F;//thunder level light
    public float lightCountDelay = 0.1f;
    public float startTweenTime = 0.25f;
    public float holdTweenTime = 0.2f;
    public float endTweenTime = 0.1f;
    public float minRandomPeriodTime = 8f;
    public float maxRandomPeriodTime = 12f;
    public float minRandomThunderSound = 1.2f;
    public float maxRandomThunderSound = 2.7f;

    public Vector3 offSet = Vector3.zero;

    [UnityEngine.SerializeField]
    public List<GameObject> weatherObjects = new List<GameObject>();

#region START WEATHER!!! IN THIS FUNCTION.
    /// <summary>
    /// Any collider counts, not only players, so the first object to enter starts the weather.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!_hasTrigger)
        {
            tweenLight();
            StartCoroutine(startWeather(rainDelay));
            if (hasThunderStorm)
            {
                StartCoroutine(thunderLoop());
            }
        }
        _hasTrigger = true;
    }
#endregion

#region TWEEN AND UPDATE LIGHT VALUE.
    void tweenLight()
    {
        if(sunLight != null)
        {
            // iTween passes each tweened value to the method named by "onupdate" on this object,
            // which is UpdateLightValue.
            iTween.ValueTo(gameObject, iTween.Hash("from", sunLight.intensity, "to", rainingLightIntensity, "time", tweenTime, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLightValue"));
        }
        else
        {
            Debug.LogError("Stage Weather Manager Error: Sun Light is null!");
        }
    }

    /// <summary>
    /// Disables earlier weather objects so only the newly added rain effect stays active.
    /// </summary>
    void deActivateOldObjects()
    {
        if(weatherObjects.Count > 0)
        {
            foreach(var o in weatherObjects)
            {
                o.SetActive(false);
            }
        }
    }

    public void UpdateLightValue(float val)
    {
        this.sunLight.intensity = val;
    }
#endregion

#region TWEEN LOOP.
    //start rain.
    IEnumerator startWeather(float delay)
    {
        yield return new WaitForSeconds(delay);
        if(rainEffect != null)
        {
            deActivateOldObjects();
            // Takes x from the camera plus offSet.x but keeps the effect's own y and z shifted by
            // the offset. Parenting to the camera afterwards makes the rain follow it.
            rainEffect.transform.position = new Vector3(mainCam.transform.position.x + offSet.x, rainEffect.transform.position.y + offSet.y, rainEffect.transform.position.z + offSet.z);
            rainEffect.transform.parent = mainCam.transform;
            rainEffect.SetActive(true);
            // Recording the effect lets a later trigger's deActivateOldObjects turn it off.
            weatherObjects.Add(rainEffect);
        }

        if(enviromentSound != null)
        {
            AudioSource envS = mainCam.GetComponent<CameraControl>().getEnvironmentSource();
            envS.clip = enviromentSound;
            envS.Play();
        }

        if(setObjectWet && weatherManager != null)
        {
            weatherManager.isRaining = true;
        }
    }

    //start thunder.
    IEnumerator thunderLoop()
    {
        while (true)
        {
            // Unity's float Random.Range includes both ends, so the gap between bursts is 8 to 12
            // seconds by default.
            float periodTime = Random.Range(minRandomPeriodTime, maxRandomPeriodTime);
            yield return new WaitForSeconds(periodTime);
            // Each flash ramps up over startTweenTime, holds, ramps down over endTweenTime and
            // pauses. With defaults a flash lasts 0.25 + 0.2 + 0.1 + 0.1 = 0.65 seconds, so two
            // flashes take 1.3 seconds.
            for (int i = 1; i <= thunderLightCount; i++)
            {
                // The ramp starts from the light's current intensity, so a flash that begins
                // mid-tween does not jump.
                iTween.ValueTo(this.gameObject, iTween.Hash("from", sunLight.intensity, "to", lightingIntensity, "time", startTweenTime, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLightValue"));
                // Waiting start plus hold lets the up-ramp finish and keeps the peak for about
                // holdTweenTime before the down-ramp.
                yield return new WaitForSeconds(startTweenTime + holdTweenTime);
                iTween.ValueTo(this.gameObject, iTween.Hash("from", sunLight.intensity, "to", rainingLightIntensity, "time", endTweenTime, "easetype", iTween.EaseType.linear, "onupdate", "UpdateLightValue"));
                yield return new WaitForSeconds(endTweenTime);
                yield return new WaitForSeconds(lightCountDelay);
            }

            if(thunder.Length > 0)
            {
                float thunderDelay = Random.Range(minRandomThunderSound, maxRandomThunderSound);
                // The integer Random.Range excludes the upper bound, so the index is always within
                // thunder.
                int thunderRandomIdx = Random.Range(0, thunder.Length);
                // The sound comes after the flashes, delayed 1.2 to 2.7 seconds by default.
                yield return new WaitForSeconds(thunderDelay);
                this.mainCam.GetComponent<CameraControl>().playClip(thunder[thunderRandomIdx].thunderSound, thunder[thunderRandomIdx].volume);
            }
        }
    }
#endregion
#region THUNDER.
    [System.Serializable]
    public class ThunderSoundInfo
    {
        [UnityEngine.SerializeField]
        public AudioClip thunderSound;
        [UnityEngine.SerializeField]
        public float volume;
    }
#endregion
}
