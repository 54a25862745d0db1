/*
 * Shows or greys out one entry in the stage-selection scroll list. At start it copies the
 * displayed stage name into a stageRecordInfo. Each GUI pass then mirrors that record's isEnable
 * flag into the entry: the info objects are shown and the disable overlay hidden, or the other way
 * round. The first two entries, named ItemStage0 and ItemStage1, are always marked enabled.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using CharController;
public class stageScrollViewItem : MonoBehaviour {
    public bool enable = false;
    public GameObject disableTexture;
    public GameObject[] stageInfoObjects;
    public stageRecordInfo stageRecord;

    private GameObject _recordObject;

    // Use this for initialization
    void Start () {
        // The record is created here, so OnGUI skips the record check until Start has run and uses
        // the inspector value of enable until then.
        stageRecord = new stageRecordInfo();
        _recordObject = transform.Find("TMPStageName").gameObject;
        if(_recordObject != null)
        {
            stageRecord.stageName = _recordObject.GetComponent<TMP_Text>().text;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// OnGUI can run several times per frame, so the show and hide state is reapplied on every GUI
    /// event.
    /// </summary>
    void OnGUI()
    {
        if(stageRecord != null)
        {
            // Objects named ItemStage0 and ItemStage1 are forced open whatever the stored record
            // says.
            if(this.gameObject.name == "ItemStage0" || this.gameObject.name == "ItemStage1")
            {
                stageRecord.isEnable = true;
            }
            enable = stageRecord.isEnable;
        }
        if(enable)
        {
            if (stageInfoObjects != null && stageInfoObjects.Length > 0)
            {
                foreach (var o in stageInfoObjects)
                {
                    o.SetActive(true);
                }
            }

            if(disableTexture != null)
            {
                disableTexture.SetActive(false);
            }
        }
        else
        {
            if (stageInfoObjects != null && stageInfoObjects.Length > 0)
            {
                foreach (var o in stageInfoObjects)
                {
                    o.SetActive(false);
                }
            }

            if(disableTexture != null)
            {
                disableTexture.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Linear search of stageInfoObjects by object name; returns the first match, or null when none
    /// matches.
    /// </summary>
    GameObject findObject(string name)
    {
        for(int i = 0; i < this.stageInfoObjects.Length; i++)
        {
            if (name == this.stageInfoObjects[i].name)
            {
                return this.stageInfoObjects[i].gameObject;
            }
        }
        return null;
    }
}
