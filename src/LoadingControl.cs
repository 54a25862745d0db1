/*
 * Runs once in Start: loads the text-mode "Tips" data from the story data path and the cache
 * holding the selected character, stage and keep-status flag. It shows one random tip from the
 * first section as a localized string in tipsText. It then gives that cache to the
 * LoadingScreenManager on LoadingManager and starts its LoadAsync for the selected stage as a
 * coroutine owned by this component.
 */
using UnityEngine;
using TMPro;
using StageControl;
using CharController;
using I2.Loc;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LoadingControl : MonoBehaviour
{
    [SerializeField] public TMP_Text tipsText;
    

    public GameObject LoadingManager;

    private cacheData cache;
    private LoadingScreenManager _manager;
    private storyDataControl _tipsControl;
    private int _tipsIdx;


    // Start is called before the first frame update
    void Start()
    {
        

        //線獲取 tips 用的情報
        _tipsControl = new storyDataControl();
        _tipsControl.SetFilePath(FileHandler.SaveFilePath.StoryDataPath);
        _tipsControl.saveFileMode = SaveFileMode.text;
        _tipsControl = _tipsControl.Load<storyDataControl>("Tips", false);

        //獲取跳轉目標
        cache = new cacheData();
        cache = cache.Load<cacheData>();
        Debug.Log("Loaded cache file: " + cache.selectedCharacter + ", stage " + cache.selectedStage + ", keepStatus " + cache.keepPlayerStatus);

        //取用隨機Tips內容
        if (_tipsControl != null) _tipsIdx = Random.Range(0, _tipsControl.sections[0].storyDetails.Count);

        if (_tipsControl != null)
        {
            if (tipsText != null)
            {
                // Random.Range with int arguments excludes its upper bound, so with 4 tips in the
                // first section the index falls in 0 to 3.
                tipsText.SetText(LocalizationManager.GetTranslation(_tipsControl.sections[0].storyDetails[_tipsIdx].termID));
            }
        }
        else Debug.LogError("Error! cannot load resource file tips: ");

        if (LoadingManager != null)
        {
            _manager = LoadingManager.GetComponent<LoadingScreenManager>();
            if (_manager != null)
            {
                // The cache is handed over before LoadAsync starts. The coroutine belongs to this
                // component, so it stops if this GameObject is deactivated or destroyed.
                _manager.cache = cache;
                StartCoroutine(_manager.LoadAsync(cache.selectedStage));
            }

        }
        else return;
    }

   



    // Update is called once per frame
    void Update()
    {
    }

    
}
