using UnityEngine;
using CharController;

	public class healBall_l:itemBase
	{
		// Use this for initialization
		void Start ()
		{
			// Large orb: 0.5 of health restored. Sizes from small to largest are 0.15, 0.3, 0.5
			// and 0.75.
			itemInfo.hp = 0.5f;
		}
		
		// Update is called once per frame
		void Update ()
		{
			
		}
	}
