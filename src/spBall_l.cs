/*
 * Item whose Start sets itemInfo to 0 HP and 0.50 SP.
 */
using UnityEngine;
using CharController;

public class spBall_l : itemBase {
    void Start () {
		itemInfo.hp = 0f;
		itemInfo.sp = 0.50f;
	}
	
	void Update () {
	
	}
}
