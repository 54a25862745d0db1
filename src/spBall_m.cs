/*
 * Item whose Start sets itemInfo to 0 HP and 0.30 SP.
 */
using UnityEngine;
using CharController;

public class spBall_m : itemBase {
    void Start () {
		itemInfo.hp = 0f;
		itemInfo.sp = 0.30f;
	}
	
	void Update () {
	
	}
}
