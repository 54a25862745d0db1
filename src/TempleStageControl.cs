/*
 * Stage controller for route selection. Loading StageSelect shows the selection trigger, and shows
 * the route C trigger only when save data marks routes A and B complete. Loading Stage7a, 7b or 7c
 * records the chosen route and the next stage before the base load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using StageControl;

public class TempleStageControl : mainStageControl {
	public GameObject stageSelectTrigger;
    public GameObject routeCTrigger;


    // Use this for initialization
    public override void Start ()
	{
		Debug.Log("Demo Stage Started.");
		// Hidden at start so it appears only when the StageSelect section loads.
		stageSelectTrigger.SetActive(false);
		base.Start();
	}

	public override  IEnumerator loadSection(string sectionName, bool isTriggerEnter = false)
	{
        //是選關
		if (sectionName == "StageSelect") {
			if (stageSelectTrigger != null) {
				stageSelectTrigger.SetActive(true);
			} else {
				Debug.LogError("StageSelectTrigger is null !!!");
			}

            //若破關A && B 則開啟此關卡，否與隱藏
            if(routeCTrigger != null)
            {
                if(save.CompleteRouteA && save.CompleteRouteB)
                {
                    routeCTrigger.SetActive(true);
                }
                else
                {
                    routeCTrigger.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("Route C Trigger is null !!!");
            }
		}

		// Route sections store the next stage and a route index (0, 1 or 2) in
		// cache.selectedRoute, the value CastleInsideStageControl later switches on to pick an
		// ending.
		switch (sectionName) {
		case "Stage7a":     //福井線
			stageData.nextStageData		= "Dungeons1";
			stageData.nextStageName		= "Dungeons1";
			cache.selectedRoute	= 0;
			break;
			
		case "Stage7b":     //大阪線
			stageData.nextStageData		= "Forest";
			stageData.nextStageName		= "Forest";
			cache.selectedRoute = 1;
			break;

		case "Stage7c":     //島根線
            //cause1 : 大型事件導入 & kadowaki伏筆
			stageData.nextStageData		= "StoryScene7C";
			stageData.nextStageName		= "StoryScene";
			cache.selectedRoute	= 2;
			break;

		default:
			// Any other section, StageSelect included, returns the base load directly without
			// starting koClear.
			return base.loadSection(sectionName);

		}

		// Only the three route sections reach this point; koClear starts as its own coroutine with
		// 0.35 and the current gameSpeed, then the base load coroutine is returned to the caller.
		StartCoroutine( koClear( 0.35f, gameSpeed ) );
		
		return base.loadSection(sectionName);
	}
}
