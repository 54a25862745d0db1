/*
 * Stage controller that logs a start message, runs the base start-up, and passes section loads to
 * the base while dropping the trigger-enter flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using StageControl;

public class BattlefieldStageControl : mainStageControl {
	public GameObject stageSelectTrigger;

	public override void Start ()
	{
		Debug.Log("Demo Stage Started.");
		base.Start();
	}

	public override IEnumerator loadSection(string sectionName, bool isTriggerEnter = false)
	{
		return base.loadSection(sectionName);
	}
}
