/*
 * Stage controller that chooses the next stage from cache.selectedRoute when leaving (0 gives
 * EndingA, 1 gives EndingB, any other value keeps the current value). For the CastleInside1C data
 * file it turns EndingA into SacrificialAltar before the base transition.
 */
using UnityEngine;
using StageControl;

public class CastleInsideStageControl : mainStageControl {
	public GameObject stageSelectTrigger;
	// Use this for initialization
	public override void Start ()
	{
		Debug.Log("Demo Stage Started.");
		base.Start();
	}

	public override void goToNextStage(GameObject button)
	{
		switch (cache.selectedRoute) {
		case 0://route A
			stageData.nextStageData = "EndingA";
			break;

		case 1://route B
			stageData.nextStageData = "EndingB";
			break;
			
		}

		//kadowaki route
		if (cache.stageDataFile == "CastleInside1C") {
			if(stageData.nextStageData == "EndingA") {
                stageData.nextStageData = "SacrificialAltar";
            }
		}
		


		base.goToNextStage(button);
	}
}
