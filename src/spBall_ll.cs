/*
 * Item whose Start sets itemInfo to 0 HP and 0.75 SP.
 */
using UnityEngine;
using CharController;

public class spBall_ll : itemBase {
    void Start () {
		itemInfo.hp = 0f;
		itemInfo.sp = 0.75f;
	}
	
	void Update () {
	
	}
}
