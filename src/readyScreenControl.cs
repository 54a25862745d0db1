/*
 * Drives the stage-select screen. Start reads the cached selection, loads each selected
 * character's JSON save (creating it from the prefab when absent), and shows it in the status
 * window. It also reuses or creates a looping music object, hides the map and wires the stage
 * toggles. Update maps a debounced cancel button to closing the map or the status window. Hovering
 * or clicking a toggle stores its object name in selectedStage. startDemo turns that name into a
 * scene and data file, saves the cache and loads the Loading scene.
 */
using System.Collections.Generic;
using UnityEngine;
using FileHandler;
using CharController;
using UnityEngine.SceneManagement;

/// <summary>
/// Ready screen control. Mainly handling all the UI interaction. and also some of the selection logic.
/// The system will cache the selection data for using it outside the scene.
/// </summary>
public class readyScreenControl : MonoBehaviour
{

    public GameObject statusWindow;
    public GameObject sideMenuPanel;
    public GameObject btnBackToMainMenu;
    public GameObject storyMap;
    public GameObject mapView;
    public GameObject mapViewBackground;
    public GameObject loadingPanel;
    public GameObject music;
    public GameObject btnStart;
    public AudioClip bgMusic;

    public List<CharacterControl> Characters;
    /// <summary>
    /// Filled from disk in Start and written back by startDemo with the chosen stage before the
    /// Loading scene is loaded.
    /// </summary>
    public StageControl.cacheData cache;

    public string selectedStage;
    static Dictionary<string, int> abl;

    /// <summary>
    /// Holds the realtime of the last accepted cancel press. Starting at 0.5, the check realtime
    /// minus 0.5 greater than 0.5 first passes once realtimeSinceStartup exceeds 1.0.
    /// </summary>
    float _cancelKeyTimeStep = 0.5f;
    void Start()
    {
        cache = new StageControl.cacheData();
        // Load returns a new instance that replaces the one just created, which serves only to
        // call Load.
        cache = cache.Load<StageControl.cacheData>();

        Debug.Log("Cache opened. Selected Character: " + cache.selectedCharacter);
        Debug.Log(cache.selectedCharacter + " ready screen start.");
        Characters = new List<CharacterControl>();
        // Only slots 0 to 2 map to a stored character name. Any higher slot up to maxPlayer leaves
        // selected empty and adds nothing, so Characters can hold fewer entries than maxPlayer.
        for (int i = 0; i < cache.maxPlayer; i++)
        {
            CharacterControl C = new CharacterControl();
            string selected = string.Empty;
            switch (i)
            {
                case 0:
                    selected = cache.selectedCharacter;
                    break;
                case 1:
                    selected = cache.selectedCharacter2;
                    break;
                case 2:
                    selected = cache.selectedCharacter3;
                    break;
                default:
                    break;
            }
            if (selected != string.Empty && selected != null)
            {
                C.saveMode = SaveFileMode.text;
                // The result replaces C. A null result is treated as a missing save file and
                // triggers the creation branch below.
                C = C.loadJSON(selected + ".json");

                if (C == null)
                {
                    if (selected != string.Empty)
                    {
                        Debug.Log("Character " + i + " : " + selected + " Save file not found. Creating new data ...");
                        //Load Character Prefab
                        GameObject player = Instantiate(Resources.Load("myPrefabs/" + (selected))) as GameObject;
                        createCharacterData(selected, player, C);
                        C = new CharacterControl();
                        C.saveMode = SaveFileMode.text;
                        C = C.loadJSON(selected + ".json");
                    }
                }
                // Called once per loaded character in slot order, so the last call is for the
                // highest filled slot.
                statusWindow.GetComponent<statusWindows>().refreshStatus(C);
                Characters.Add(C);
            }

        }
        // An existing object named music is reused untouched. Only when none exists is a new one
        // built that loops bgMusic.
        music = GameObject.Find("music");
        if (music == null)
        {
            music = new GameObject();
            music.name = "music";
            music.AddComponent<AudioSource>();
            music.GetComponent<AudioSource>().loop = true;
            music.GetComponent<AudioSource>().clip = bgMusic;
            music.GetComponent<AudioSource>().Play();
        }

        //hide map select for selection.
        mapView.SetActive(false);

        // Wiring uses GetChild, so it works on the map view even though it was just deactivated.
        getStageToggleList();

    }

    void Update()
    {
        // GetButton stays true while held, and realtimeSinceStartup ignores timeScale. Together
        // they limit a held cancel to one action per 0.5 s of real time.
        if ((Rewired.ReInput.players.GetSystemPlayer().GetButton("UICancel") && Time.realtimeSinceStartup - _cancelKeyTimeStep > 0.5f))
        {
            // The story map counts as open at alpha 0.95 or more and takes priority over the
            // status window. The timestamp is only refreshed when one of the two actions actually
            // runs.
            if (storyMap.GetComponent<UIPanel>().alpha >= 0.95f)
            {
                storyControlToggle();
                _cancelKeyTimeStep = Time.realtimeSinceStartup;
            }
            else if (statusWindow.activeInHierarchy)
            {
                statusClose();
                _cancelKeyTimeStep = Time.realtimeSinceStartup;
            }
        }
    }


