/*
 * Kills any character whose collider enters this trigger by setting hp to -1, knocking it down and
 * popping it upward. The collider's name is remembered for checkPeriod seconds so repeat entries
 * are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CharController;

public class dieZone : MonoBehaviour {

	public List<string> enterObj=new List<string>();
	public float checkPeriod=0.5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col){
		if (col!=null) {
			MainControl tmpCtrl = col.gameObject.transform.root.gameObject.GetComponent<MainControl>();
			// Matching is by collider object name, so two objects sharing a name block each other
			// within the window.
			if (tmpCtrl!=null&&!findHasHit(col.gameObject.name)&&!tmpCtrl.hasDied) {
				tmpCtrl.characterData.hp=-1;
				tmpCtrl.hitDown();
				tmpCtrl.Rigidbody.AddForce(new Vector3(0,9,0),ForceMode.Impulse);
				enterObj.Add(col.gameObject.name);
				StartCoroutine(removeObjAfter(col.gameObject.name,checkPeriod));
			}
		}
	}
	bool findHasHit(string value){
		for (int n=0;n<enterObj.Count;n++) {
			if (enterObj[n]==value) {
				return true;
			}
		}
		return false;
	}
	IEnumerator removeObjAfter(string value,float f){
		yield return new WaitForSeconds(f);
		enterObj.Remove(value);
	}
}
