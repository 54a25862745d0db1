using UnityEngine;
using StageControl;

/// <summary>
/// Stage controller for the demo scene; all behaviour comes from mainStageControl.
/// </summary>
public class demoStageControl : StageControl.mainStageControl {

	// Use this for initialization
	void Start () {
		Debug.Log("Demo Stage Started.");
		base.Start ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