    /// <summary>
    /// Creates the character data.
    /// </summary>
    public static void createCharacterData(string characterName, GameObject obj, CharacterControl character)
    {
        // Per-level data is read from the character data path under the character's name and
        // passed to setCharacterData with 10.
        dataFileHandler F = new dataFileHandler();
        F.SetFilePath(SaveFilePath.CharacterDataPath);
        Debug.Log("Getting Level data. " + characterName);
        CharacterLevelData[] chLvlData = F.Load<CharacterLevelData[]>(characterName, false);

        string fileName = characterName + ".json";

        // Only Monk, Swordsman and Dwarf are handled. Any other name falls through without saving
        // or destroying obj, and the log line below still runs.
        switch (characterName)
        {
            case "Monk":
                monk C = obj.GetComponent<monk>();
                C.CreateData();
                C.characterData.setCharacterData(chLvlData, 10);
                C.characterData.saveMode = SaveFileMode.text;
                C.characterData.saveJSON(fileName);
                // The instance exists only to generate the data, so it is removed once the JSON is
                // written.
                Destroy(obj);
                break;
            case "Swordsman":
                swordsman S = obj.GetComponent<swordsman>();
                S.CreateData();
                S.characterData.setCharacterData(chLvlData, 10);
                S.characterData.saveMode = SaveFileMode.text;
                S.characterData.saveJSON(fileName);
                Destroy(obj);
                break;
            case "Dwarf":
                dwarf D = obj.GetComponent<dwarf>();
                D.CreateData();
                D.characterData.setCharacterData(chLvlData, 10);
                D.characterData.saveMode = SaveFileMode.text;
                D.characterData.saveJSON(fileName);
                Destroy(obj);
                break;
        }

        Debug.Log("Created save file: " + fileName);
    }

    /// <summary>
    /// Get Level Select objects list for
    /// 1. On_Event binding
    /// 2. keyboard navigation
    /// </summary>
    public void getStageToggleList()
    {
        Transform mapViewList = mapView.transform;
        // The loop starts at 1, so child 0 of the map view is never treated as a stage toggle.
        for (int i = 1; i < mapView.transform.childCount; i++)
        {
            UIToggle ToggleObj = mapViewList.GetChild(i).GetComponent<UIToggle>();
            if (ToggleObj != null && ToggleObj.GetComponent<UIToggle>().enabled)
            {
                Debug.Log("Map toggle: " + ToggleObj.gameObject.name);
                UIEventListener.Get(ToggleObj.gameObject).onClick = StageSelected;
                UIEventListener.Get(ToggleObj.gameObject).onHover = toggleSwitch;


                // Left and right links go only to neighbours whose toggle is enabled. With enabled
                // children 1, 2 and 3, child 2 gets left 1 and right 3, while a disabled neighbour
                // leaves that side unset.
                if (i > 1)
                {
                    if (mapViewList.GetChild(i - 1).GetComponent<UIToggle>().enabled)
                    {
                        mapViewList.GetChild(i).GetComponent<UIKeyNavigation>().onLeft = mapViewList.GetChild(i - 1).gameObject;
                    }
                }
                if (i < mapView.transform.childCount - 1)
                {
                    if (mapViewList.GetChild(i + 1).GetComponent<UIToggle>().enabled)
                    {
                        mapViewList.GetChild(i).GetComponent<UIKeyNavigation>().onRight = mapViewList.GetChild(i + 1).gameObject;
                    }
                }
                // Gives selectedStage a starting value from any toggle already on. If several are
                // on, the highest-indexed one wins.
                if (ToggleObj.GetComponent<UIToggle>().value)
                {
                    selectedStage = ToggleObj.gameObject.name;
                }
                // Confirming on any stage toggle moves focus to the start button.
                mapViewList.GetChild(i).GetComponent<UIKeyNavigation>().onClick = btnStart;
            }

        }
    }

    public void toggleSwitch(GameObject selectedObj, bool value)
    {
        Debug.Log(selectedObj.name + " on hover.");
        UIToggle ToggleObj = selectedObj.GetComponent<UIToggle>();
        if (ToggleObj != null)
        {
            // Hover alone switches the toggle on and changes selectedStage, so pointer or key
            // navigation moves the selection without a click.
            selectedObj.GetComponent<UIToggle>().value = true;
            selectedStage = selectedObj.name;
        }
    }

    /// <summary>
    /// An object being selected.
    /// </summary>
    /// <param name="obj">Object.</param>
    public void StageSelected(GameObject obj)
    {
        if (obj.GetComponent<UIToggle>() != null)
        {
            Debug.Log(obj.name + " Selected.");
            selectedStage = obj.name;
        }
    }

