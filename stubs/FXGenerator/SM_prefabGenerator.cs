// Stand-in for the effects pack's prefab generator (SM_prefabGenerator): once started it creates
// `count` copies of its objects (taken in turn), one every `interval` seconds, each placed
// `offset` further from this object than the one before, and raises OnCreateObject with each.
using System.Collections;
using UnityEngine;

public class SM_prefabGenerator : MonoBehaviour
{
	public delegate void createObject(GameObject createdObject);
	public event createObject OnCreateObject;

	public GameObject[] prefabs = new GameObject[0];
	public int count = 1;
	public float interval;
	public Vector3 offset;

	IEnumerator Start()
	{
		for (int i = 0; i < count && prefabs.Length > 0; i++)
		{
			if (i > 0 && interval > 0f) yield return new WaitForSeconds(interval);
			GameObject made = (GameObject)Instantiate(prefabs[i % prefabs.Length], transform.position + offset * (i + 1), transform.rotation);
			if (OnCreateObject != null) OnCreateObject(made);
		}
	}
}
