/*
 * Marks every stage trigger in disableTriggers as already entered, by setting hasEnter on its
 * stageTriggerReporter when startDisableStageTrigger is called.
 */
using UnityEngine;

public class checkpointControl : MonoBehaviour {
    private string saveSectionName;
    public GameObject[] disableTriggers;

    public void startDisableStageTrigger() {
        if (this.disableTriggers.Length > 0)
        {
            for (int i = 0; i < this.disableTriggers.Length; i++)
            {
                this.disableTriggers[i].GetComponent<StageControl.stageTriggerReporter>().hasEnter = true;
            }
        }
    }
}
