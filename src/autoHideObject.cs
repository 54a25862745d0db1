/*
 * Makes target half transparent while colliders enter this trigger, by rewriting the alpha of its
 * material's _Color.
 */
using UnityEngine;

public class autoHideObject : MonoBehaviour
{
	public GameObject target;

	void OnTriggerEnter(Collider other)
	{
		Debug.Log(transform.parent.gameObject.name + " Trigger enter.");
		
		//修改為半透明
		Color obColor = target.gameObject.GetComponent<Renderer>().material.color;			// 物件的顏色
		obColor.a = 0.5f;
		target.gameObject.GetComponent<Renderer>().material.SetColor("_Color", obColor);
	}

	void OnTriggerExit(Collider other)
	{
		Debug.Log(transform.parent.gameObject.name + " Trigger exit.");

		//修改為不透明
		Color obColor = target.gameObject.GetComponent<Renderer>().material.color;			// 物件的顏色
		// Any single exit restores full opacity, even if other colliders are still inside.
		obColor.a = 1f;
		target.gameObject.GetComponent<Renderer>().material.SetColor("_Color", obColor);
	}
}
