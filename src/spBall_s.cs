/*
 * Item whose Start sets itemInfo to 0 HP and 0.15 SP.
 */
using UnityEngine;
using CharController;

public class spBall_s : itemBase {
    void Start () {
		itemInfo.hp = 0f;
		itemInfo.sp = 0.15f;
	}
	
	void Update () {
	
	}
}
