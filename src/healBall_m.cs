using UnityEngine;
using CharController;

	public class healBall_m:itemBase
	{
		// Use this for initialization
		void Start ()
		{
			// Medium orb: 0.3 of health restored, between the small and large orbs.
			itemInfo.hp = 0.3f;
		}		
		// Update is called once per frame
		void Update ()
		{
			
		}
	}
