/*
 * Spawns pooled splash effects and plays sounds when non-trigger colliders enter this water
 * trigger, placing each splash at the water surface height. Start waits a short delay, then builds
 * pools for the splash prefabs. OnTriggerEnter uses a short-lived list of root names so one root
 * object splashes at most once per checkFrquency window. Characters with a MainControl are
 * subscribed to OnEmitdust while inside, so their dust events make subtle splashes. OnTriggerExit
 * unsubscribes them, and the instance-ID dictionary stops the same character from being subscribed
 * twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharController;

public class WaterSplash : MonoBehaviour {

	public GameObject splash;
	public GameObject subtleSplash;
	public GameObject waterGameObject;

	public AudioClip subtleSound;
	public AudioClip sound;
	public float soundVol = 1.0f;

	public float checkFrquency = 0.3f;

	public Quaternion _startQuaternion;

	public float poolStartDelay = 0.75f;
	public int objectPoolSize = 15;

	public List<string> inWaterObj = new List<string>();

	//用 GetInstanceID 記錄 GameObject 類 物件
	private Dictionary<int, GameObject> _inWaterObjsInstance = new Dictionary<int, GameObject>();

	void Start()
	{
		if(splash)
		{
			_startQuaternion = Quaternion.identity;

			StartCoroutine(createPool(splash, poolStartDelay));

			if(subtleSplash)
			{
				StartCoroutine(createPool(subtleSplash, poolStartDelay));
			}
			
		}
	}

	void Update()
	{
	}

	void OnTriggerEnter(Collider col)
	{
		// Matching is by root name, so separate objects whose roots share a name also share one
		// cooldown.
		var find = inWaterObj.Find(str => str == col.transform.root.name);

		if(find == null)// if not in list
		{
			if (splash != null && !col.isTrigger) 
			{
				// The spawn point keeps the collider's x, snaps y to the water surface and moves z
				// by -0.1.
				var posY = col.transform.position;
				posY.y = waterGameObject.transform.position.y;
				posY.z -= 0.1f;

				PoolManager.instance.ReuseObject(splash, posY, _startQuaternion);

				AudioSource.PlayClipAtPoint(sound, posY, soundVol);

				inWaterObj.Add(col.transform.root.name);
				// With checkFrquency 0.3, a second entry by the same root within 0.3 s is ignored.
				StartCoroutine(removeObjAfter(col.transform.root.name, checkFrquency));

				bomb b = col.gameObject.GetComponent<bomb>();
				if(b){
					b.gameObject.SetActive(false);//將爆彈移除
				}

				MainControl mainControl = col.transform.root.gameObject.GetComponent<MainControl>();
				if(mainControl)//如果人物有受到事件
				{
					//add only one
					if(!_inWaterObjsInstance.ContainsKey(mainControl.GetInstanceID()))
					{

						mainControl.OnEmitdust += Control_OnEmitdust;

						_inWaterObjsInstance.Add(mainControl.GetInstanceID(), mainControl.gameObject);

					}
				}
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.isTrigger) return;

		MainControl mainControl = col.transform.root.gameObject.GetComponent<MainControl>();
		// Remove returns false for an unrecorded ID, so only characters subscribed on entry are
		// unsubscribed.
		if(mainControl && _inWaterObjsInstance.Remove(mainControl.GetInstanceID()))
		{
			mainControl.OnEmitdust -= Control_OnEmitdust;
		}
	}

	void Control_OnEmitdust (GameObject control, Vector3 position)
	{
		var posY = position;
		posY.y = waterGameObject.transform.position.y;
		posY.z -= 0.1f;

		if(subtleSplash){

			PoolManager.instance.ReuseObject(subtleSplash, posY, _startQuaternion);

		}

		if(subtleSound) {
			AudioSource.PlayClipAtPoint(subtleSound, posY, soundVol);
		}
	}

	IEnumerator createPool(GameObject poolObj, float t)
	{
		// With the default poolStartDelay, pool creation runs 0.75 s after Start.
		yield return new WaitForSeconds(t);

		//對物件池重新定義一次
		PoolManager.instance.CreatePool(poolObj, objectPoolSize);
	}

	IEnumerator removeObjAfter(string name, float t)
	{
		yield return new WaitForSeconds(t);
		inWaterObj.Remove(name);
	}


}