    /// <summary>
    /// Implement btn trigger for UIButton_OnClick in cooperate with UIEventListener
    /// </summary>
    public void startDemo()
    {
        GameObject music = GameObject.Find("music");
        // The menu music object is removed, and changeMusic is set below so the next scene can
        // start its own track.
        DestroyObject(music);

        if (loadingPanel != null)
        {
            storyMap.SetActive(false);
            loadingPanel.SetActive(true);
        }
        cache.changeMusic = true;
        // Toggle names map to a scene in selectedStage and a data file in stageDataFile, usually
        // the same string. cbStage1 uses Ruin with Stage1, cbStage6 uses Test Stage2 with
        // demoStage2, and cbStage9 uses Church with demoStage. Every case clears keepPlayerStatus
        // and saves. An unmatched name saves nothing, so Loading opens with whatever cache was
        // last saved.
        switch (selectedStage)
        {
            case "cbTutorial":
            {
                    string sceneName = "Tutorial";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
                    
                }
                break;
            case "cbStage0":
            {
                    string sceneName = "Stage1-1";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);

                }
                break;
            case "cbStage1":
            {
                    string sceneName = "Ruin";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = "Stage1";
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
                }
                break;
            case "cbStage2":
            {
                    string sceneName = "Stage1-3";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
                    
                }
                break;
            case "cbStage3":
                {
                    string sceneName = "brook";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
                }
                break;
            case "cbStage4":
            {
                    string sceneName = "Village";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
                }
                break;

            case "cbStage5":
            {
                    string sceneName = "Stage1-2";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
                    
                }
                break;


            case "cbStage6":
            {
                    string sceneName = "demoStage2";
                    cache.selectedStage = "Test Stage2";
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
                    
                }
                break;
            case "cbStage7":
            {
                    string sceneName = "Cave";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
                
                }
                break;
            case "cbStage8":
            {
                    string sceneName = "Stage3";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
                }
                break;
            case "cbStage9":
            {
                    string sceneName = "Church";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = "demoStage";
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
					
                }
                break;
            case "cbStage10":
                {
                    string sceneName = "FireVillage";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
					
                }
                break;

            case "cbStage11":
            {
                    string sceneName = "Temple2";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = "Temple2";
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
					
                }
                break;
            case "cbStage12":
                {
                    string sceneName = "Forest";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
					
                }
                break;
            case "cbStage13":
            {
                    string sceneName = "Sewer";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
					
                }
                break;
            case "cbStage14":
            {
                    string sceneName = "CastleJail";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
					
                }
                break;
            case "cbStage15":
            {
                    string sceneName = "Dungeons1";
                    cache.selectedStage = sceneName;
                    cache.stageDataFile = sceneName;
                    cache.keepPlayerStatus = false;
                    cache.Save(false);
					
                }
                break;
        }

        // The actual stage is not loaded here. The Loading scene is opened, and the cache saved
        // above carries the choice.
        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// Returns to the character selection scene.
    /// </summary>
    public void backToMainMenu()
    {
        // iPhone builds return to a different character selection scene from other platforms.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            SceneManager.LoadScene("SelectCharacter");
        }
        else {
            SceneManager.LoadScene("SelectCharacter2");
        }
    }
    
    /// <summary>
    /// Statuses the show.
    /// </summary>
    public void statusShow()
    {
        statusWindow.SetActive(true);
    }

    /// <summary>
    /// Statuses the close.
    /// </summary>
    public void statusClose()
    {
        statusWindow.SetActive(false);
    }

    public void storyMapToggle()
    {
    }
    public void btnBackToggle()
    {
    }

    /// <summary>
    /// Play panel transition.
    /// </summary>
    public void storyControlToggle()
    {
        // Flips the map view and side menu visibility and reverses each tween. Calling it twice
        // returns the screen to its previous layout.
        mapView.SetActive(!mapView.activeInHierarchy);
        sideMenuPanel.SetActive(!sideMenuPanel.activeInHierarchy);
        gameObject.GetComponent<TweenTransform>().Toggle();
        gameObject.GetComponent<UIPlaySound>().Play();
        btnBackToMainMenu.GetComponent<TweenTransform>().Toggle();
        storyMap.GetComponent<TweenAlpha>().Toggle();
        storyMap.GetComponent<storyMapPanel>().toggleControl();
        // The background's alpha tween is toggled whatever its active state.
        if (mapViewBackground!= null) {
            if (mapViewBackground.activeInHierarchy)
            {
                mapViewBackground.GetComponent<TweenAlpha>().Toggle();
            }
            else
            {
                mapViewBackground.GetComponent<TweenAlpha>().Toggle();
            }
        }
    }

    public void campaignClick()
    {
    }

}
