using UnityEngine;
using CharController;

	public class healBall_ll:itemBase
	{
		// Use this for initialization
		void Start ()
		{
			// Largest orb: 0.75 of health restored, the most of the four healing sizes.
			itemInfo.hp = 0.75f;
		}		
		// Update is called once per frame
		void Update ()
		{
			
		}
	}
