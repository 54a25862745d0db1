using UnityEngine;
using CharController;

	public class healBall_s:itemBase
	{
		// Use this for initialization
		void Start ()
		{
			// Small orb: 0.15 of health restored, the weakest of the four.
			itemInfo.hp = 0.15f;
		}		
		// Update is called once per frame
		void Update ()
		{
			
		}
	}
