using UnityEngine;
using CharController;
//
public class lpPotion :itemBase
{
	// Use this for initialization
    public override void Start()
    {
        // Picking this item restores one life point.
        itemInfo.lp = 1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
