/*
 * Runs one stage scene from load to result. Start reads the cached session, the save file and the
 * stage data, spawns up to maxPlayer players at start points or checkpoint positions, builds one
 * input controller per player, finds and hides the menu UI, sets audio and camera, then starts
 * StartStage. Play moves section by section: loadSection picks a StageSection, moves the stage
 * edges, shows story and starts spawnEnemy, while the stageCheck loop polls for cleared sections,
 * dead players and stuck objects. That loop then loads the next section or scene, or starts
 * koClear or stageFail. The cache carries state to the next scene and save keeps records; the
 * static instance property lets other code reach this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using CharController;
using System.Linq;
using Rewired.Integration.UnityUI;
using I2.Loc;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using FileHandler;
using Rewired;
using SpriteFactory;
using Rewired.UI.ControlMapper;

namespace StageControl
{
	[AddComponentMenu("BelsaNor/Main Stage Controller")]
    public class mainStageControl : MonoBehaviour
    {
        /// <summary>
        /// Time.timeScale used during normal play. Start overwrites the Inspector value with 1.5;
        /// unPauseGame, koClear and quitGame restore it; OnGUI and koClear divide elapsed Time.time
        /// by it to report game time.
        /// </summary>
        public float gameSpeed = 1f;
        /// <summary>
        /// Seconds rePositionTarget waits before it checks a stuck object a second time. Start sets
        /// it to 3.
        /// </summary>
        public float checkStatusTime = 5.0f;
        /// <summary>
        /// Number of player slots Start tries to fill and number of status bars and combo labels it
        /// looks up. Awake sets it to 3 only when it has to create the input manager.
        /// </summary>
        static public int maxPlayer = 3;
        public CameraControl mainCamera;
        public cacheData cache;
        public CharController.saveData save;

        /// <summary>
        /// Starts as fail. koClear sets clear and stageFail sets fail; goToResult and goToNextStage
        /// read it to choose full or one-third experience.
        /// </summary>
        public StageEndType endType = StageEndType.fail;
        
        /// <summary>
        /// Active left edge object. setEdge hides the previous one before it assigns a new one.
        /// saveCheckPoint stores its name under "leftEdge/" so a resume can find it again.
        /// </summary>
        public GameObject StageLeftEdge;
        /// <summary>
        /// Active right edge object, handled like StageLeftEdge; checkAndDisableEdge compares the
        /// right group's children against its x position.
        /// </summary>
        public GameObject StageRightEdge;

        /// <summary>
        /// Child "rightEdge" of this object, found in Start. StartStage hides its direct children,
        /// and setEdge shows one of them at a time.
        /// </summary>
        public GameObject StageRightEdgeGroup;
        public GameObject StageLeftEdgeGroup;

        /// <summary>
        /// Child of the camera. isObjectStuck treats a player left of it, or right of
        /// playerWallRight, as stuck.
        /// </summary>
        public GameObject playerWallLeft;
        public GameObject playerWallRight;

        public GameObject inputManager;
        /// <summary>
        /// Player GameObjects in spawn order. initController builds playersControl and
        /// playersController from this list in the same order, so index i refers to the same player
        /// in all three lists.
        /// </summary>
        public List<GameObject> players;
        /// <summary>
        /// player components of the spawned players. Their playerId is the slot number, which can
        /// differ from the list index when a slot was empty.
        /// </summary>
        public List<player> playersControl;
        public List<playerController> playersController;

        public GameObject playersStartPoint;
        public GameObject p2StartPoint;
        public GameObject p3StartPoint;
        
        public GameObject poolManager;
        public GameObject checkpointControl;

        /// <summary>
        /// Replaced in Start by the object that Load reads from cache.stageDataFile.
        /// </summary>
        public StageDataControl stageData = new StageDataControl();
        public Rewired.Player systemPlayer;
        public menuScript gameSettings;
        /// <summary>
        /// Lives given to each player on a new game, applied in PlayerAfterStart together with
        /// maxGameLP. Start sets 2 and 5.
        /// </summary>
        public int newGameLP = 2;
        public int maxGameLP = 9;
        public int itemPoolSize = 3;

        /// <summary>
        /// Summed in killEnemy and written to cache.expGain when the stage ends, in full on clear
        /// or divided by three on fail.
        /// </summary>
        public int totalExpGain;
        public int totalMoneyGain;
        public int totalKill;
        /// <summary>
        /// When false, stageCheck skips all section, death and stuck checks but still runs the
        /// joystick check.
        /// </summary>
        public bool enableStageChecking = true;
        public storyDataControl storyControl = new storyDataControl();

        // UI Control
        public static int hitTween;
        /// <summary>
        /// When true, pauseGame leaves Time.timeScale unchanged.
        /// </summary>
        public bool networkGame;
        public bool useProCamera = false;
        public bool showDebug = false;
        public List<statusPanel> statusPanel;

        public GameObject pauseMenu;
        public GameObject gameMenu;
        public GameObject clearMenu;
        public GameObject uiMessageBox;

        public GameObject btnShowGameMenu;
        public GameObject lblGo;
        public List<GameObject> lblHits;
        public List<GameObject> lblHitsValue;
        public GameObject lblDamage;
        public GameObject lblFPS;

        public GameObject storyContent;
        public GameObject dialogueTop;
        public GameObject dialogueBottom;
        public screenFader ScreenFader;
        public float stageCheckPeriod = 3.0f;
        public GameObject[] objectsDisableOnNS;

        public UIRoot uiroot;
        public AudioSource mainAudio;
        public AudioSource musicAudio;
        public AudioSource environmentAudio;

        public StageSection currentSection;
        public storyDataSection currentStoryData;
        protected RuntimePlatform runPlatform;
        public List<GameObject> itemList;
        public List<GameObject> resourcesQueue;
        public List<AudioClip> bgMusicList = new List<AudioClip>();
        public List<GameObject> inScenesEnemies;
        public List<GameObject> inScenesAllies;
        /// <summary>
        /// Enemy entries that stageCheck respawns when only targets remain. loadSection fills it,
        /// and stageCheck empties it once all targets are dead.
        /// </summary>
        public List<spawnData> loopSpawnDatas;
        public List<spawnData> loopAlliesDatas;
        /// <summary>
        /// Names of spawned target enemies. Targets are matched to inScenesEnemies by GameObject
        /// name, so spawnEnemy appends _serialId to keep names unique.
        /// </summary>
        public List<string> inScenesTargets;
        public List<string> inScenesAlliesTarget;
        public List<CharController.EnemyAI1> enemyData = new List<CharController.EnemyAI1>();
        public static GameObject areaAttackRange;

        /// <summary>
        /// Real time of the last accepted start button press. OnGUI ignores start and cancel input
        /// until 0.5 s of real time has passed since then.
        /// </summary>
        float _menuTimeStep = 0.5f;
        bool _fadingOutAudio;
        /// <summary>
        /// Set by koClear and stageFail. It ends the stageCheck loop, makes koClear run only once
        /// and makes spawnEnemy spawn nothing.
        /// </summary>
        bool _stageClear = false;
        /// <summary>
        /// True while a pausing bottom dialogue runs. stageCheck and FadeOutToScene wait on it, and
        /// koClear waits on it after an end story.
        /// </summary>
        bool _showingStory = false;
        /// <summary>
        /// True while the current dialogue line waits for a click; OnStoryDialogueClick clears it
        /// to move to the next line.
        /// </summary>
        bool _showingStorySection = false;
        /// <summary>
        /// Set by the start button while the bottom dialogue is open. StartStoryShow then runs
        /// through the remaining lines without waiting.
        /// </summary>
        bool _showingStorySkip = false;
        /// <summary>
        /// True from the start of loadSection until its spawning is done. While set, stageCheck and
        /// AttackHit do not judge the section cleared.
        /// </summary>
        bool _loadingSection = false;
        bool _showDamage;
        bool _showDebugInfo;
        bool _fadingOutClear;
        bool _disableUIStart;
        /// <summary>
        /// Handles of the running enemy and ally spawn coroutines. A null handle means none is
        /// running; spawnEnemy sets its handle back to null when it ends so the next spawn can
        /// start.
        /// </summary>
        Coroutine _loopDataSpawning;
        Coroutine _loopAlliesDataSpawning;
        /// <summary>
        /// Handle of the running removeAllPlayersBuff. loadNextScene and koClear share one run
        /// through it.
        /// </summary>
        Coroutine _playersBuffRemoving;
        energyBarInfo _playersHP;
        energyBarInfo _playersSP;
        energyBarInfo _playersEP;
        energyBarInfo _bossHP;
        /// <summary>
        /// Time.time when play started. Together with _totalGameTime, carried over from the cache,
        /// it gives the game time across scenes.
        /// </summary>
        static float _gameStartTime;
        static float _totalGameTime;
        /// <summary>
        /// Boss HP total from the previous OnGUI call. A change restarts the damage timer on the
        /// boss bar.
        /// </summary>
        static float _compareHP;
        static float _compareBossHP;
        static Vector3 _cameraStartPos;
        /// <summary>
        /// Counter appended to each spawned enemy or ally name so the names stay unique; spawnEnemy
        /// raises it after each spawn.
        /// </summary>
        int _serialId = 0;
        int _alliesId = 0;
        GameObject _saveProgress;
        string _previousLoadedSectionName = string.Empty;

        /// <summary>
        /// Lazy singleton. The first read searches the scene for the component and caches it in
        /// _instance, so static helpers such as setControllerVibrate and FadingAudio can reach the
        /// scene's controller.
        /// </summary>
        public static mainStageControl instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<mainStageControl>();
                }
                return _instance;
            }
        }
        private SteamStatsAndAchievements SteamAchievements;
        private static mainStageControl _instance;

        /// <summary>
        /// Finds the scene's input manager object by name, or creates one from Resources and gives
        /// it the same name, so a later scene finds it by that name.
        /// </summary>
        void Awake()
        {
            inputManager = GameObject.Find("Rewired Input Manager");
            if (inputManager == null)
            {
                inputManager = Instantiate(Resources.Load("InputManager/Rewired Input Manager")) as GameObject;
                inputManager.name = "Rewired Input Manager";

                maxPlayer = 3;
            }
        }
        // Use this for initialization
        public virtual void Start()
        {
            // These values replace whatever the Inspector holds, so changing them there has no
            // effect.
            gameSpeed = 1.5f;
            checkStatusTime = 3.0f;
            newGameLP = 2;
            maxGameLP = 5;
            itemPoolSize = 3;
            showDebug = false;

            // The cache holds the session passed between scenes: selected characters, stage file,
            // checkpoint data and player status. Load replaces the empty instance with the one
            // read from disk.
            cache = new cacheData();

            cache = cache.Load<cacheData>();
            // Both cache and save raise OnSave on each write, and the handler shows the saving
            // indicator for one second.
            cache.OnSave += Cache_OnSave;
            UnityEngine.Debug.Log("Loaded cache file: " + cache.selectedCharacter + ", stage " + cache.selectedStage
                + ", keepStatus " + cache.keepPlayerStatus);

            _serialId = 0;
            _alliesId = 0;
            save = new CharController.saveData();
            save = save.Load<CharController.saveData>();
            save.OnSave += Cache_OnSave;
            UnityEngine.Debug.Log("Loaded save file: " + save.OpenFileName);

            // The stage file name comes from the cache, so the scene that wrote
            // cache.stageDataFile decides which stage this scene runs.
            stageData.SetFilePath(SaveFilePath.StageDataPath);
            stageData = stageData.Load<StageDataControl>(cache.stageDataFile, false);
            stageData.initData();

            StageRightEdgeGroup = transform.Find("rightEdge").gameObject;
            StageLeftEdgeGroup = transform.Find("leftEdge").gameObject;

            // Marks this stage as unlocked in the save record on first entry and writes the save
            // only when the flag changes.
            if (!save.StageRecordInfo[stageData.stageName].isEnable)
            {
                save.StageRecordInfo[stageData.stageName].isEnable = true;
                save.Save();
            }

            // Creates a new PoolManager object each time Start runs.
            poolManager = new GameObject();
            poolManager.AddComponent<PoolManager>();
            poolManager.name = "PoolManager";

            playersStartPoint = GameObject.Find("playerStartPoint");
            p2StartPoint = GameObject.Find("playerStartPoint2");
            p3StartPoint = GameObject.Find("playerStartPoint3");
            
            // The on-screen joystick canvas is shown only on iPhone. initController makes the same
            // platform choice for control mode and the menu button.
            GameObject joystickCanvas = GameObject.Find("joystickControlsCanvas");
            if (joystickCanvas != null)
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.IPhonePlayer:
                        joystickCanvas.SetActive(true);
                        break;
                    default:
                        joystickCanvas.SetActive(false);
                        break;
                }
            }

            // Players are spawned only when the Inspector list is empty. Slot i uses
            // cache.selectedCharacter, selectedCharacter2 or selectedCharacter3.
            if (players.Count == 0)
            {
                players = new List<GameObject>();
                for (int i = 0; i < maxPlayer; i++)
                {
                    string selectedPlayer;
                    GameObject tmpYLayer;
                    GameObject tmpPlayer;
                    GameObject tmpPosition;

                    // On a checkpoint resume each slot spawns at the position saved in the cache,
                    // through a new empty GameObject that holds the position. Otherwise it spawns
                    // at the scene's start point objects.
                    if (cache.isCheckPoint)
                    {
                        tmpPosition = new GameObject();
                        switch (i)
                        {
                            case 0:
                                selectedPlayer = cache.selectedCharacter;
                                tmpPosition.transform.position = cache.p1Position;
                                break;
                            case 1:
                                selectedPlayer = cache.selectedCharacter2;
                                tmpPosition.transform.position = cache.p2Position;
                                break;
                            case 2:
                                selectedPlayer = cache.selectedCharacter3;
                                tmpPosition.transform.position = cache.p3Position;
                                break;
                            default:
                                selectedPlayer = cache.selectedCharacter;
                                tmpPosition.transform.position = cache.p1Position;
                                break;
                        }
                    }
                    else
                    {
                        switch (i)
                        {
                            case 0:
                                selectedPlayer = cache.selectedCharacter;
                                tmpPosition = playersStartPoint;
                                break;
                            case 1:
                                selectedPlayer = cache.selectedCharacter2;
                                tmpPosition = p2StartPoint;
                                break;
                            case 2:
                                selectedPlayer = cache.selectedCharacter3;
                                tmpPosition = p3StartPoint;
                                break;
                            default:
                                selectedPlayer = cache.selectedCharacter;
                                tmpPosition = playersStartPoint;
                                break;
                        }
                    }

                    // A slot with no selected character is skipped, so players can hold fewer than
                    // maxPlayer entries. For example, with only selectedCharacter set, players
                    // holds one object with playerId 0.
                    if (selectedPlayer != null && selectedPlayer != string.Empty)
                    {
                        // The prefab path is "myPrefabs/" plus the cached character name. A light
                        // prefab is added as a child only when the stage data asks for it.
                        tmpPlayer = Instantiate(Resources.Load("myPrefabs/" + selectedPlayer), tmpPosition.transform.position, Quaternion.identity) as GameObject;
                        if (stageData.enablePlayerLight)
                        {
                            Vector3 vOffset = new Vector3(0f, 0.3f, -.35f);
                            GameObject light = Instantiate(Resources.Load("myPrefabs/CharLight"), tmpPlayer.transform.position + vOffset, Quaternion.identity) as GameObject;
                            light.transform.SetParent(tmpPlayer.transform);
                        }

                        // playerId is the slot number. The events let this controller load player
                        // data after the player's own start, flash the screen on special attacks
                        // and handle knockouts.
                        tmpPlayer.GetComponent<player>().playerId = i;
                        tmpPlayer.GetComponent<player>().AfterStart += PlayerAfterStart;
                        tmpPlayer.GetComponent<player>().SPAttackStart += StartSP;
                        tmpPlayer.GetComponent<player>().playerKO += PlayerKO;
                        players.Add(tmpPlayer);
                    }
                }
            }

            // Static event raised for every attack hit. AttackHit uses it for camera shake, damage
            // labels, edge bounce and the clear check.
            MainControl.attackHitTarget += AttackHit;

            // An empty storyFileName means no story. Otherwise the localized content prefab is
            // instantiated and the story sections are read as text from the story data path.
            if (stageData.storyFileName != string.Empty)
            {
                UnityEngine.Debug.Log("Load localize content file: StoryData/" + stageData.storyLocSource + " and " + stageData.storyFileName);
                storyContent = Instantiate(Resources.Load<GameObject>("StoryData/" + stageData.storyLocSource));
                storyControl.saveFileMode = SaveFileMode.text;
                storyControl.SetFilePath(SaveFilePath.StoryDataPath);
                storyControl = storyControl.Load<storyDataControl>(stageData.storyFileName, false);
                storyControl.initData();
            }

            // Camera settings come from the stage data. players[0] must exist here because it
            // becomes the camera target.
            Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
            Camera.main.GetComponent<Camera>().nearClipPlane = stageData.camNearClip;
            mainCamera = Camera.main.GetComponent<CameraControl>();
            mainCamera.target = players[0];

            mainCamera.yRotation = stageData.camYRotation;
            mainCamera.setYRotation();
            // A zero in the stage data leaves the camera's own minimum and maximum Z in place.
            if (stageData.camMinZPos != 0)
            {
                mainCamera.minZPos = stageData.camMinZPos;
            }
            if (stageData.camMaxZPos != 0)
            {
                mainCamera.maxZPos = stageData.camMaxZPos;
            }
            mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, stageData.camYPos, mainCamera.transform.position.z);
            // Gives the shake component the rotation set above, so it can return the camera to
            // that angle.
            ProCamera2DShake.Instance.setOriginalRotation(mainCamera.transform.localRotation);

            // On a checkpoint resume the camera jumps to the saved position, the saved section
            // becomes current, and the checkpoint trigger is marked entered so it does not fire
            // again.
            if (cache.isCheckPoint)
            {
                mainCamera.transform.position = cache.camPosition;
                currentSection = cache.checkpointSection;

                checkpointControl = GameObject.Find("checkpoint");
                if (checkpointControl != null)
                {
                    checkpointControl.GetComponent<stageTriggerReporter>().hasEnter = true;
                    checkpointControl.GetComponent<checkpointControl>().startDisableStageTrigger();
                }
            }

            // The scene's UI Root is used when present; otherwise one is created from Resources
            // and named so later lookups find it.
            if (GameObject.Find("UI Root") != null)
            {
                uiroot = GameObject.Find("UI Root").GetComponent<UIRoot>();
            }

            if (uiroot == null)
            {
                GameObject uiRootObj = Instantiate(Resources.Load("UI/UI Root")) as GameObject;
                uiRootObj.name = "UI Root";

                uiroot = uiRootObj.GetComponent<UIRoot>();
            }

            // The buttons are looked up by hierarchy path before their panels are hidden below.
            // GameObject.Find does not return inactive objects, so this order matters.
            GameObject optionCloseButton = GameObject.Find("optionsMenu/mainPanel/btnClose");
            GameObject resumeButton = GameObject.Find("pauseMenu/btnResume");
            GameObject restartButton = GameObject.Find("pauseMenu/btnRestart");
            GameObject optionButton = GameObject.Find("pauseMenu/btnOptions");
            GameObject quitButton = GameObject.Find("pauseMenu/btnQuit");
            GameObject quitToDesktopButton = GameObject.Find("pauseMenu/btnEndGame");
            GameObject nextButton = GameObject.Find("clearMenu/Panel/btnNext");
            // The saving indicator is optional; ShowSaving checks for it before use.
            var saveProgress = uiroot.transform.Find("SaveProgress");
            if (saveProgress)
            {
                _saveProgress = saveProgress.gameObject;
                _saveProgress.SetActive(false);
            }
            UIEventListener.Get(optionCloseButton).onClick = optionsClose;
            UIEventListener.Get(optionButton).onClick = optionsShow;
            UIEventListener.Get(restartButton).onClick = confirmRestartGame;
            UIEventListener.Get(quitButton).onClick = confirmQuitGame;
            UIEventListener.Get(quitToDesktopButton).onClick = confirmQuitToDesktop;
            UIEventListener.Get(nextButton).onClick = goToNextStage;
            UIEventListener.Get(resumeButton).onClick = closePauseMenu;

            // Each panel is found while still active and then hidden. After SetActive(false) only
            // these stored references can reach it.
            uiMessageBox = GameObject.Find("MessageBox");
            uiMessageBox.SetActive(false);

            pauseMenu = GameObject.Find("pauseMenu");
            pauseMenu.SetActive(false);

            gameMenu = GameObject.Find("optionsMenu");
            gameMenu.SetActive(false);
            // gameSettings holds the options menu's volumes and display flags. Its events update
            // audio and labels, and opening key configuration hides the menus.
            gameMenu.GetComponent<menuScript>().autoClose = true;
            gameSettings = gameMenu.GetComponent<menuScript>();
            gameSettings.OnSettingChange += MenuSettingChange;
            gameSettings.OnKeyConfigOpened += GameSettings_OnKeyConfigOpened;
            gameSettings.OnKeyConfigClosed += GameSettings_OnKeyConfigClosed;

            clearMenu = GameObject.Find("clearMenu");
            clearMenu.SetActive(false);

            btnShowGameMenu = GameObject.Find("showMenu");
            UIEventListener.Get(btnShowGameMenu).onClick = showPauseMenu;

            lblGo = GameObject.Find("lblGO");
            // Combo labels are collected per slot in the status loop below, so lblHits and
            // lblHitsValue are indexed by playerId.
            lblHits = new List<GameObject>();
            lblHitsValue = new List<GameObject>();
            lblDamage = GameObject.Find("lblDamage");
            lblDamage.SetActive(false);

            lblFPS = GameObject.Find("lblFPS");

            // The boss HP bar starts hidden. loadSection shows it for BossFight sections, and
            // OnGUI refreshes it while it is active.
            _bossHP = GameObject.Find("bossHP").GetComponent<energyBarInfo>();
            _bossHP.gameObject.SetActive(false);

            dialogueTop = GameObject.Find("dialogueTop");
            dialogueTop.SetActive(false);
            dialogueBottom = GameObject.Find("dialogueBottom");
            dialogueBottom.SetActive(false);

            runPlatform = Application.platform;
            UnityEngine.Debug.Log("Running Platform: " + runPlatform.ToString());

            // Any playerController already in the scene is removed, because initController creates
            // one controller per spawned player.
            GameObject controller = GameObject.Find("playerController");
            if (controller != null)
            {
                Destroy(controller);
            }

            // initController uses gameMenu and btnShowGameMenu, so it must run after they are
            // found. loadResources must finish before any section spawns enemies.
            initController();
            loadResources();
            Time.timeScale = gameSpeed;
            statusPanel = new List<statusPanel>();
            // One status bar per slot. A slot whose playerId has no spawned player gets its bar
            // hidden, and a filled slot gets its combo label, player object and character name.
            for (int i = 0; i < maxPlayer; i++)
            {
                GameObject tmpPlayer = null;
                GameObject statusObj = GameObject.Find("statusBar" + i);
                // Matched by playerId rather than by list index, because empty slots leave gaps in
                // the numbering.
                player ctl = playersControl.Find((player obj) => { return obj.gameObject.GetComponent<player>().playerId == i; });
                statusPanel.Add(statusObj.GetComponent<statusPanel>());

                lblHits.Add(GameObject.Find("lblHits" + i));
                lblHitsValue.Add(GameObject.Find("lblHits" + i + "/lblHitCount"));
                // Hide Combo Counter
                if (lblHits != null)
                {
                    lblHits[i].SetActive(false);
                }

                if (ctl != null)
                {
                    tmpPlayer = ctl.gameObject;
                    if (tmpPlayer == null)
                    {
                        statusPanel[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        statusPanel[i].comboHitLabel = lblHits[i];
                        statusPanel[i].playerData = tmpPlayer;
                        statusPanel[i].setName(tmpPlayer.GetComponent<MainControl>().characterData.name);
                    }

                }
                else
                {
                    statusPanel[i].gameObject.SetActive(false);
                }
            }

            // When the previous scene kept its music, the surviving "keepMusic" object replaces
            // this scene's music source under the camera under the same name, so the lookups below
            // find it.
            if (!cache.changeMusic)
            {
                GameObject _musicSource = GameObject.Find("keepMusic");
                if (_musicSource != null)
                {
                    GameObject source = GameObject.Find("Main Camera/mainMusicSource");
                    if (source != null)
                    {
                        Destroy(source);
                    }

                    _musicSource.name = "mainMusicSource";
                    _musicSource.transform.parent = mainCamera.transform;
                }
            }

            // Walls, audio sources and bounce colliders are children of the camera; these lookups
            // need the camera's children to exist.
            playerWallLeft = mainCamera.transform.Find("playerWallLeft").gameObject;
            playerWallRight = mainCamera.transform.Find("playerWallRight").gameObject;
            musicAudio = GameObject.Find("Main Camera/mainMusicSource").GetComponent<AudioSource>();
            mainAudio = GameObject.Find("Main Camera/mainSoundEffectSource").GetComponent<AudioSource>();
            environmentAudio = GameObject.Find("Main Camera/environment").GetComponent<AudioSource>();
            
            // Volumes start from the options menu's saved values; MenuSettingChange later applies
            // the menu's preview values.
            musicAudio.volume = gameSettings.musicVol;
            mainAudio.volume = gameSettings.soundVol;
            environmentAudio.volume = gameSettings.soundVol;

            _showDamage = gameSettings.showDamage;
            _showDebugInfo = gameSettings.showDebug;
            if (lblFPS != null)
            {
                lblFPS.SetActive(gameSettings.fps);
            }

            foreach (player player in playersControl)
            {
                player.audioSource = mainAudio;
            }

            if (Camera.main.GetComponent<AudioSource>() == null)
            {
                Camera.main.gameObject.AddComponent<AudioSource>();
                Camera.main.gameObject.AddComponent<AudioListener>();
            }

            // When music changes, the first clip in bgMusicList is set to loop but stays stopped
            // until StartStage plays it after its delay.
            if (cache.changeMusic)
            {
                musicAudio.clip = bgMusicList[0];
                musicAudio.loop = true;
                musicAudio.Stop();
            }

            // Bounce colliders stay off until an attack with edgeBouncing turns them on for a
            // short time in BounceEnable.
            mainCamera.leftBounce.GetComponent<Collider>().enabled = false;
            mainCamera.rightBounce.GetComponent<Collider>().enabled = false;

            // Recorded here and again in StartStage after the opening delay.
            _cameraStartPos = mainCamera.transform.position;

            loadItemList();

            // When the input system is not ready yet, the controller applet is shown and a
            // coroutine reassigns the players later.
            if (ReInput.isReady)
            {
                systemPlayer = ReInput.players.GetSystemPlayer();
            }
            else
            {
                menuScript.ShowSwitchControllerApplet();
                StartCoroutine(waitReInputReadyAndReconnect());
            }

            // Connecting a joystick assigns it to a playing player, and a disconnect opens the
            // controller applet. OnDestroy removes both handlers.
            ReInput.ControllerConnectedEvent += ReInput_ControllerConnectedEvent;
            ReInput.ControllerDisconnectedEvent += ReInput_ControllerDisconnectedEvent;

            getAllBreakableObjects();
            DisableEffectsOnNS();

            // The achievement object may be absent; the state change is only sent when it exists.
            SteamAchievements = SteamStatsAndAchievements.Instance; // Get a reference to the Steamworks object
            if (SteamStatsAndAchievements.Instance)
            {
                SteamAchievements.OnGameStateChange(EClientGameState.k_EClientGameActive);
            }

            // A stage with a title card waits 3 seconds before play begins; otherwise play begins
            // at once.
            if (stageData.showTitleOnStart)
            {
                StartCoroutine(StartStage(3.0f));
            }
            else
            {
                StartCoroutine(StartStage(0.0f));
            }
        }

        /// <summary>
        /// Removes the input connection handlers registered in Start from the static events.
        /// </summary>
        private void OnDestroy()
        {
            ReInput.ControllerConnectedEvent -= ReInput_ControllerConnectedEvent;
            ReInput.ControllerDisconnectedEvent -= ReInput_ControllerDisconnectedEvent;
        }

        /// <summary>
        /// Key configuration hides both menus and blocks the start button; closing it shows the
        /// options menu again and allows the start button.
        /// </summary>
        private void GameSettings_OnKeyConfigClosed()
        {
            gameMenu.SetActive(true);
            enableUIStart();
        }

        private void GameSettings_OnKeyConfigOpened()
        {
            disableUIStart();
            gameMenu.SetActive(false);
            pauseMenu.SetActive(false);
        }

        /// <summary>
        /// Shared by cache.OnSave and save.OnSave; any save shows the indicator.
        /// </summary>
        private void Cache_OnSave(string fileName)
        {
            StartCoroutine(ShowSaving());
        }

        /// <summary>
        /// Shows the saving indicator for one second of scaled time, if the scene has one.
        /// </summary>
        IEnumerator ShowSaving()
        {
            if (_saveProgress)
            {
                _saveProgress.SetActive(true);
            }
            yield return new WaitForSeconds(1f);
            if (_saveProgress)
            {
                _saveProgress.SetActive(false);
            }
        }

        /// <summary>
        /// Waits one frame when the input system is not ready, then has each controller fetch its
        /// input player again and adds the system players through the menu script.
        /// </summary>
        public IEnumerator waitReInputReadyAndReconnect()
        {
            if (!ReInput.isReady)
                yield return null;
            foreach (playerController _ctl in playersController)
            {
                _ctl.GetPlayer(); 
            }

            menuScript.addAllSystemPlayer();
        }

        private void ReInput_ControllerDisconnectedEvent(ControllerStatusChangedEventArgs obj)
        {
            menuScript.ShowSwitchControllerApplet();
        }

        /// <summary>
        /// Only joystick connections are handled; other controller types are ignored.
        /// </summary>
        private void ReInput_ControllerConnectedEvent(ControllerStatusChangedEventArgs obj)
        {
            if (obj.controllerType == ControllerType.Joystick)
            {
                menuScript.AssignJoystickToPlayingPlayer(playersController, ReInput.controllers.GetJoystick(obj.controllerId));
                menuScript.addAllSystemPlayer();
            }
        }

        public void DisableEffectsOnNS()
        {
        }
        /// <summary>
        /// Builds playersControl and playersController from players, in the same order. Each player
        /// gets a new controller from the "myPrefabs/playerController" prefab, named by playerId
        /// and given the cached character for that slot. The platform picks the control mode:
        /// iPhone uses the virtual joystick and shows the menu button, and every other platform
        /// uses a joystick and hides it.
        /// </summary>
        public void initController()
        {
            playersControl = new List<player>();
            playersController = new List<playerController>();

            for (int i = 0; i < players.Count; i++)
            {
                player p = players[i].GetComponent<player>();
                p.soundVolume = gameMenu.GetComponent<menuScript>().soundVol;
                p.gameObject.name = "player" + players[i].GetComponent<player>().playerId;
                p.gameObject.SetActive(true);
                p.hpBarDmgShake = true;
                playersControl.Add(p);

                GameObject controller = Instantiate(Resources.Load("myPrefabs/playerController")) as GameObject;
                playerController ctlPlayer = controller.GetComponent<playerController>();
                ctlPlayer.joyPanel = GameObject.Find("joystickControlsCanvas");
                ctlPlayer.objPlayer = players[i];
                ctlPlayer.playerId = players[i].GetComponent<player>().playerId;
                ctlPlayer.GetComponent<playerController>().enabled = true;
                switch (players[i].GetComponent<player>().playerId)
                {
                    case 0:
                        ctlPlayer.GetComponent<playerController>().selectedCharacter = cache.selectedCharacter;
                        break;
                    case 1:
                        ctlPlayer.GetComponent<playerController>().selectedCharacter = cache.selectedCharacter2;
                        break;
                    case 2:
                        ctlPlayer.GetComponent<playerController>().selectedCharacter = cache.selectedCharacter3;
                        break;
                }
                controller.name = "playerController" + players[i].GetComponent<player>().playerId;
                switch (runPlatform)
                {
                    case RuntimePlatform.IPhonePlayer:
                        ctlPlayer.joystickMode = false;
                        ctlPlayer.controlMode = playerController.ControlMode.virtualJoystick;
                        btnShowGameMenu.SetActive(true);
                        break;
                    default:
                        ctlPlayer.joystickMode = true;
                        ctlPlayer.controlMode = playerController.ControlMode.joystick;
                        btnShowGameMenu.SetActive(false);
                        break;
                }

                playersController.Add(ctlPlayer);

            }
        }

        /// <summary>
        /// Returns the live list used by this controller, not a copy.
        /// </summary>
        public List<player> getAllPlayers()
        {
            return playersControl;
        }
        /// <summary>
        /// Finds the "AreaAttack" object on first use and caches it in a static field.
        /// </summary>
        public static GameObject GetAreaAttackColldier()
        {
            if (areaAttackRange == null)
            {
                areaAttackRange = GameObject.Find("AreaAttack");
            }
            return areaAttackRange;
        }

        /// <summary>
        /// With more than one player, a knocked-out player who has lives left is revived, and one
        /// with no lives left gets a rescue object that other players can use. With a single player
        /// and no lives left nothing happens here, and stageCheck's allPlayersDie check then ends
        /// the stage.
        /// </summary>
        private void PlayerKO(GameObject obj)
        {
            player player = obj.GetComponent<player>();
            if (players.Count > 1)
            {
                if (player.characterData.lp > 0)
                {
                    StartCoroutine(resurrectPlayer(obj));
                }
                else
                {
                    StartCoroutine(makeRescueObj(obj));
                }
            }
            else
            {
                if (player.characterData.lp > 0)
                {
                    StartCoroutine(resurrectPlayer(obj));
                }
            }
        }

        /// <summary>
        /// After 1.25 s the player is refilled to maximum HP, SP and EP and loses one life (lp 2
        /// becomes 1). The player is placed at the camera's left respawn point in the falling
        /// animation and made invincible for a while. When the component is missing after the wait,
        /// the coroutine starts itself again.
        /// </summary>
        IEnumerator resurrectPlayer(GameObject objPlayer)
        {
            player downPlayer = objPlayer.GetComponent<player>();

            yield return new WaitForSeconds(1.25f);
            if (downPlayer != null)
            {
                downPlayer.characterData.hp = downPlayer.characterData.maxHp;
                downPlayer.characterData.sp = downPlayer.characterData.maxSp;
                downPlayer.characterData.ep = downPlayer.characterData.maxEp;
                downPlayer.characterData.lp--;
                downPlayer.wakeUpReset();
                downPlayer.transform.position = mainCamera.getRespawnPointLeft();
                downPlayer.grounded = false;
                downPlayer.animator.Play("falling");
                StartCoroutine(downPlayer.setInvincible());
                StartCoroutine(downPlayer.invincibleEffect());
            }
            else
            {
                StartCoroutine(resurrectPlayer(objPlayer));
            }
        }

        /// <summary>
        /// A rescued player becomes a ProCamera2D target again; makeRescueObj removed it.
        /// </summary>
        private void MainStageControl_playerRescued(GameObject RescueObject, GameObject RescuedPlayer)
        {
            mainCamera.gameObject.GetComponent<ProCamera2D>().AddCameraTarget(RescuedPlayer.transform, 1, 1, 0);
        }

        /// <summary>
        /// After one second, a rescue object is placed 0.05 above the downed player's ground height
        /// and parented to that player. The player stops being a camera target until
        /// MainStageControl_playerRescued adds it back.
        /// </summary>
        public IEnumerator makeRescueObj(GameObject playerObj)
        {
            yield return new WaitForSeconds(1.0f);
            GameObject rescueObj = Instantiate(Resources.Load("Magic/Rescue"), new Vector3(playerObj.transform.position.x,
                playerObj.GetComponent<MainControl>().getGroundPos().y + 0.05f, playerObj.transform.position.z), Quaternion.identity) as GameObject;
            rescueObj.GetComponent<PlayerRescue>().rescueTarget = playerObj.GetComponent<player>();
            rescueObj.GetComponent<PlayerRescue>().playerRescued += MainStageControl_playerRescued;
            rescueObj.transform.parent = playerObj.transform;
            rescueObj.SetActive(true);

            mainCamera.gameObject.GetComponent<ProCamera2D>().RemoveCameraTarget(playerObj.transform);
        }

        /// <summary>
        /// GetComponentsInChildren also returns the group itself and grandchildren, so the parent
        /// check limits this to direct children.
        /// </summary>
        public void disableChildsObject(GameObject group)
        {
            Transform[] childs = group.GetComponentsInChildren<Transform>();
            for (int i = 0; i < childs.Length; i++)
            {
                if (childs[i].parent == group.transform)
                {
                    childs[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Opening sequence, run once from Start. With a title card it shows the stage name and
        /// title, sets the card's sound volume, and blocks controls and the start button for 5
        /// seconds. It hides every edge, loads the "checkpoint" or "start" section, waits the
        /// delay, plays the camera enter transition, starts music, and may walk the players in. The
        /// stageCheck loop starts after moveOnStartSecs.
        /// </summary>
        public IEnumerator StartStage(float delay)
        {
            if (stageData.showTitleOnStart)
            {
                GameObject titleRoot = Instantiate(Resources.Load("UI/StageTitle")) as GameObject;
                Transform title1 = titleRoot.transform.Find("PanelTop").Find("Title1");
                Transform title2 = titleRoot.transform.Find("PanelBottom").Find("Title2");

                title1.GetComponent<TextFx.TextFxTextMeshProUGUI>().SetText(stageData.stageName);
                title2.GetComponent<TextFx.TextFxTextMeshProUGUI>().SetText(stageData.stageTitle);

                AudioSource[] audios = title2.GetComponentsInChildren<AudioSource>();

                float tmpVol = gameMenu.GetComponent<menuScript>().tmpSoundVol;
                if (audios.Length > 0)
                {
                    foreach (AudioSource source in audios)
                    {
                        source.volume = tmpVol;
                    }
                }

                // The timed disableAllController turns the controllers back on after 5 seconds.
                // That is why the final enableAllController below runs only when there is no title
                // card.
                StartCoroutine(disableAllController(5f));
                StartCoroutine(disableUIStart(5f));
            }

            if (StageLeftEdgeGroup != null)
            {
                disableChildsObject(StageLeftEdgeGroup);
            }
            if (StageRightEdgeGroup != null)
            {
                disableChildsObject(StageRightEdgeGroup);
            }

            // A checkpoint resume loads the pseudo-section "checkpoint", which restores saved
            // edges instead of spawning.
            if (cache.isCheckPoint)
            {
                StartCoroutine(loadSection("checkpoint"));
            }
            else
            {
                StartCoroutine(loadSection("start"));
            }

            // Each player becomes a ProCamera2D target, and the vertical bounds come from the
            // stage data.
            if (mainCamera.useProCamera2D)
            {
                foreach (var player in players)
                {
                    mainCamera.gameObject.GetComponent<ProCamera2D>().AddCameraTarget(player.transform, 1, 1, 0);
                }

                mainCamera.gameObject.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DNumericBoundaries>().TopBoundary = stageData.proCamNumericBoundTop;
                mainCamera.gameObject.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DNumericBoundaries>().BottomBoundary = stageData.proCamNumericBoundBottom;
            }

            disableAllController();

            yield return new WaitForSeconds(delay);

            mainCamera.gameObject.GetComponent<ProCamera2DTransitionsFX>().TransitionEnter();

            if (musicAudio == null)
            {
                musicAudio = GameObject.Find("Main Camera/mainMusicSource").GetComponent<AudioSource>();
            }

            if (cache.changeMusic)
            {
                musicAudio.Play();
            }

            // Taken again after the delay so the stored start position includes any camera
            // movement during the title card.
            _cameraStartPos = mainCamera.transform.position;

            if (stageData.moveOnStart)
            {
                foreach (var player in players)
                {
                    StartCoroutine(movePlayer(player, stageData.moveOnStartSecs, stageData.moveDirection));
                }
            }

            _stageClear = false;
            _gameStartTime = Time.time;

            // Without a title card the timer continues from cache.currentGameTime written by the
            // previous scene; a stage with a title card counts from zero.
            if (!stageData.showTitleOnStart)
            {
                _totalGameTime = cache.currentGameTime;
            }
            else
            {
                _totalGameTime = 0f;
            }

            if (!stageData.showTitleOnStart)
            {
                disableAllController();
            }

            // Players walking in on their own during moveOnStartSecs are not interrupted by the
            // stage check.
            yield return new WaitForSeconds(stageData.moveOnStartSecs);

            StartCoroutine(stageCheck());

            if (!stageData.showTitleOnStart)
            {
                enableAllController();
            }
        }

        /// <summary>
        /// Moves the player in one direction once per physics step until t seconds of fixed time
        /// are used up. For example, t = 1 with a fixed step of 0.02 gives about 50 steps. The
        /// player then stands and its item display is refreshed.
        /// </summary>
        private IEnumerator movePlayer(GameObject target, float t, ImageFaceDirection moveDirection)
        {
            float moveTime = t;
            player targetControl = target.GetComponent<player>();

            while (t > 0)
            {
                targetControl.move((int)moveDirection, 0.0f, false);
                t -= Time.fixedDeltaTime;
                yield return new WaitForFixedUpdate();
            }
            targetControl.animator.Play("stand");
            targetControl.itemGUI.selectItem(targetControl.characterData.inventory.selectedItem);
            
        }

        /// <summary>
        /// Waits until the ally is grounded, then tells its AI to move dis units along x, and waits
        /// dis seconds before ending.
        /// </summary>
        private IEnumerator moveAllies(GameObject target, float dis = 1.5f, ImageFaceDirection moveDirection = ImageFaceDirection.DirectionRight)
        {
            while (!target.GetComponent<EnemyAI1>().grounded)
            {
                yield return null;
            }

            target.GetComponent<EnemyAI1>().move(new Vector3(target.transform.position.x + dis, target.transform.position.y, target.transform.position.z));
            yield return new WaitForSeconds(dis);
        }

        /// <summary>
        /// Hooks every breakableItems under the group named in the stage data to OnSceneObjectBreak
        /// and scales any breakable's own sound by the sound volume. Nothing happens when the group
        /// is missing.
        /// </summary>
        public void getAllBreakableObjects()
        {
            string groupName = stageData.breakableObjectsGroupName;
            GameObject breakableObjects = GameObject.Find(groupName);
            if (breakableObjects != null)
            {
                Component[] items = breakableObjects.GetComponentsInChildren<breakableItems>();
                if (items != null)
                {
                    foreach (breakableItems item in items)
                    {
                        item.SceneObjectBreak += OnSceneObjectBreak;
                        if (item.GetComponent<AudioSource>() != null)
                        {
                            item.GetComponent<AudioSource>().volume *= gameSettings.soundVol;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Item drops for a broken scene object. dropForPlayer is compared with
        /// playersControl.Count - 1: a value of 0 drops with any number of players, and 1 needs at
        /// least two. For example, with two players, 1 &lt;= 1 drops and 2 &lt;= 1 does not.
        /// </summary>
        private void OnSceneObjectBreak(breakableItems item)
        {
            if (item.SpawnItem != DropItem.none && item.dropForPlayer <= playersControl.Count - 1)
            {
                dropItemResult dropItem = new dropItemResult();
                dropItem.item = item.SpawnItem;
                dropItem.qty = item.qty;
                Vector3 rndPos = getRandomPointInCollider(item.GetComponent<Collider>());
                StartCoroutine(spawnItem(rndPos, dropItem, .75f));
            }

            // List drops are staggered 0.12 s apart, so the fourth entry (i = 3) appears after
            // 0.36 s. A quantity of zero or less becomes 1.
            if (item.dropItemList.Count > 0)
            {
                for (int i = 0; i < item.dropItemList.Count; i++)
                {
                    breakableItemsInfo bitem = item.dropItemList[i];
                    float t = (float)(0.12f * i);

                    if (bitem.dropForPlayers <= playersControl.Count - 1)
                    {
                        dropItemResult dropItem = new dropItemResult();

                        dropItem.item = bitem.info.item;
                        dropItem.qty = bitem.info.qty;
                        if (dropItem.qty <= 0)
                        {
                            dropItem.qty = 1;
                        }
                        Vector3 rndPos = getRandomPointInCollider(item.GetComponent<Collider>());
                        StartCoroutine(spawnItem(item.transform.position, dropItem, t));
                    }
                }
            }
            // Unhooked so each object produces its drops only once.
            item.SceneObjectBreak -= OnSceneObjectBreak;
        }

        /// <summary>
        /// Adds every prefab under Resources "items" to itemList. spawnItem finds drop prefabs
        /// there by name.
        /// </summary>
        public void loadItemList()
        {
            GameObject[] items = Resources.LoadAll<GameObject>("items");
            foreach (GameObject item in items)
            {
                itemList.Add(item);
            }
        }

        /// <summary>
        /// Applies the options menu's preview values (tmpMusicVol, tmpSoundVol), so volume changes
        /// are heard before the menu saves them. It also refreshes the FPS label and the damage and
        /// debug flags.
        /// </summary>
        private void MenuSettingChange()
        {
            if (mainCamera != null && mainAudio != null && musicAudio !=null)
            {
                musicAudio.GetComponent<AudioSource>().volume = gameMenu.GetComponent<menuScript>().tmpMusicVol;
                mainAudio.GetComponent<AudioSource>().volume = gameMenu.GetComponent<menuScript>().tmpSoundVol;
                if (environmentAudio != null)
                {
                    environmentAudio.GetComponent<AudioSource>().volume = gameMenu.GetComponent<menuScript>().tmpSoundVol;
                }
            }

            if (gameMenu != null && gameMenu.GetComponent<menuScript>() != null)
            {
                if (lblFPS != null)
                {
                    lblFPS.SetActive(gameMenu.GetComponent<menuScript>().fps);
                }
                _showDamage = gameMenu.GetComponent<menuScript>().showDamage;
                _showDebugInfo = gameMenu.GetComponent<menuScript>().showDebug;
            }
        }

        /// <summary>
        /// Vibrates every player's controller for the given time and force.
        /// </summary>
        public static void setAllControllersVibrate(float force, float time)
        {
            if (instance.playersController.Count > 0)
            {
                for (int i = 0; i < instance.playersController.Count; i++)
                {
                    setControllerVibrate(i, force, time);
                }
            }        
        }

        /// <summary>
        /// playerId is used as the index into playersController, so it must be within that list.
        /// </summary>
        public static void setControllerVibrate(int playerId, float force, float time)
        {
            if (instance != null)
            {
                instance.playersController[playerId].SetControlVibration(force, time);
            }        
        }

        private IEnumerator resetCamAngle(float t)
        {
            yield return new WaitForSeconds(t);
            mainCamera.setYRotation();
        }

        /// <summary>
        /// Resets the camera's Y rotation before the shake preset runs so each shake starts from
        /// the stage angle.
        /// </summary>
        public void ShakeCam(string presetName = "AttackHit")
        {
            if (mainCamera)
            {
                mainCamera.setYRotation();
                ProCamera2DShake.Instance.Shake(presetName);
            }
        }

        /// <summary>
        /// Handler for every hit raised by MainControl. Hits on non-ally targets may shake the
        /// camera. Hits from non-allies show damage labels and can turn on edge bouncing. In Target
        /// or BossFight sections, clearing all targets ends the stage when the next section type is
        /// Clear; in other sections, clearing all enemies does.
        /// </summary>
        void AttackHit(GameObject obj, GameObject target, AttackData atkInfo)
        {
            if (mainCamera == null)
            {
                return;
            }
            if (atkInfo.shakeCamWhenHit && target.tag != "allies")
            {
                // Shake Camera Once
                ShakeCam();
            }
            if (obj.tag != "allies")
            {
                CharacterControl character = target.GetComponent<MainControl>().characterData;
                if (_showDamage)
                {
                    showFloatingLabel(target, character.totalDamage);
                }

                if (atkInfo.edgeBouncing)
                {
                    StartCoroutine(BounceEnable(atkInfo.edgeBounceTime));
                }
            }

            // _loadingSection keeps a hit during spawning from counting as a clear before all the
            // section's enemies exist.
            if (currentSection != null)
            {
                if (currentSection.sectionType == SectionType.Target || currentSection.sectionType == SectionType.BossFight)
                {
                    if (currentSection.nextSectionType == SectionType.Clear && !_loadingSection && checkAllTargetsDie())
                    {
                        // Kill all target kill all enemy and clear.
                        StartCoroutine(koClear(2.0f, 0.3f));
                        killAllEnemies();
                        checkAndKillObjects();
                    }
                }
                else
                {
                    if (currentSection.nextSectionType == SectionType.Clear && !_loadingSection && checkAllSectionEnemiesDie())
                    {
                        // Kill all enemy and clear.
                        StartCoroutine(koClear(2.0f, 0.3f));
                        checkAndKillObjects();
                    }
                }
            }
        }

        /// <summary>
        /// Turns on the camera's edge bounce colliders for t seconds of scaled time, then turns
        /// them off.
        /// </summary>
        IEnumerator BounceEnable(float t)
        {
            mainCamera.rightBounce.GetComponent<Collider>().enabled = true;
            mainCamera.leftBounce.GetComponent<Collider>().enabled = true;

            yield return new WaitForSeconds(t);

            mainCamera.rightBounce.GetComponent<Collider>().enabled = false;
            mainCamera.leftBounce.GetComponent<Collider>().enabled = false;
        }

        /// <summary>
        /// Floating damage text. The target's screen point is shifted by half the screen size so
        /// the centre of the screen becomes zero. For example, on a 1920×1080 screen, a target at
        /// (960, 540) gives (0, 0) plus a random 0–50 offset. The cloned template label rises 160
        /// units over 1.8 s, is red for players, and is destroyed after 1.8 s.
        /// </summary>
        void showFloatingLabel(GameObject target, string text, bool randomPos = true)
        {
            float rndValue = 0.0f;
            if (randomPos)
            {
                rndValue = UnityEngine.Random.Range(0.0f, 50.0f);
            }

            Vector3 scrPos = Camera.main.WorldToScreenPoint(target.transform.position);
            Vector3 scrPos2 = new Vector3(scrPos.x - Screen.width / 2 + rndValue,
                 scrPos.y - Screen.height / 2 + rndValue, 0);
            if (lblDamage == null)
            {
                lblDamage = GameObject.Find("lblDamage");
            }

            if (lblDamage != null)
            {
                GameObject objLblDamage = Instantiate(lblDamage) as GameObject;
                objLblDamage.GetComponent<UILabel>().transform.position = scrPos2;
                objLblDamage.SetActive(true);
                objLblDamage.GetComponent<UILabel>().text = text;
                objLblDamage.GetComponent<TweenPosition>().from = objLblDamage.transform.position;
                objLblDamage.GetComponent<TweenPosition>().to = objLblDamage.transform.position + Vector3.up * 160f;
                objLblDamage.GetComponent<TweenPosition>().duration = 1.8f;
                objLblDamage.GetComponent<TweenPosition>().PlayForward();
                objLblDamage.GetComponent<TweenScale>().duration = 0.15f;
                objLblDamage.GetComponent<TweenScale>().PlayForward();
                if (target.tag == "player")
                {
                    objLblDamage.GetComponent<UILabel>().color = new Color(1f, 0f, 0f);
                }

                Destroy(objLblDamage, 1.8f);
            }
        }

        /// <summary>
        /// Called by each player after its own start, to give it its character data. With
        /// keepPlayerStatus it takes the status saved in the cache for its slot and raises HP to at
        /// least 12% of maximum (maxHp 500 gives at least 60). Otherwise it loads
        /// "&lt;character&gt;.json", rebuilds attack and level data, resets lives, KO counts and
        /// inventory on a new game, and resets combo and KO counts when the stage shows a title.
        /// </summary>
        void PlayerAfterStart(GameObject obj)
        {
            if (obj.tag == "player")
            {
                UnityEngine.Debug.Log("Load player data.");
                if (obj != null)
                {
                    player tmpPlayer = obj.GetComponent<player>();
                    string characterDataFile = string.Empty;

                    if (cache.keepPlayerStatus)
                    {
                        switch (tmpPlayer.playerId)
                        {
                            case 0:
                                characterDataFile = cache.selectedCharacter;
                                tmpPlayer.characterData = cache.playerStatus;
                                break;
                            case 1:
                                characterDataFile = cache.selectedCharacter2;
                                tmpPlayer.characterData = cache.player2Status;
                                break;
                            case 2:
                                characterDataFile = cache.selectedCharacter3;
                                tmpPlayer.characterData = cache.player3Status;
                                break;

                        }

                        // Keeps a player carried over from the previous scene from starting with
                        // almost no HP.
                        if (tmpPlayer.characterData.hp < tmpPlayer.characterData.maxHp * 0.12f)
                        {
                            tmpPlayer.characterData.hp = tmpPlayer.characterData.maxHp * 0.12f;
                        }
                        UnityEngine.Debug.Log("keep player status. Current HP: " + tmpPlayer.characterData.hp);
                    }
                    else
                    {
                        tmpPlayer.characterData.saveMode = SaveFileMode.text;
                        switch (tmpPlayer.playerId)
                        {
                            case 0:
                                characterDataFile = cache.selectedCharacter;
                                break;
                            case 1:
                                characterDataFile = cache.selectedCharacter2;
                                break;
                            case 2:
                                characterDataFile = cache.selectedCharacter3;
                                break;
                        }
                        string fileName;
                        fileName = characterDataFile + ".json";
                        if (characterDataFile != string.Empty && characterDataFile != null)
                        {
                            tmpPlayer.characterData = tmpPlayer.characterData.loadJSON(fileName);
                            
                            if (tmpPlayer != null)
                            {
                                initData tmpInit = tmpPlayer.GetComponent<initData>();
                                if (tmpInit != null)
                                {
                                    tmpInit.initAttackData();
                                }
                            }
                            // Level data from the character data path overrides the stats for the
                            // level stored in the JSON.
                            updateCharacterLevelData(characterDataFile, tmpPlayer.characterData.level, ref tmpPlayer.characterData);
                            if (cache.isNewGame)
                            {
                                tmpPlayer.characterData.lp = newGameLP;
                                tmpPlayer.characterData.maxLp = maxGameLP;
                                tmpPlayer.characterData.koCount = 0;
                                tmpPlayer.characterData.koCountInGame = 0;
                                tmpPlayer.characterData.inventory.selectedItem = 0;
                                tmpPlayer.characterData.inventory.itemsList = new List<ItemInfo>();
                            }
                            if (stageData.showTitleOnStart)
                            {
                                tmpPlayer.characterData.maxHitCombos = 0;
                                tmpPlayer.characterData.koCount = 0;
                            }

                            tmpPlayer.characterData.isPlayer = true;
                            tmpPlayer.refreshData();
                        }
                    }

                    // Indexed by playerId; the status panel list is built per slot in Start.
                    statusPanel[tmpPlayer.playerId].GetComponent<statusPanel>().createItemEvent();
                    tmpPlayer.itemGUI.selectItem(tmpPlayer.characterData.inventory.selectedItem);
                }
            }
        }

        /// <summary>
        /// A special attack by a player with castSPEffect blanks the background for half a second.
        /// Any error here is logged as a warning instead of stopping the attack.
        /// </summary>
        void StartSP(GameObject obj, SpecialAttack spData)
        {
            try
            {
                if (obj != null && obj.tag == "player")
                {
                    if (spData.castSPEffect)
                    {
                        StartCoroutine(blackFlashScreen(0.5f));
                    }
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogWarning("Source: " + ex.Source + ", \n" + ex.Message + ex.InnerException);
            }
        }

        /// <summary>
        /// For t seconds the camera draws only the player, allies, boss and enemies layers on a
        /// solid clear colour, with volumetric fog off. A culling mask of -1 then turns every layer
        /// back on, and the skybox and fog return.
        /// </summary>
        IEnumerator blackFlashScreen(float t)
        {
            Camera.main.clearFlags = CameraClearFlags.SolidColor;
            Camera.main.cullingMask = 1 << LayerMask.NameToLayer("player");
            Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("allies");
            Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("boss");
            Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("enemies");

            VolumetricFogAndMist.VolumetricFog fog = Camera.main.GetComponent<VolumetricFogAndMist.VolumetricFog>();
            if (fog != null)
            {
                fog.enabled = false;
            }

            yield return new WaitForSeconds(t);
            Camera.main.cullingMask = -1;
            Camera.main.clearFlags = CameraClearFlags.Skybox;
            if (fog != null)
            {
                fog.enabled = true;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Called for each GUI event, possibly several times a frame, and it holds the per-frame
        /// HUD and menu input logic. The debug text shows game time as elapsed time divided by
        /// gameSpeed. For example, 90 s of Time.time at speed 1.5 shows 01:00.00.
        /// </summary>
        void OnGUI()
        {
            if (_showDebugInfo)
            {
                Rect thisRect = new Rect(5, 5, 500, 120);
                string tmpText = string.Empty;

                float t = (Time.time - _gameStartTime + _totalGameTime) / gameSpeed;
                string minutes = ((int)t / 60).ToString("00");
                string seconds = (t % 60).ToString("00.00");

                tmpText += "Data File Name: " + stageData.OpenFileName + "\n";
                tmpText += "Currect Section: " + currentSection.sectionName + "\n";
                tmpText += "Game Time: " + minutes + ":" + seconds + "\n";
                tmpText += "Enemies and Targets: " + inScenesEnemies.Count + " , " + inScenesTargets.Count + "\n";
                tmpText += "Players: " + players.Count + ", Controllers: " + ReInput.controllers.joystickCount + "\n";
                GUI.Label(thisRect, tmpText);
            }

            // The bar's damage timer restarts only when the summed boss HP changed since the last
            // call.
            if (_bossHP.gameObject.activeInHierarchy)
            {
                float curBossHP = getBossHP();

                if (_compareBossHP != curBossHP)
                {
                    _bossHP.resetDmgTimer();
                }
                refreshBossInfo();

                _compareBossHP = curBossHP;
            }

            // playersController[i] is read with the same index as playersControl[i], which relies
            // on initController filling both lists in the same order.
            for (int i = 0; i < playersControl.Count; i++)
            {
                // The combo label appears from 3 hits upward. Below that, an open label fades out
                // unless it is already fading.
                if (playersControl[i].getTotalHit() > 2)
                {
                    int playerid = playersControl[i].playerId;

                    lblHitsValue[playerid].GetComponent<TMPro.TMP_Text>().SetText(playersControl[i].getTotalHit().ToString());
                    lblHits[playerid].SetActive(true);

                    // A new count pops the label to 3× scale over 0.02 s, and finishLabelScale
                    // brings it back to 1×.
                    if (playersControl[i].getTotalHit() != hitTween)
                    {
                        TweenScale.Begin(lblHitsValue[playerid], 0.02f, new Vector3(3f, 3f));
                        EventDelegate.Set(lblHitsValue[playerid].GetComponent<TweenScale>().onFinished, () => { finishLabelScale(playerid); });
                    }

                    hitTween = playersControl[i].getTotalHit();
                    // A new best combo is written to the save and reported for achievements.
                    if (playersControl[i].getTotalHit() > save.maxCombo)
                    {
                        save.maxCombo = playersControl[i].getTotalHit();
                        AchievementsStateChange(GameState.RefreshMaxCombo);
                        CheckAchievements();
                    }
                }
                else
                {

                    if (statusPanel[playersControl[i].playerId] && statusPanel[playersControl[i].playerId].isActiveAndEnabled && !statusPanel[playersControl[i].playerId].isFadingOutCounter)
                    {
                        if (lblHits[playersControl[i].playerId].gameObject.activeInHierarchy)
                        {
                            statusPanel[playersControl[i].playerId].fadeOutComboCounter();
                        }
                    }
                }

                if (playersController[i].uistart)
                {
                    // Real time is used because the pause menu sets timeScale to 0. The start
                    // button closes the pause menu when options are not open, skips an open
                    // dialogue, or opens the pause menu when the clear menu is not shown.
                    if (!_disableUIStart && Time.realtimeSinceStartup - _menuTimeStep > 0.5f)
                    {
                        if (pauseMenu.activeInHierarchy)
                        {
                            if (!gameMenu.activeInHierarchy)
                            {
                                closePauseMenu(null);
                            }
                        }
                        else if (dialogueBottom.activeInHierarchy)
                        {
                            _showingStorySkip = true;
                        }
                        else if (!clearMenu.activeInHierarchy)
                        {
                            showPauseMenu(null);
                        }

                        _menuTimeStep = Time.realtimeSinceStartup;
                    }
                }

                if (playersController[i].uicancel)
                {
                    // Cancel closes the message box first and otherwise the options menu. It reads
                    // the same debounce time but does not update it.
                    if (Time.realtimeSinceStartup - _menuTimeStep > 0.5f)
                    {
                        if (uiMessageBox.activeInHierarchy)
                        {
                            uiMessageBox.SetActive(false);
                        }
                        else if (gameMenu.activeInHierarchy)
                        {
                            optionsClose(null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seconds of scaled time since the game started, including time carried over from earlier
        /// scenes; unlike the OnGUI display it is not divided by gameSpeed.
        /// </summary>
        public static float getGameingTime()
        {
            float t = Time.time - _gameStartTime + _totalGameTime;
            return t;
        }

        /// <summary>
        /// Sums HP and maximum HP of all live targets into the boss bar. The label ends up showing
        /// the name of the last target in inScenesTargets.
        /// </summary>
        public void refreshBossInfo()
        {
            _bossHP.point = 0;
            _bossHP.maxPoint = 0;
            for (int i = 0; i < inScenesTargets.Count; i++)
            {
                GameObject boss = inScenesEnemies.Find(n => n.name == inScenesTargets[i]);
                MainControl control = boss.GetComponent<MainControl>();
                _bossHP.point += control.characterData.hp;
                _bossHP.maxPoint += control.characterData.maxHp;
                _bossHP.gameObject.transform.Find("Label").GetComponent<UILabel>().text = control.characterData.name;
            }
        }

        /// <summary>
        /// Sums current HP of the targets still in inScenesEnemies and skips names no longer found.
        /// targetHPCheck divides this by getBossMaxHP.
        /// </summary>
        public float getBossHP()
        {
            float bossHP = 0;
            for (int i = 0; i < inScenesTargets.Count; i++)
            {
                GameObject boss = inScenesEnemies.Find(n => n.name == inScenesTargets[i]);
                if (boss != null)
                {
                    bossHP += boss.GetComponent<MainControl>().characterData.hp;
                }
            }
            return bossHP;
        }

        public float getBossMaxHP()
        {
            float bossMaxHP = 0;
            for (int i = 0; i < inScenesTargets.Count; i++)
            {
                GameObject boss = inScenesEnemies.Find(n => n.name == inScenesTargets[i]);
                if (boss != null)
                {
                    bossMaxHP += boss.GetComponent<MainControl>().characterData.maxHp;
                }
            }
            return bossMaxHP;
        }

        public GameObject getEnemyObject(string name)
        {
            GameObject obj = inScenesEnemies.Find(n => n.name == name);
            return obj;
        }

        /// <summary>
        /// Display names of the current section's target entries, read from the prefabs loaded into
        /// resourcesQueue.
        /// </summary>
        public List<string> getBossName()
        {
            List<string> bossName = new List<string>();
            for (int i = 0; i < currentSection.spawnDatas.Count; i++)
            {
                if (currentSection.spawnDatas[i].isTarget)
                {
                    GameObject enemy = resourcesQueue.Find(n => n.name == currentSection.spawnDatas[i].enemyName);
                    string ename = enemy.GetComponent<MainControl>().characterData.name;
                    bossName.Add(ename);
                }
            }
            return bossName;
        }

        /// <summary>
        /// Second half of the combo pop: scales the label back to 1× over 0.05 s.
        /// </summary>
        public void finishLabelScale(int index)
        {
            TweenScale.Begin(lblHitsValue[index], 0.05f, new Vector3(1f, 1f));
        }

        public virtual void FixedUpdate() { }

        /// <summary>
        /// Opens the pause menu, hides the virtual joystick, blocks controllers and stops time.
        /// </summary>
        public void showPauseMenu(GameObject button)
        {
            if (pauseMenu != null)
            {
                playersController[0].hideJoystick = true;
                pauseMenu.SetActive(true);
                disableAllController();
            }

            pauseGame();
        }

        /// <summary>
        /// Hides the pause menu and any message box. Time and controls come back only when no story
        /// dialogue is open, since the dialogue has its own pause.
        /// </summary>
        public void closePauseMenu(GameObject button)
        {
            if (pauseMenu != null)
            {
                playersController[0].hideJoystick = false;
                if (uiMessageBox.activeInHierarchy)
                {
                    uiMessageBox.SetActive(false);
                }
                pauseMenu.SetActive(false);
            }

            if (!dialogueBottom.activeInHierarchy && !pauseMenu.activeInHierarchy)
            {
                unPauseGame();
                enableAllController();
            }
        }

        /// <summary>
        /// Swaps the pause menu for the options menu; the game stays paused.
        /// </summary>
        public void optionsShow(GameObject button)
        {
            if (gameMenu != null)
            {
                playersController[0].hideJoystick = true;
                pauseMenu.SetActive(false);
                gameMenu.SetActive(true);
            }
        }

        /// <summary>
        /// Swaps back to the pause menu and calls pauseGame again so time stays stopped.
        /// </summary>
        public void optionsClose(GameObject button)
        {
            if (gameMenu != null)
            {
                playersController[0].hideJoystick = false;
                gameMenu.SetActive(false);
                pauseMenu.SetActive(true);
                pauseGame();
            }
        }

        public void disableUIStart()
        {
            _disableUIStart = true;
        }

        public void enableUIStart()
        {
            _disableUIStart = false;
        }

        /// <summary>
        /// Blocks the start button for t seconds of scaled time.
        /// </summary>
        public IEnumerator disableUIStart(float t)
        {
            disableUIStart();
            yield return new WaitForSeconds(t);
            enableUIStart();
        }

        /// <summary>
        /// Blocks all controllers for t seconds of scaled time, then turns all of them back on,
        /// including any another caller had disabled.
        /// </summary>
        public IEnumerator disableAllController(float t)
        {
            disableAllController();
            yield return new WaitForSeconds(t);
            enableAllController();
        }

        public void enableAllController()
        {
            for (int i = 0; i < playersController.Count; i++)
            {
                enableController(i);
            }
        }

        public void disableAllController()
        {
            for (int i = 0; i < playersController.Count; i++)
            {
                disableController(i);
            }
        }

        /// <summary>
        /// Clears the enable flag of the controller at list index id; the result reports whether
        /// the id passed the range check.
        /// </summary>
        public bool disableController(int id)
        {

            if (id > playersController.Count)
            {
                return false;
            }
            playersController[id].enable = false;
            return true;
        }

        public bool enableController(int id)
        {
            if (id > playersController.Count)
            {
                return false;
            }
            playersController[id].enable = true;
            return true;
        }

        /// <summary>
        /// Puts into the stand animation each player who is not attacking, recovering or using a
        /// special attack.
        /// </summary>
        public void allPlayersStand(bool alsoCheckStatus = true)
        {
            foreach (player player in playersControl)
            {
                if (alsoCheckStatus)
                {
                    if (!player.isAttacking() && !player.isRecoverying() && !player.isSPAttacking())
                    {
                        player.animator.Play("stand");
                    }
                }
            }
        }

        /// <summary>
        /// WaitForSeconds runs on scaled time, so coroutines waiting with it stall while timeScale
        /// is 0; menu input uses real time for that reason.
        /// </summary>
        public void pauseGame()
        {
            if (!networkGame)
            {
                Time.timeScale = 0;
            }
        }

        public void unPauseGame()
        {
            Time.timeScale = gameSpeed;
        }

        /// <summary>
        /// Looks up the current edges by name, has the camera recompute its limits, and resets
        /// ProCamera2D when useProCamera is set.
        /// </summary>
        public void assignStageEdge()
        {
            mainCamera.leftEdge = GameObject.Find(StageLeftEdge.name);
            mainCamera.rightEdge = GameObject.Find(StageRightEdge.name);
            mainCamera.resetCamEdge();
            if (useProCamera)
            {
                mainCamera.GetComponent<ProCamera2D>().Reset();
            }
        }

        /// <summary>
        /// For each resource in the stage data, loads the prefab, writes level-based stats onto its
        /// MainControl, logs them and queues it in resourcesQueue. spawnEnemy instantiates from
        /// this queue.
        /// </summary>
        public void loadResources()
        {

            foreach (var res in stageData.resourcesList)
            {
                GameObject obj = Resources.Load(res.path) as GameObject;
                MainControl control = obj.GetComponent<MainControl>();
                loadCharacterLevelData(res.name, res.loadDataName, res.level, ref control.characterData);
                UnityEngine.Debug.Log("Loaded level data name:" + res.name + ", level: " + control.characterData.level
                    + "\nHP: " + control.characterData.maxHp + "\nSP: " + control.characterData.maxSp + "\nSTR: " + control.characterData.STR
                    + "\nAI: " + res.AILevel);
                resourcesQueue.Add(obj);
            }
        }

        /// <summary>
        /// Registers a summoned enemy that the stage data did not list. It gets level data one
        /// below its host (host level 5 gives level 4) and a resourcesList entry, so spawnEnemy
        /// finds both the prefab and its settings.
        /// </summary>
        public void addResourcesFromHost(spawnData info, CharacterData host, int AILevel)
        {
            GameObject obj = Resources.Load("myPrefabs/" + info.enemyName) as GameObject;
            MainControl control = obj.GetComponent<MainControl>();
            loadCharacterLevelData(info.enemyName, info.enemyName, host.level - 1, ref control.characterData);
            UnityEngine.Debug.Log("Loaded level data name:" + host.name + ", level: " + control.characterData.level
                + "\nHP: " + control.characterData.maxHp + "\nSP: " + control.characterData.maxSp + "\nSTR: " + control.characterData.STR
                + "\nAI: " + AILevel);

            stageData.resourcesList.Add(new ResourcesList(info.enemyName, "myPrefabs/" + info.enemyName, host.level - 1, AILevel));

            resourcesQueue.Add(obj);
        }

        /// <summary>
        /// An empty or null dataFileName falls back to characterName as the file to load from the
        /// character data path.
        /// </summary>
        public void loadCharacterLevelData(string characterName, string dataFileName, int level, ref CharacterControl tmpChar)
        {
            dataFileHandler dataHandler = new dataFileHandler();
            CharacterLevelData[] cData;
            dataHandler.SetFilePath(SaveFilePath.CharacterDataPath);
            if (dataFileName == string.Empty || dataFileName == null)
            {
                cData = dataHandler.Load<CharacterLevelData[]>(characterName);
            }
            else
            {
                cData = dataHandler.Load<CharacterLevelData[]>(dataFileName);
            }

            tmpChar.setCharacterData(cData, level);
        }

        public void updateCharacterLevelData(string characterName, int level, ref CharacterControl tmpChar)
        {
            dataFileHandler dataHandler = new dataFileHandler();
            dataHandler.SetFilePath(SaveFilePath.CharacterDataPath);
            CharacterLevelData[] cData = dataHandler.Load<CharacterLevelData[]>(characterName);

            tmpChar.updateCharacterData(cData, level);
        }

        /// <summary>
        /// Called when a stage trigger is entered. It stops the blinking GO label and loads the
        /// named section as a trigger entry.
        /// </summary>
        public void triggerEnter(string pointName)
        {
            if (lblGo != null)
            {
                lblGo.GetComponent<blinkLabel>().Stop();
            }
            StartCoroutine(loadSection(pointName, true));
        }

        /// <summary>
        /// Only the right side is handled. Every object in the right edge group that lies left of
        /// the current right edge is hidden; the name check skips the group itself.
        /// </summary>
        public void checkAndDisableEdge(ScreenEdge dir = ScreenEdge.Right)
        {
            if (dir == ScreenEdge.Right)
            {
                if (StageRightEdgeGroup != null && StageRightEdge != null )
                {
                    Transform[] childTransforms = StageRightEdgeGroup.transform.GetComponentsInChildren<Transform>();
                    foreach (Transform children in childTransforms)
                    {
                        if (children.name != StageRightEdgeGroup.name)
                        {
                            if (children.position.x < StageRightEdge.transform.position.x)
                            {
                                children.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        public void setLeftEdge(string edgeName)
        {
            setEdge(edgeName, ScreenEdge.Left);
        }

        /// <summary>
        /// After a new right edge, edges already passed are hidden so the camera cannot go back to
        /// them.
        /// </summary>
        public void setRightEdge(string edgeName)
        {
            setEdge(edgeName, ScreenEdge.Right);
            checkAndDisableEdge(ScreenEdge.Right);
        }

        /// <summary>
        /// edgeName is a path below this object, such as "rightEdge/&lt;name&gt;". The previous
        /// edge of that side is hidden and the new one shown and given to the camera. When the
        /// camera is turned about Y, the edge is turned by the same angle: a camera at 30° adds 30°
        /// to the edge. Exceptions are logged and the old edge stays in place.
        /// </summary>
        public void setEdge(string edgeName, ScreenEdge dir)
        {
            if (edgeName != null)
            {
                try
                {
                    Transform obj = gameObject.transform.Find(edgeName);
                    if (obj != null)
                    {
                        GameObject edge = obj.gameObject;
                        UnityEngine.Debug.Log("Founded GameObject " + edge.name);
                        if (edge != null)
                        {
                            switch (dir)
                            {
                                case ScreenEdge.Left:
                                    if (StageLeftEdge != null)
                                    {
                                        StageLeftEdge.SetActive(false);
                                    }

                                    if (mainCamera.transform.eulerAngles.y != 0f)
                                    {
                                        edge.transform.eulerAngles = new Vector3(edge.transform.eulerAngles.x, edge.transform.eulerAngles.y + mainCamera.transform.eulerAngles.y, edge.transform.eulerAngles.z);
                                    }

                                    StageLeftEdge = edge;
                                    StageLeftEdge.gameObject.SetActive(true);
                                    mainCamera.leftEdge = edge;
                                    break;
                                case ScreenEdge.Right:
                                    if (StageRightEdge != null)
                                    {
                                        StageRightEdge.SetActive(false);
                                    }

                                    if (mainCamera.transform.eulerAngles.y != 0f)
                                    {
                                        edge.transform.eulerAngles = new Vector3(edge.transform.eulerAngles.x, edge.transform.eulerAngles.y + mainCamera.transform.eulerAngles.y, edge.transform.eulerAngles.z);
                                    }

                                    StageRightEdge = edge;
                                    StageRightEdge.gameObject.SetActive(true);
                                    mainCamera.rightEdge = edge;
                                    break;
                            }
                            mainCamera.resetCamEdge();
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
        }

        /// <summary>
        /// Writes a resume point to the cache: player status and positions, current section marked
        /// loaded, camera position and both edge paths. The next scene load then starts from here
        /// through Start and loadSection("checkpoint").
        /// </summary>
        public void saveCheckPoint()
        {
            savePlayerStatus();
            cache.keepPlayerStatus = true;
            cache.isCheckPoint = true;
            cache.checkpointSection = currentSection;
            cache.checkpointSection.sectionHasLoad = true;
            cache.camPosition = mainCamera.transform.position;
            cache.leftEdgeName = "leftEdge/" + StageLeftEdge.name;
            cache.rightEdgeName = "rightEdge/" + StageRightEdge.name;
            cache.Save();
        }

        /// <summary>
        /// Assigns each slot's character data and position to the matching cache fields and sets
        /// keepPlayerStatus, so the next PlayerAfterStart uses them.
        /// </summary>
        public void savePlayerStatus()
        {
            foreach (player player in playersControl)
            {
                switch (player.playerId)
                {
                    case 0:
                        cache.playerStatus = player.characterData;
                        cache.p1Position = player.gameObject.transform.position;
                        break;
                    case 1:
                        cache.player2Status = player.characterData;
                        cache.p2Position = player.gameObject.transform.position;
                        break;
                    case 2:
                        cache.player3Status = player.characterData;
                        cache.p3Position = player.gameObject.transform.position;
                        break;
                }
            }
            cache.keepPlayerStatus = true;
        }

        /// <summary>
        /// Ends every active buff on every player, 0.1 s apart, then clears its handle so the next
        /// caller starts a new run.
        /// </summary>
        public IEnumerator removeAllPlayersBuff()
        {
            foreach (player item in playersControl)
            {
                if (item.buffObjects.Count > 0)
                {
                    // OnBuffEnd takes each buff out of buffObjects, so a copy of the list is walked.
                    List<GameObject> buffs = new List<GameObject>(item.buffObjects);
                    for (int i = 0; i < buffs.Count; i++)
                    {
                        if (buffs[i] != null)
                        {
                            BuffBase buff = buffs[i].GetComponent<BuffBase>();
                            if (buff != null)
                            {
                                buff.OnBuffEnd();
                            }
                            yield return new WaitForSeconds(0.1f);
                        }
                    }
                }
            }
            _playersBuffRemoving = null;
        }

        /// <summary>
        /// Moves to the next scene once the buffs are gone and t seconds have passed. The current
        /// section's callWaveName and triggerName become the next stage and stage data file. Game
        /// time and player status go into the cache.
        /// </summary>
        public IEnumerator loadNextScene(float t = 0.0f)
        {
            if (_playersBuffRemoving == null)
            {
                _playersBuffRemoving = StartCoroutine(removeAllPlayersBuff());
            }

            yield return _playersBuffRemoving;

            yield return new WaitForSeconds(t);
            cache.selectedStage = currentSection.callWaveName;
            cache.stageDataFile = currentSection.triggerName;
            cache.isNewGame = false;
            cache.currentGameTime = _totalGameTime + (Time.time - _gameStartTime);
            cache.isCheckPoint = false;
            savePlayerStatus();

            cache.changeMusic = currentSection.changeMusic;
            cache.gameSpeed = gameSpeed;
            cache.Save();

            // Music that continues is detached from the camera, renamed "keepMusic" and kept
            // across the load; Start in the next scene picks it up by that name.
            if (!currentSection.changeMusic)
            {
                musicAudio.transform.parent = null;
                musicAudio.gameObject.name = "keepMusic";
                DontDestroyOnLoad(musicAudio);
            }

            StartCoroutine(FadeOutToScene("Loading", 2.0f));
        }

        /// <summary>
        /// Makes sectionName the current section and sets it up: story at start, next-scene
        /// hand-off, edges, music and spawning. The boss bar is shown only for BossFight.
        /// _loadingSection stays true until spawning ends.
        /// </summary>
        public virtual IEnumerator loadSection(string sectionName, bool isTriggerEnter = false)
        {
            // The checkpoint pseudo-section only restores the saved edges and writes a fresh
            // checkpoint. It does not change currentSection, which Start took from the cache.
            if (sectionName == "checkpoint")
            {
                setLeftEdge(cache.leftEdgeName);
                setRightEdge(cache.rightEdgeName);
                // On a resume the players load the saved status in their Start; writing it again
                // before then would store their fresh data instead.
                yield return null;
                saveCheckPoint();
                yield break;
            }

            if (sectionName == string.Empty)
            {
                UnityEngine.Debug.LogError("Error: Section Name cannot be null! Current section name = " + currentSection.sectionName +
                    ", isTriggerEnter = " + isTriggerEnter);
            }

            _loadingSection = true;
            // Sections are matched by exact name, and a missing one is only logged.
            currentSection = stageData.stageSections.Find((StageSection item) => { return item.sectionName == sectionName; });

            if (currentSection == null)
            {
                UnityEngine.Debug.LogError("Cannot find the section " + sectionName);
            }

            try
            {
                checkAndShowStoryDataAtStart(sectionName);
                if (currentSection.sectionType == SectionType.NextScene)
                {
                    StartCoroutine(loadNextScene());
                }

                // An edge is moved only when the section names a different one than the edge
                // already active.
                if (currentSection.sectionLeftEdgeName != string.Empty)
                {
                    if (StageLeftEdge == null || StageLeftEdge.name != currentSection.sectionLeftEdgeName)
                    {
                        UnityEngine.Debug.Log("left edge set." + currentSection.sectionLeftEdgeName);
                        setLeftEdge(currentSection.sectionLeftEdgeName);
                    }
                }

                if (currentSection.sectionRightEdgeName != string.Empty)
                {
                    if (StageRightEdge == null || StageRightEdge.name != currentSection.sectionRightEdgeName)
                    {
                        UnityEngine.Debug.Log("right edge set." + currentSection.sectionRightEdgeName);
                        setRightEdge(currentSection.sectionRightEdgeName);
                    }
                }

                if (currentSection.changeMusic && currentSection.sectionType != SectionType.NextScene)
                {
                    changeMusic(currentSection.changeMusicId, currentSection.isMusicLoop);
                }

                if (currentSection.sectionType == SectionType.Clear && !_loadingSection)
                {
                    pauseAllEnemiesAI();
                    StartCoroutine(koClear(0.5f, 1.0f));
                }

                currentSection.sectionHasLoad = true;
            }
            catch (UnityException ex)
            {
                UnityEngine.Debug.LogError(ex.Message);
            }

            mainCamera.resetCamEdge();

            // Ally loop data is replaced only when the new section has some, so earlier ally loops
            // continue otherwise.
            var tmpSpawn = stageData.getAlliesLoopData(currentSection);
            if (tmpSpawn.Count > 0)
            {
                loopAlliesDatas = tmpSpawn;
            }

            // The stage data filters loop entries by the number of players.
            loopSpawnDatas = stageData.getEnemiesLoopData(currentSection, playersControl.Count);
            if (currentSection.isAlliesSection)
            {
                if (_loopAlliesDataSpawning == null)
                {
                    _loopAlliesDataSpawning = StartCoroutine(spawnEnemy(currentSection.spawnDatas, true));
                }
            }
            else
            {
                // When a trigger is entered in a section that gates spawns on target HP, entries
                // that are neither loop nor target spawn at once, ahead of the HP-gated spawn
                // below.
                if (isTriggerEnter)
                {
                    if (currentSection.loopSpawnWithTargetHP)
                    {
                        List<spawnData> noTargetItems = new List<spawnData>();
                        noTargetItems = currentSection.spawnDatas.FindAll((spawnData value) => 
                        {
                            return !value.isLoop && !value.isTarget;
                        });

                        if (noTargetItems != null)
                        {
                            StartCoroutine(spawnEnemy(noTargetItems));
                        }
                    }

                }

                // Only one enemy spawn run at a time. When one is already running, this section's
                // list is not spawned here.
                if (_loopDataSpawning == null)
                {
                    _loopDataSpawning = StartCoroutine(spawnEnemy(currentSection.spawnDatas, false, currentSection.loopSpawnWithTargetHP));
                }
                // Waiting here keeps _loadingSection true until the spawn run finishes.
                yield return _loopDataSpawning;
            }


            if (currentSection.sectionType == SectionType.BossFight)
            {
                _bossHP.gameObject.SetActive(true);
            }
            else
            {
                _bossHP.gameObject.SetActive(false);
            }
            _loadingSection = false;
        }

        /// <summary>
        /// Waits for any pausing story to end, stops enemy AI, plays the camera exit transition,
        /// and loads the scene after t seconds.
        /// </summary>
        IEnumerator FadeOutToScene(string sceneName, float t = 2.0f)
        {
            while (_showingStory)
            {
                yield return null;
            }
            stopAllEnemysAI();
            yield return new WaitForSeconds(0.1f);
            mainCamera.gameObject.GetComponent<ProCamera2DTransitionsFX>().TransitionExit();
            yield return new WaitForSeconds(t);

            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
        }

        /// <summary>
        /// Story sections whose triggerName equals the given section name, in story file order.
        /// </summary>
        public List<storyDataSection> StoryHasTrigger(string sectionName)
        {
            List<storyDataSection> result = storyControl.sections.FindAll((storyDataSection item) => { return item.triggerName == sectionName; });
            return result;
        }

        /// <summary>
        /// Returns "parent/name", the same form as the section's edge-clear names that stageCheck
        /// compares against.
        /// </summary>
        public string getEdgePathName(GameObject obj)
        {
            return obj.transform.parent.gameObject.name + "/" + obj.name;
        }

        /// <summary>
        /// Main stage loop, running until _stageClear is set. When checking is on and no section
        /// load or story is in progress, it checks in order: targets, respawns and HP-triggered
        /// story; ally respawns; section clear and the move to the next section; all players dead;
        /// stuck players; and dead or stuck enemies. Each pass waits 0.5 s plus stageCheckPeriod,
        /// with 7.5 s more when fewer joysticks than players are connected.
        /// </summary>
        IEnumerator stageCheck()
        {
            while (!_stageClear)
            {
                if (enableStageChecking && !_loadingSection && !_showingStory)
                {
                    if (currentSection != null)
                    {
                        bool isTargetAllDie = true;
                        if (currentSection.sectionType == SectionType.Target || currentSection.sectionType == SectionType.BossFight)
                        {
                            // Once all targets are dead, loop spawning stops and the boss bar
                            // hides.
                            isTargetAllDie = checkAllTargetsDie();
                            if (isTargetAllDie)
                            {
                                loopSpawnDatas = new List<spawnData>();
                                if (_bossHP.gameObject.activeInHierarchy)
                                {
                                    _bossHP.gameObject.SetActive(false);
                                }
                            }

                            // When only targets remain, loop enemies are spawned again to keep the
                            // fight going.
                            if (inScenesEnemies.Count <= inScenesTargets.Count && !isTargetAllDie)
                            {
                                UnityEngine.Debug.Log("All enemies has kill but target. spawn more enemies now.");

                                if (_loopDataSpawning == null)
                                {
                                    _loopDataSpawning = StartCoroutine(spawnEnemy(loopSpawnDatas, false, currentSection.loopSpawnWithTargetHP));
                                }
                            }

                            checkShowRealtimeStory(currentSection.sectionName);
                        }

                        // Allies are respawned from the loop list only when none are left.
                        if (inScenesAllies.Count <= 0 && loopAlliesDatas.Count > 0)
                        {
                            if (_loopAlliesDataSpawning == null)
                            {
                                _loopAlliesDataSpawning = StartCoroutine(spawnEnemy(loopAlliesDatas, true));
                            }
                        }

                        // isTargetAllDie stays true outside Target and BossFight sections, so
                        // there only the enemy check decides.
                        if (checkAllSectionEnemiesDie() && isTargetAllDie)
                        {
                            if (currentSection.sectionLeftEdgeNameClear != string.Empty && currentSection.sectionLeftEdgeNameClear != getEdgePathName(StageLeftEdge))
                            {
                                UnityEngine.Debug.Log("Set Left edge.");
                                setLeftEdge(currentSection.sectionLeftEdgeNameClear);
                            }
                            if (currentSection.sectionRightEdgeNameClear != string.Empty && currentSection.sectionRightEdgeNameClear != getEdgePathName(StageRightEdge))
                            {
                                UnityEngine.Debug.Log("Set Right edge.");
                                setRightEdge(currentSection.sectionRightEdgeNameClear);
                            }

                            // A Trigger next section waits for the players to reach the trigger;
                            // the GO label blinks to point the way. Escape, Fight, Target and
                            // BossFight load callWaveName at once. NextScene leaves after 6
                            // seconds, and Clear ends the stage.
                            if (currentSection.nextSectionType == SectionType.Trigger)
                            {
                                checkAndShowStoryDataAtEnd();
                                if (lblGo != null && !lblGo.GetComponent<blinkLabel>().waitToBlink)
                                {
                                    lblGo.GetComponent<blinkLabel>().StartBlinking(4f);
                                }
                            }
                            else if (currentSection.nextSectionType == SectionType.Escape)
                            {
                                checkAndShowStoryDataAtEnd();

                                StartCoroutine(loadSection(currentSection.callWaveName));

                                if (lblGo != null && !lblGo.GetComponent<blinkLabel>().waitToBlink)
                                {
                                    lblGo.GetComponent<blinkLabel>().StartBlinking(4f);
                                }
                            }
                            else if (currentSection.nextSectionType == SectionType.Fight)
                            {
                                checkAndShowStoryDataAtEnd();

                                StartCoroutine(loadSection(currentSection.callWaveName));
                            }
                            else if (currentSection.nextSectionType == SectionType.Target || currentSection.nextSectionType == SectionType.BossFight)
                            {
                                checkAndShowStoryDataAtEnd();

                                StartCoroutine(loadSection(currentSection.callWaveName));
                            }
                            else if (currentSection.nextSectionType == SectionType.NextScene)
                            {
                                checkAndShowStoryDataAtEnd();
                                StartCoroutine(loadNextScene(6));
                            }
                            else if (currentSection.nextSectionType == SectionType.Clear && !_loadingSection && !_showingStory)
                            {
                                // Kill all enemy and clear.
                                StartCoroutine(koClear(1.5f, 0.3f));
                                killAllEnemies();
                                checkAndKillObjects();
                            }
                        }
                    }

                    // The stage fails once every player is down with no lives left.
                    if (allPlayersDie())
                    {
                        UnityEngine.Debug.Log("Player has died.");
                        StartCoroutine(stageFail(2f));
                    }
                    yield return new WaitForSeconds(0.5f);

                    foreach (player player in playersControl)
                    {
                        // Stuck players still alive are moved back into view after
                        // checkStatusTime.
                        if (isObjectStuck(player.gameObject) && !player.hasDied)
                        {
                            StartCoroutine(rePositionTarget(player.gameObject));
                        }
                    }

                    checkAndKillObjects();
                }

                // Fewer connected joysticks than players opens the controller applet and lengthens
                // this pass by 7.5 s.
                if (ReInput.controllers.joystickCount < players.Count)
                {
                    refreshJoystickStat();
                    yield return new WaitForSeconds(7.5f);
                }
                yield return new WaitForSeconds(stageCheckPeriod);
            }
        }

        public void refreshJoystickStat()
        {
            UnityEngine.Debug.Log("Joystick connected / disconnected. Refresh the status ...");
            menuScript.ShowSwitchControllerApplet();
        }

        /// <summary>
        /// Runs the menu script's joystick cleanup once per controller, fetches the system player
        /// when needed and adds the system players.
        /// </summary>
        public void reConnectAllJoysticks()
        {
            foreach (playerController item in playersController)
            {
                menuScript.CleanAndReassignJoystickPlayer();
            }

            if (systemPlayer == null)
            {
                systemPlayer = ReInput.players.GetSystemPlayer();
            }

            menuScript.addAllSystemPlayer();
        }

        /// <summary>
        /// True when no enemies other than targets remain in the scene.
        /// </summary>
        public bool allLoopEnemiesDie()
        {
            if (inScenesEnemies.Count <= inScenesTargets.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when every player has died and has no lives left. An empty player list also
        /// gives true.
        /// </summary>
        public bool allPlayersDie()
        {
            foreach (player player in playersControl)
            {
                if (!player.hasDied)
                {
                    return false;
                }
                if (player.characterData.lp > 0 )
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An object counts as stuck when any of these holds: it fell below y = -30; it is in
        /// "hitfly" or "falling" with zero velocity; it is knocked down while still moving by lerp;
        /// its AI reports it stuck; or it is a player beyond one of the camera's player walls.
        /// </summary>
        public bool isObjectStuck(GameObject obj)
        {
            if (obj != null)
            {
                MainControl ctl = obj.GetComponent<MainControl>();
                Rigidbody _rigid = obj.GetComponent<Rigidbody>();

                if (ctl != null && _rigid != null && ctl.animator != null)
                {
                    if (ctl.transform.position.y < -30f)
                    {
                        return true;
                    }

                    if (ctl.animator.IsAnimationPlaying("hitfly") && _rigid.velocity == Vector3.zero)
                    {
                        return true;
                    }

                    if (ctl.animator.IsAnimationPlaying("falling") && _rigid.velocity == Vector3.zero)
                    {
                        return true;
                    }

                    if (ctl.isKnockdown && ctl.isLerp())
                    {
                        return true;
                    }

                    SetAI AI = ctl.GetComponent<SetAI>();
                    if (AI != null && AI.checkSuck())
                    {
                        return true;
                    }

                    if (ctl.tag == "player")
                    {
                        if (ctl.transform.position.x < playerWallLeft.transform.position.x) 
                        {
                            return true;
                        }

                        if (ctl.transform.position.x > playerWallRight.transform.position.x) 
                        {
                            return true;
                        }
                    } 
                    
                }
            }
            return false;
        }

        /// <summary>
        /// Renderer.isVisible is false when no camera renders the object. spawnItem then moves such
        /// items back into view.
        /// </summary>
        public bool checkItemOutOfRange(GameObject obj)
        {
            if (obj != null)
            {
                if (!obj.GetComponent<Renderer>().isVisible)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts real-time story sections for this section that wait on target HP. Each starts
        /// once the summed target HP falls below its showTargetBelowHP share of the maximum, and
        /// only if it has not been shown.
        /// </summary>
        public void checkShowRealtimeStory(string sectionName)
        {
            if (stageData.storyFileName != string.Empty)
            {
                List <storyDataSection> sects = StoryHasTrigger(sectionName);
				if (sects != null)
				{
					for (int i = 0; i < sects.Count; i++)
					{
						if ((sects[i].type == showStoryType.Normal) ||
                            (sects[i].type == showStoryType.RealTimeEventEnd))
						{
							if (sects[i].targetHPCheck)
							{
								if (sects[i] != null && !sects[i].hasShow )
								{
									if (targetHPCheck(sects[i].targetHPCheck, sects[i].showTargetBelowHP))
									{
										currentStoryData = sects[i];
										StartCoroutine(StartStoryShow(sects[i]));
									}
								}
							}
						}
					}
                }
            }
        }

        /// <summary>
        /// Starts every story section for this section of type Normal or PauseAtEventStart that
        /// does not wait on target HP. StartStoryShow skips any already shown.
        /// </summary>
        public void checkAndShowStoryDataAtStart(string sectionName)
        {
            if (stageData.storyFileName != string.Empty)
            {
                List<storyDataSection> sects = StoryHasTrigger(sectionName);
                if (sects != null)
                {
                    for (int i = 0; i < sects.Count; i++)
                    {
                        if ((sects[i].type == showStoryType.Normal) ||
                            (sects[i].type == showStoryType.PauseAtEventStart))
                        {
                            if (!sects[i].targetHPCheck)
                            {
                                if (sects[i] != null)
                                {
                                    currentStoryData = sects[i];
                                    StartCoroutine(StartStoryShow(sects[i]));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the first story section for the current section that is shown at event end, does
        /// not wait on HP and has not been shown yet. It returns true in that case so koClear waits
        /// for the story.
        /// </summary>
        public bool checkAndShowStoryDataAtEnd()
        {
            if (stageData.storyFileName != string.Empty)
            {
                List<storyDataSection> sects = StoryHasTrigger(currentSection.sectionName);
                if (sects != null)
                {
                    for (int i = 0; i < sects.Count; i++)
                    {
                        if ((sects[i].type == showStoryType.RealTimeEventEnd) ||
                            (sects[i].type == showStoryType.PauseAtEventEnd))
                        {
                            if (!sects[i].targetHPCheck)
                            {
                                if (sects[i] != null && !sects[i].hasShow)
                                {
                                    currentStoryData = sects[i];
                                    StartCoroutine(StartStoryShow(sects[i]));
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Called by the dialogue on click; it ends the wait on the current line.
        /// </summary>
        public void OnStoryDialogueClick()
        {
            _showingStorySection = false;
        }

        /// <summary>
        /// The parameter shadows the currentSection field. Normal and RealTimeEventEnd stories run
        /// as narration at the top of the screen while play goes on. Every other type pauses the
        /// game and shows the bottom dialogue one line per click. hasShow is set first so the same
        /// section does not start twice.
        /// </summary>
        IEnumerator StartStoryShow(storyDataSection currentSection)
        {
            if (currentSection != null && !currentSection.hasShow)
            {
                currentSection.hasShow = true;
                if (currentSection.type == showStoryType.Normal || currentSection.type == showStoryType.RealTimeEventEnd)
                {
                    yield return new WaitForSeconds(currentSection.showDelay);
                    // Show Narrative Text
                    UILabel topLbl = dialogueTop.transform.Find("Label").GetComponent<UILabel>();
                    TMP_Text topTMPText = dialogueTop.transform.Find("TMPLabel").GetComponent<TMP_Text>();
                    // Each narration line fades in over 0.75 s of frame time, stays for its
                    // showingTime, then fades out. The text's alpha is restored to full afterwards
                    // for the next line.
                    for (int i = 0; i < currentSection.storyDetails.Count; i++)
                    {
                        dialogueTop.SetActive(true);
                        if (currentSection.fontLib == fontType.TextmeshPro)
                        {
                            topLbl.text = string.Empty;
                            topTMPText.SetText(LocalizationManager.GetTranslation(currentSection.storyDetails[i].termID, true));
                        }
                        else
                        {
                            topTMPText.SetText(string.Empty);
                            topLbl.text = LocalizationManager.GetTranslation(currentSection.storyDetails[i].termID, true);
                        }

                        // A last line with a negative showingTime stays on screen until something
                        // clears hasShow.
                        if (i == currentSection.storyDetails.Count - 1 && currentSection.storyDetails[i].showingTime < 0)
                        {
                            while (currentSection.hasShow)
                            {
                                yield return null;
                            }
                        }
                        else
                        {
                            TextMeshPro topTMP = topTMPText.GetComponent<TextMeshPro>();
                            Color32 fromFadeColor = new Color32(topTMP.faceColor.r, topTMP.faceColor.g, topTMP.faceColor.b, 0);
                            Color32 toFadeColor = new Color32(topTMP.faceColor.r, topTMP.faceColor.g, topTMP.faceColor.b, topTMP.faceColor.a);
                            byte endFadeAlpha = topTMP.faceColor.a;
                            float fadeTime = 0.75f;
                            float currTime = 0f;
                            topTMP.faceColor = fromFadeColor;
                            // The alpha rises toward its stored value in steps polled every 0.05
                            // s; the fade out below updates every frame instead.
                            while (topTMP.faceColor.a < endFadeAlpha)
                            {
                                topTMP.faceColor = Color32.Lerp(fromFadeColor, toFadeColor, currTime);
                                currTime += Time.deltaTime / fadeTime;
                                yield return new WaitForSeconds(0.05f);
                            }
                            yield return new WaitForSeconds(currentSection.storyDetails[i].showingTime);
                            currTime = 0f;
                            // Fade Out Label
                            while (topTMP.faceColor.a > fromFadeColor.a)
                            {
                                topTMP.faceColor = Color32.Lerp(toFadeColor, fromFadeColor, currTime);
                                currTime += Time.deltaTime / fadeTime;
                                yield return null;
                            }
                            topTMP.faceColor = new Color32(topTMP.faceColor.r, topTMP.faceColor.g, topTMP.faceColor.b, endFadeAlpha);
                        }
                    }
                    dialogueTop.SetActive(false);
                }
                else
                {
                    // Dialogue mode: after showDelay the joystick is hidden, controls are blocked
                    // and players stand. After another 0.5 s time stops. The wait loops below use
                    // plain frame yields, which still run while timeScale is 0.
                    _showingStory = true;
                    _showingStorySkip = false;
                    yield return new WaitForSeconds(currentSection.showDelay);

                    playersController[0].hideJoystick = true;
                    playersController[0].forceHideJoystick();
                    if (dialogueTop.activeInHierarchy)
                    {
                        dialogueTop.SetActive(false);
                    }
                    disableAllController();
                    allPlayersStand();
                    yield return new WaitForSeconds(0.5f);
                    pauseGame();

                    // Links the dialogue to this controller so that its click handler can call
                    // OnStoryDialogueClick.
                    if (dialogueBottom.GetComponent<storyDialogue>().stageControl == null)
                    {
                        dialogueBottom.GetComponent<storyDialogue>().stageControl = this;
                    }
                    while (_showingStory)
                    {
                        UITexture char_img1 = dialogueBottom.transform.Find("char_img1").GetComponent<UITexture>();
                        UITexture char_img2 = dialogueBottom.transform.Find("char_img2").GetComponent<UITexture>();
                        for (int i = 0; i < currentSection.storyDetails.Count; i++)
                        {
                            _showingStorySection = true;
                            // The line is redrawn each frame until a click clears
                            // _showingStorySection. The portrait is placed left or right, mirrored
                            // when flipImg is set, and both portraits hide when no image is named.
                            while (_showingStorySection)
                            {
                                dialogueBottom.SetActive(true);

                                dialogueBottom.transform.Find("Label").GetComponent<UILabel>().text = LocalizationManager.GetTranslation(currentSection.storyDetails[i].termID, true);
                                // Show Image
                                if (currentSection.storyDetails[i].imgName != string.Empty)
                                {
                                    Texture2D tex2D = Resources.Load("CharacterImage/" + currentSection.storyDetails[i].imgName, typeof(Texture2D)) as Texture2D;
                                    switch (currentSection.storyDetails[i].imagePos)
                                    {
                                        case ImagePosition.posLeft:
                                            char_img1.GetComponent<UITexture>().enabled = true;
                                            char_img1.mainTexture = tex2D;
                                            char_img2.GetComponent<UITexture>().enabled = false;

                                            if (currentSection.storyDetails[i].flipImg)
                                            {
                                                char_img1.transform.localScale = new Vector3(-1, 1, 1);
                                            }
                                            else
                                            {
                                                char_img1.transform.localScale = new Vector3(1, 1, 1);
                                            }
                                            break;
                                        case ImagePosition.posRight:
                                            char_img2.GetComponent<UITexture>().enabled = true;
                                            char_img2.mainTexture = tex2D;
                                            char_img1.GetComponent<UITexture>().enabled = false;
                                            if (currentSection.storyDetails[i].flipImg)
                                            {
                                                char_img2.transform.localScale = new Vector3(-1, 1, 1);
                                            }
                                            else
                                            {
                                                char_img2.transform.localScale = new Vector3(1, 1, 1);
                                            }
                                            break;
                                        default:
                                            char_img1.GetComponent<UITexture>().enabled = true;
                                            char_img1.mainTexture = tex2D;
                                            char_img2.GetComponent<UITexture>().enabled = false;
                                            if (currentSection.storyDetails[i].flipImg)
                                            {
                                                char_img1.transform.localScale = new Vector3(-1, 1, 1);
                                            }
                                            else
                                            {
                                                char_img1.transform.localScale = new Vector3(1, 1, 1);
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    char_img1.mainTexture = null;
                                    char_img1.GetComponent<UITexture>().enabled = false;
                                    char_img2.mainTexture = null;
                                    char_img2.GetComponent<UITexture>().enabled = false;
                                }

                                // Once skip is set, each later line breaks out before its first
                                // yield, so all remaining lines pass within the same frame and the
                                // dialogue closes.
                                if (_showingStorySkip)
                                {
                                    break;
                                }
                                yield return null;

                            }
                            _showingStorySection = false;
                        }
                        // Cleared after one pass over the lines, so the outer loop runs once.
                        _showingStory = false;
                    }
                    playersController[0].hideJoystick = false;
                    currentSection.hasShow = true;

                    dialogueBottom.SetActive(false);
                    // Controls come back after 0.15 s and time resumes.
                    StartCoroutine(disableAllController(0.15f));
                    unPauseGame();
                }
            }
        }

        /// <summary>
        /// Waits checkStatusTime, then checks again. A still-stuck object stops any knockdown lerp,
        /// falls invincible if it was not knocked down, and is placed at a random point in the
        /// camera's left or right box, whichever side of the camera centre it is on.
        /// </summary>
        private IEnumerator rePositionTarget(GameObject target)
        {
            if (target != null)
            {
                UnityEngine.Debug.Log(target.name + " has stuck in the wall. Start counting..");
            }
            yield return new WaitForSeconds(checkStatusTime);

            if (target != null && isObjectStuck(target))
            {
                MainControl control = target.GetComponent<MainControl>();
                UnityEngine.Debug.Log(target.name + " still stuck in the wall. Move to restart point. ");
                if (control.isKnockdown && control.isLerp())
                {
                    control.stopLerp();
                }
                if (control.animator != null) 
                {
                    if (!control.isKnockdown)
                    {
                        control.animator.Play("falling");
                        control.grounded = false;
                        if (!control.isInvincible())
                        {
                            StartCoroutine(control.setInvincible());
                            StartCoroutine(control.invincibleEffect());
                        }
                    }
                }
                if (target.transform.position.x < mainCamera.transform.position.x)
                {
                    target.transform.position = getRandomPointInCollider(mainCamera.leftPoint.GetComponent<BoxCollider>());
                }
                else
                {
                    target.transform.position = getRandomPointInCollider(mainCamera.rightPoint.GetComponent<BoxCollider>());
                }
            }
        }

        /// <summary>
        /// Ends the stage as failed. It stops the stage loop, fades the music out over 2 s, and
        /// after showAfterSecs shows the fail menu and plays the fail clip once.
        /// </summary>
        IEnumerator stageFail(float showAfterSecs)
        {
            _stageClear = true;
            yield return StartCoroutine(FadingAudio(musicAudio, 2.0f, FadeAudio.Out));
            yield return new WaitForSeconds(showAfterSecs);
            playersController[0].hideJoystick = true;
            playersController[0].forceHideJoystick();
            endType = StageEndType.fail;
            clearMenu.SetActive(true);
            clearMenu.GetComponent<StageEndMenu>().showFailMenu();
            StartCoroutine(startMusic(musicAudio, bgMusicList[stageData.failMusicIdx], false));
        }

        /// <summary>
        /// Ends the stage as cleared, once only. Time runs at speed while the music fades and the
        /// records are written. Game time is stored divided by gameSpeed: 450 s of Time.time at 1.5
        /// gives 300. A stored clear time of 0 counts as no record; otherwise the lower time is
        /// kept, so 280 replaces 300.
        /// </summary>
        public IEnumerator koClear(float t, float speed)
        {
            if (!_stageClear)
            {
                int totalKOCounts = 0;
                foreach (player item in playersControl)
                {
                    totalKOCounts += item.characterData.koCount;
                }
                StartCoroutine(FadingAudio(musicAudio, 3f, FadeAudio.Out));

                Time.timeScale = speed;
                _stageClear = true;
                endType = StageEndType.clear;
                cache.currentGameTime = (_totalGameTime + (Time.time - _gameStartTime)) / gameSpeed;
                cache.gameSpeed = gameSpeed;
                cache.Save();

                string stageName = stageData.stageName;
                save.StageRecordInfo[stageName].isEnable = true;
                save.StageRecordInfo[stageName].isClear = true;
                save.StageRecordInfo[stageName].koCount = totalKOCounts;
                save.StageRecordInfo[stageName].clearLevel = stageData.difficulty;
                save.totalKOCount += totalKOCounts;

                if (save.StageRecordInfo[stageName].clearTime == 0f)
                {
                    save.StageRecordInfo[stageName].clearTime = cache.currentGameTime;
                }
                else
                {
                    if (cache.currentGameTime < save.StageRecordInfo[stageName].clearTime)
                    {
                        save.StageRecordInfo[stageName].clearTime = cache.currentGameTime;
                    }
                }
                
                AchievementsStateChange(GameState.StageClear);

                CheckAchievements();

                save.Save();

                // After t seconds any end story runs. Player input is then turned off, buffs are
                // removed, KO counts are added to the game and life totals, and each character's
                // JSON is saved before the clear menu.
                yield return new WaitForSeconds(t);

                if (checkAndShowStoryDataAtEnd())
                {
                    while (_showingStory)
                    {
                        yield return null;
                    }
                    yield return new WaitForSeconds(1f);
                }

                foreach (playerController item in playersController)
                {
                    item.enabled = false;
                }

                if (_playersBuffRemoving == null)
                {
                    _playersBuffRemoving = StartCoroutine(removeAllPlayersBuff());
                }

                yield return _playersBuffRemoving;

                foreach (player item in playersControl)
                {
                    if (item.animator.IsAnimationPlaying("walking") || item.animator.IsAnimationPlaying("falling"))
                    {
                        item.animator.Play("stand");
                    }
                    item.characterData.koCountInGame += item.characterData.koCount;
                    item.characterData.koCountInLife += item.characterData.koCount;
                    item.characterData.saveJSON(item.characterData.name + ".json");
                }

                Time.timeScale = gameSpeed;

                yield return new WaitForSeconds(2.50f);
                StartCoroutine(stageClear());
            }
        }

        /// <summary>
        /// Hides the joystick, shows the clear menu with scores after secs, and plays the victory
        /// clip once after any running fade.
        /// </summary>
        IEnumerator stageClear(float secs = 0.0f)
        {
            playersController[0].hideJoystick = true;
            playersController[0].forceHideJoystick();

            yield return new WaitForSeconds(secs);
            clearMenu.SetActive(true);
            clearMenu.GetComponent<StageEndMenu>().initScorePanel(players.Count, cache.currentGameTime, playersControl);
            clearMenu.GetComponent<StageEndMenu>().showClearMenu();
            StartCoroutine(startMusic(musicAudio, bgMusicList[stageData.victoryMusicIdx], false));

            while (_fadingOutAudio)
            {
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(1f);
        }
        
        /// <summary>
        /// False when there is no current section, true when no enemies remain, and otherwise true
        /// only when every non-null enemy has died.
        /// </summary>
        public bool checkAllSectionEnemiesDie()
        {
            if (currentSection!=null)
            {

                if (inScenesEnemies.Count == 0)
                {
                    return true;
                }

                foreach (GameObject obj in inScenesEnemies)
                {
                    if (obj != null && !obj.GetComponent<MainControl>().hasDied)
                    {
                        return false;
                    }
                }
            }
            else 
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// False outside Target and BossFight sections and true when no targets are listed.
        /// Otherwise it is false while any enemy named in inScenesTargets is still alive.
        /// </summary>
        public bool checkAllTargetsDie()
        {
            if (currentSection != null) 
            {
                if (currentSection.sectionType != SectionType.Target && currentSection.sectionType != SectionType.BossFight)
                {
                    return false;
                }

                if (inScenesTargets.Count == 0)
                {
                    return true;
                }

                foreach (GameObject obj in inScenesEnemies)
                {
                    foreach (string item in inScenesTargets)
                    {
                        if (obj.name == item)
                        {
                            if (!obj.GetComponent<MainControl>().hasDied)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Cleans up allies and enemies. An ally below y = -5 is put back at y = 5 with its
        /// velocity cleared, while an enemy below -5 gets rePositionTarget. Dead, grounded and
        /// downed objects are removed through killAlly or killEnemy.
        /// </summary>
        public void checkAndKillObjects()
        {
            for (int i = 0; i < inScenesAllies.Count; i++)
            {
                GameObject obj = inScenesAllies[i];
                MainControl objControl = obj.GetComponent<MainControl>();
                if (obj != null)
                {
                    if (obj.transform.position.y < -5f)
                    {
                        obj.transform.position = new Vector3(obj.transform.position.x, 5f, obj.transform.position.z);
                        obj.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    }

                    if (isObjectStuck(obj))
                    {
                        StartCoroutine(rePositionTarget(obj));
                    }

                    if (objControl.hasDied && objControl.grounded && objControl.isDown())
                    {
                        killAlly(obj);
                    }
                }
            }

            for (int i = 0; i < inScenesEnemies.Count; i++)
            {
                GameObject obj = inScenesEnemies[i];
                MainControl objControl = obj.GetComponent<MainControl>();
                if (obj != null)
                {
                    if (obj.transform.position.y < -5f)
                    {
                        StartCoroutine(rePositionTarget(obj));
                    }

                    if (isObjectStuck(obj))
                    {
                        StartCoroutine(rePositionTarget(obj));
                    }

                    if (objControl.hasDied && objControl.grounded && objControl.isDown())
                    {
                        if (currentSection != null)
                        {
                            // In a boss fight a dead target stays in the scene until all targets
                            // are dead, then all are removed; non-target enemies are removed at
                            // once.
                            if (currentSection.sectionType == SectionType.BossFight)
                            {
                                if (checkAllTargetsDie())
                                {
                                    if (inScenesTargets.Contains(obj.name))
                                    {
                                        inScenesTargets.Remove(obj.name);
                                    }
                                    killEnemy(obj);
                                }
                                else
                                {
                                    if (!inScenesTargets.Contains(obj.name))
                                    {
                                        killEnemy(obj);
                                    }
                                }
                            }
                            else
                            {
                                if (inScenesTargets.Contains(obj.name))
                                {
                                    inScenesTargets.Remove(obj.name);
                                }
                                killEnemy(obj);
                            }
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each enemy's HP goes to -1: 40 minus (40 + 1). The enemy is knocked down and pushed 12
        /// units along x against its facing and 5.5 up.
        /// </summary>
        public void killAllEnemies()
        {
            for (int i = 0; i < inScenesEnemies.Count; i++)
            {
                GameObject obj = inScenesEnemies[i];
                MainControl objControl = obj.GetComponent<MainControl>();
                if (obj != null)
                {
                    objControl.characterData.hp -= (objControl.characterData.hp + 1);
                    objControl.hitDown();

                    objControl.GetComponent<Rigidbody>().AddForce(new Vector3((12) * -objControl.faceDirection, 5.5f, 0f));
                }
            }
        }

        /// <summary>
        /// The waitingKill check keeps an ally from being removed twice; it is taken from the list
        /// and destroyed after 1 second.
        /// </summary>
        public void killAlly(GameObject allyObj)
        {
            enemy enemyCtl = allyObj.GetComponent<enemy>();

            if (!enemyCtl.waitingKill)
            {
                inScenesAllies.Remove(allyObj);
                enemyCtl.killAfter(1f);
            }
        }

        /// <summary>
        /// Counts a kill once per enemy. Experience and kill totals grow. The player whose object
        /// name equals lastHitCharacter, such as "player0", gets the KO and experience. A fixed
        /// drop item spawns; otherwise dropItemRate gives the chance of a random item.
        /// </summary>
        public void killEnemy(GameObject enemyObject)
        {
            enemy enemyControl = enemyObject.GetComponent<enemy>();
            if (!enemyControl.waitingKill)
            {
                CharacterData _enemy = enemyControl.characterData;

                totalExpGain += _enemy.exp;
                totalKill++;
                AchievementsStateChange(GameState.EnemiesKilled);
                CheckAchievements();

                GameObject player = players.Find((GameObject obj) => { return obj.name == enemyControl.characterData.lastHitCharacter; });
                if (player != null)
                {
                    player.GetComponent<MainControl>().characterData.koCount++;
                    player.GetComponent<MainControl>().characterData.expGain += _enemy.exp;
                }

                if (enemyControl.dropItem != DropItem.none)
                {
                    StartCoroutine(spawnItem(enemyControl.transform.position, enemyControl.dropItem, 0.3f));
                }
                else
                {
                    if (enemyControl.dropItemRate > 0)
                    {
                        if (getRandomPercentage(enemyControl.dropItemRate))
                        {
                            StartCoroutine(spawnItem(enemyControl.transform.position, DropItem.random, 0.3f));
                        }
                    }
                }
                inScenesEnemies.Remove(enemyObject);
                enemyControl.killAfter(1f);
            }
        }

        /// <summary>
        /// Wraps a drop item as quantity 1 and spawns it after afterSecs, with no random throw
        /// direction.
        /// </summary>
        IEnumerator spawnItem(Vector3 position, DropItem dropItem, float afterSecs)
        {
            dropItemResult item = new dropItemResult();
            item.item = dropItem;
            item.qty = 1;
            yield return new WaitForSeconds(afterSecs);
            StartCoroutine(spawnItem(position, item, 0f, false));
        }

        /// <summary>
        /// A random drop is rolled from the stage's drop list, or from the default roll when the
        /// list is empty. The prefab whose name matches the item's enum name is given the quantity,
        /// spawned after afterSecs and thrown upward. After 0.25 s an item no camera renders is
        /// moved into the left or right camera box.
        /// </summary>
        IEnumerator spawnItem(Vector3 position, dropItemResult dropItem, float afterSecs, bool rndDir = true)
        {
            if (dropItem.item != DropItem.none)
            {
                dropItemResult finalDropItem = new dropItemResult();
                float rndDirX = 0.0f;
                float rndDirZ = 0.0f;

                if (dropItem.item == DropItem.random)
                {
                    if (stageData.dropItemsList.Count > 0)
                    {
                        finalDropItem = itemRoller.RollItemAll(stageData.dropItemsList);
                    }
                    else
                    {
                        finalDropItem.item = itemRoller.RollDefaultItemAll();
                    }
                }
                else
                {
                    finalDropItem = dropItem;
                }

                if (finalDropItem.item != DropItem.none)
                {
                    GameObject itemRef = itemList.Find(item => { return item.name == finalDropItem.item.ToString(); });
                    itemBase itembase = itemRef.GetComponent<itemBase>();

                    if (rndDir)
                    {
                        rndDirX = UnityEngine.Random.Range(-1f, 1f);
                        rndDirZ = UnityEngine.Random.Range(-1f, 1f);
                    }

                    if (itembase != null)
                    {
                        itembase.baseData.qty = finalDropItem.qty;
                    }

                    yield return new WaitForSeconds(afterSecs);

                    UnityEngine.Debug.Log("Enemy die and drop " + itemRef.name + " x" + finalDropItem.qty);
                    GameObject itemObj = Instantiate(itemRef, position, Quaternion.identity);
                    Rigidbody itemRigid = itemObj.GetComponent<Rigidbody>();
                    AudioSource itemAudio = itemObj.GetComponent<AudioSource>();
                    itemObj.name = itemRef.name;

                    if (itemRigid)
                    {
                        itemRigid.AddForce(rndDirX, 2f, rndDirZ, ForceMode.Impulse);
                    }

                    if (itemAudio != null)
                    {
                        itemAudio.volume = itemObj.GetComponent<AudioSource>().volume * gameMenu.GetComponent<menuScript>().soundVol;
                    }

                    yield return new WaitForSeconds(0.25f);
                    if (checkItemOutOfRange(itemObj))
                    {
                        if (itemObj.transform.position.x < mainCamera.transform.position.x)
                        {
                            itemObj.transform.position = getRandomPointInCollider(mainCamera.leftPoint.GetComponent<BoxCollider>());
                        }
                        else
                        {
                            itemObj.transform.position = getRandomPointInCollider(mainCamera.rightPoint.GetComponent<BoxCollider>());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks x and z uniformly inside the collider's bounds and takes y from the collider's
        /// transform. For example, centre x 10 with extent 2 gives x between 8 and 12.
        /// </summary>
        public static Vector3 getRandomPointInCollider(Collider area)
        {
            Bounds bounds = area.bounds;
            Vector3 centerPosition = bounds.center;
            float objPosX = UnityEngine.Random.Range(centerPosition.x - bounds.extents.x, centerPosition.x + bounds.extents.x);
            float objPosZ = UnityEngine.Random.Range(centerPosition.z - bounds.extents.z, centerPosition.z + bounds.extents.z);
            float objPosY = area.transform.position.y;

            return new Vector3(objPosX, objPosY, objPosZ);
        }

        /// <summary>
        /// Turns off the AI component on every tracked enemy; startAllEnemysAI turns it back on.
        /// </summary>
        public void stopAllEnemysAI()
        {
            foreach (GameObject item in inScenesEnemies)
            {
                item.GetComponent<EnemyAI1>().enabled = false;
            }
        }

        public void startAllEnemysAI()
        {
            foreach (GameObject item in inScenesEnemies)
            {
                item.GetComponent<EnemyAI1>().enabled = true;
            }
        }

        /// <summary>
        /// Used for story: true when checking is on and summed target HP over summed maximum is
        /// below belowHP. For example, 300 of 1000 is 0.3, which is below 0.5.
        /// </summary>
        public bool targetHPCheck(bool targetChecking, float belowHP)
        {
            if (!targetChecking)
            {
                return false;
            }
            if (getBossHP() / getBossMaxHP() < belowHP)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when any entry passes the single-entry check.
        /// </summary>
        public bool targetHPCheck(bool targetChecking, List<spawnData> spDatas)
        {
            foreach (spawnData item in spDatas)
            {
                if (targetHPCheck(targetChecking, item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Used for spawning: with checking off, or a spawnBelowHP of 0, the entry always spawns.
        /// Otherwise it spawns once the target HP share drops below spawnBelowHP.
        /// </summary>
        public bool targetHPCheck(bool targetChecking, spawnData spData)
        {
            if (!targetChecking)
            {
                return true;
            }

            if (spData.spawnBelowHP == 0)
            {
                return true;
            }

            if (getBossHP() / getBossMaxHP() < spData.spawnBelowHP)
            {

                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Spawns entries from datas while a section is loaded and the stage is not over. Each
        /// entry waits its spawnDelay and needs enough players. Each copy is spawned from its
        /// queued prefab, set up by faction and added to the enemy, ally or target lists. At the
        /// end the matching handle is cleared.
        /// </summary>
        public IEnumerator spawnEnemy(List<spawnData> datas, bool isAllies = false, bool targetChecking = false, GameObject spawnPt = null)
        {
        // A frame passes first, so the caller has stored the handle before the end of this
        // coroutine clears it, even when there is nothing to spawn.
        yield return null;
        if (currentSection != null && !_stageClear)
        {
            if (currentSection.spawnDatas.Count > 0)
            {
                foreach (var seData in datas)
                {
                    if (targetHPCheck(targetChecking, seData))
                    {
                        yield return new WaitForSeconds(seData.spawnDelay);
                        // spawnWithPlayersCount is compared with playersControl.Count - 1, so 0
                        // spawns with any group and 2 needs three players.
                        if (seData.spawnWithPlayersCount <= playersControl.Count - 1)
                        {
                            for (int i = 0; i < seData.count; i++)
                            {
                                // Both the queued prefab and its resourcesList entry are needed;
                                // an entry missing either one is only logged.
                                GameObject result = resourcesQueue.Find(n => n.name == seData.enemyName);
                                ResourcesList resFound = stageData.resourcesList.Find(n => n.name == seData.enemyName);

                                GameObject spawnPoint;
                                // The spawn point is a given object first; otherwise the camera's
                                // outer left or right point; otherwise a child of "spawnPoint"
                                // with the entry's name. A BoxCollider on it spreads spawns over
                                // its area.
                                if (spawnPt != null)
                                {
                                    spawnPoint = spawnPt;
                                }
                                else if (seData.spawnPoint == "LeftPoint")
                                {
                                    spawnPoint = mainCamera.leftPointOut;
                                }
                                else if (seData.spawnPoint == "RightPoint")
                                {
                                    spawnPoint = mainCamera.rightPointOut;
                                }
                                else
                                {
                                    spawnPoint = GameObject.Find("spawnPoint/" + seData.spawnPoint);
                                }

                                BoxCollider spawnSpace = spawnPoint.GetComponent<BoxCollider>();
                                GameObject resultObj = null; ;
                                if (result != null && resFound != null)
                                {
                                    if (spawnSpace != null)
                                    {
                                        Vector3 xyz = getRandomPointInCollider(spawnSpace);
                                        resultObj = Instantiate(result, xyz, Quaternion.identity) as GameObject;
                                    }
                                    else
                                    {
                                        resultObj = Instantiate(result, spawnPoint.transform.position, Quaternion.identity) as GameObject;
                                    }

                                    MainControl control = resultObj.GetComponent<MainControl>();

                                    if (resFound.materialSetName != string.Empty)
                                    {
                                        control.materialSetName = resFound.materialSetName;
                                        resultObj.GetComponent<SpriteFactory.Sprite>().ChangeMaterialSet(resFound.materialSetName);
                                    }

                                    // Faction decides tag, layer and difficulty. Allies follow
                                    // players[0] and walk 1.5 units right once grounded.
                                    if (resFound.faction == Faction.enemy)
                                    {
                                        resultObj.name = seData.enemyName + _serialId;
                                        resultObj.tag = "enemy";
                                        resultObj.layer = LayerMask.NameToLayer("enemies");
                                        resultObj.GetComponent<SetAI>().setGameLevel(stageData.difficulty);
                                    }
                                    else if (resFound.faction == Faction.boss)
                                    {
                                        resultObj.name = seData.enemyName + _serialId;
                                        resultObj.tag = "boss";
                                        resultObj.layer = LayerMask.NameToLayer("enemies");
                                        resultObj.GetComponent<SetAI>().setGameLevel(stageData.difficulty);
                                    }
                                    else if (resFound.faction == Faction.allies)
                                    {
                                        resultObj.name = seData.enemyName + _serialId;
                                        resultObj.tag = "allies";
                                        resultObj.layer = LayerMask.NameToLayer("allies");

                                        resultObj.GetComponent<EnemyAI1>().objLeader = players[0];
                                        StartCoroutine(moveAllies(resultObj,1.5f,ImageFaceDirection.DirectionRight));

                                    }

                                    
                                    resultObj.GetComponent<SetAI>().setAILevel(resFound.AILevel);
                                    resultObj.GetComponent<enemy>().adjustDataByPlayers(players.Count);
                                    resultObj.GetComponent<enemy>().AILevel = resFound.AILevel;
                                    resultObj.GetComponent<enemy>().dropItem = seData.dropItem;
                                    resultObj.GetComponent<enemy>().dropItemRate = resFound.dropItemRate;
                                    control.audioSource = mainAudio;

                                    if (seData.isTarget)
                                    {
                                        if (resFound.faction == Faction.allies)
                                        {
                                            inScenesAlliesTarget.Add(resultObj.name);
                                        }
                                        else
                                        {
                                            inScenesTargets.Add(resultObj.name);
                                        }
                                    }
                                    if (resFound.faction == Faction.allies)
                                    {
                                        inScenesAllies.Add(resultObj);
                                    }
                                    else
                                    {
                                        inScenesEnemies.Add(resultObj);
                                    }

                                    // Quality levels 0 to 2 turn off shadow receiving on spawned
                                    // characters.
                                    if (QualitySettings.GetQualityLevel() <= 2)
                                    {
                                        resultObj.GetComponent<MeshRenderer>().receiveShadows = false;
                                    }
                                    else
                                    {
                                        resultObj.GetComponent<MeshRenderer>().receiveShadows = true;
                                    }

                                    resultObj.SetActive(true);

                                    // Allies attack enemy and boss tags, and every other faction
                                    // attacks player and allies.
                                    if (resFound.faction == Faction.allies)
                                    {
                                        control.characterData.targetTags = new string[] { "enemy", "boss" };
                                    }
                                    else
                                    {
                                        control.characterData.targetTags = new string[] { "player", "allies" };
                                    }

                                    // Lets the spawned character summon more units through
                                    // MainStageControl_Summon.
                                    control.Summon += MainStageControl_Summon;

                                    _serialId++;
                                }
                                else
                                {
                                    UnityEngine.Debug.LogWarning(seData.enemyName + " Cannot be spawn.");
                                }
                            }
                        }
                    }
                }
            }
            if (isAllies)
            {
                _loopAlliesDataSpawning = null;
            }
            else
            {
                _loopDataSpawning = null;
            }
        }
        else
            {
                UnityEngine.Debug.Log("Error! Section Data not found.");
            }
        }

        /// <summary>
        /// Spawns one summoned entry at spPt with no HP gating. A unit missing from resourcesQueue
        /// is first registered at one level below its host. A non-zero offset moves the spPt object
        /// itself.
        /// </summary>
        private void MainStageControl_Summon(spawnData data, GameObject spPt, Vector3 offset, GameObject host)
        {
            GameObject result = resourcesQueue.Find(n => n.name == data.enemyName);
            ResourcesList resFound = stageData.resourcesList.Find(n => n.name == data.enemyName);

            EnemyAI1 control = host.GetComponent<EnemyAI1>();
            if (result == null && control != null)
            {
                addResourcesFromHost(data, control.characterData, control.AILevel);
            }

            if (offset != Vector3.zero)
            {
                spPt.transform.position += offset;
            }

            List<spawnData> newSpData = new List<spawnData>();
            newSpData.Add(data);
            StartCoroutine(spawnEnemy(newSpData, false, false, spPt));
        }

        public void pauseAllEnemiesAI()
        {
            foreach (GameObject obj in inScenesEnemies)
            {
                obj.GetComponent<EnemyAI1>().enabled = false;
            }
        }

        public void resumeAllEnemiesAI()
        {
            foreach (GameObject obj in inScenesEnemies)
            {
                obj.GetComponent<EnemyAI1>().enabled = true;
            }
        }

        /// <summary>
        /// Fades volume from its current value to 0, or from 0 to the current value for fade in,
        /// over about timer seconds. For timer = 2, i grows by 0.5 × frame time each step until it
        /// passes 1. The shared _fadingOutAudio flag lets startMusic and stageClear wait for the
        /// fade.
        /// </summary>
        public static IEnumerator FadingAudio(AudioSource musicSource, float timer, FadeAudio fadeType)
        {
            float start = fadeType == FadeAudio.Out ? musicSource.volume : 0;
            float end = fadeType == FadeAudio.Out ? 0 : musicSource.volume;
            float i = 0f;
            float step = 1 / timer;
            instance._fadingOutAudio = true;

            while (i <= 1)
            {
                i += step * Time.deltaTime;
                if (musicSource != null)
                {
                    musicSource.volume = Mathf.Lerp(start, end, i);
                }
                yield return new WaitForSeconds(step * Time.deltaTime);
            }
            instance._fadingOutAudio = false;
        }

        /// <summary>
        /// Waits 0.3 s, then waits while any fade runs, then plays the clip at the menu's music
        /// volume.
        /// </summary>
        IEnumerator startMusic(AudioSource musicSource, AudioClip clip, bool loop)
        {
            yield return new WaitForSeconds(.3f);

            while (_fadingOutAudio)
            {
                yield return new WaitForSeconds(.3f);
            }

            if (musicSource != null)
            {
                musicSource.clip = clip;
                musicSource.loop = loop;
                musicSource.volume = gameMenu.GetComponent<menuScript>().musicVol;
                musicSource.Play();
            }
        }

        /// <summary>
        /// Fades the current music out over one second. An index of -1 or lower only fades;
        /// otherwise that bgMusicList clip plays after the fade.
        /// </summary>
        public void changeMusic(int musicIdx, bool loop = true)
        {
            float t = 1.0f;
            StartCoroutine(FadingAudio(musicAudio, t, FadeAudio.Out));

            if (musicIdx > -1)
            {
                StartCoroutine(startMusic(musicAudio, bgMusicList[musicIdx], loop));
            }
        }

        /// <summary>
        /// A clear gives all collected experience and a fail gives a third: 100 becomes 33. Kills,
        /// stage level and each character's JSON are saved before the Result scene loads.
        /// </summary>
        public void goToResult(GameObject button)
        {
            if (endType == StageEndType.clear)
            {
                cache.expGain = totalExpGain;
                UnityEngine.Debug.Log("Stage Clear exp:" + cache.expGain);
            }
            else
            {
                cache.expGain = (int)(totalExpGain / 3f);
                UnityEngine.Debug.Log("Stage Fail. exp: = " + totalExpGain + "/3 = " + cache.expGain );
            }
            cache.totalKill = totalKill;
            cache.stageLevel = stageData.stageLevel;
            cache.Save();

            foreach (player item in playersControl)
            {
                item.characterData.saveJSON(item.characterData.name + ".json");
            }
            Destroy(mainAudio);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Result");
        }

        /// <summary>
        /// The _fadingOutClear flag makes repeated presses do nothing. A clear saves characters and
        /// points the cache at the next stage data with fresh music and status, then fades to
        /// Loading. A fail restarts this scene.
        /// </summary>
        public virtual void goToNextStage(GameObject button)
        {
            if (!_fadingOutClear)
            {
                if (endType == StageEndType.clear)
                {
                    cache.expGain = totalExpGain;
                    UnityEngine.Debug.Log("Stage Clear exp:" + cache.expGain);
                }
                else
                {
                    cache.expGain = (int)(totalExpGain / 3f);
                    UnityEngine.Debug.Log("Stage Fail. exp: = " + totalExpGain + "/3 = " + cache.expGain);
                }
                cache.totalKill = totalKill;
                cache.stageLevel = stageData.stageLevel;
                Destroy(mainAudio);

                if (endType == StageEndType.clear)
                {
                    foreach (player item in playersControl)
                    {
                        item.characterData.saveJSON(item.characterData.name + ".json");
                    }
                    cache.stageDataFile = stageData.nextStageData;
                    cache.selectedStage = stageData.nextStageName;
                    cache.changeMusic = true;
                    cache.isCheckPoint = false;
                    cache.keepPlayerStatus = false;
                    cache.isNewGame = false;
                    cache.gameSpeed = gameSpeed;
                    cache.Save();
                    StartCoroutine(FadeOutToScene("Loading", 2.5f));
                }
                else
                {
                    restartGame(null);
                }
                _fadingOutClear = true;
            }

        }

        /// <summary>
        /// Shows the message box and points its Yes button at quitToDesktop; confirmRestartGame and
        /// confirmQuitGame do the same for their actions.
        /// </summary>
        public void confirmQuitToDesktop(GameObject button)
        {
            GameObject messageBox = uiMessageBox.GetComponent<UIMessageBox>().btnYes;
            uiMessageBox.GetComponent<UIMessageBox>().getMessageBoxResult();
            UIEventListener.Get(messageBox).onClick = quitToDesktop;
        }

        public void quitToDesktop(GameObject button)
        {
            Application.Quit();
        }

        public void confirmRestartGame(GameObject button)
        {
            GameObject messageBox = uiMessageBox.GetComponent<UIMessageBox>().btnYes;
            uiMessageBox.GetComponent<UIMessageBox>().getMessageBoxResult();
            UIEventListener.Get(messageBox).onClick = restartGame;
        }

        /// <summary>
        /// Reads the cache from disk again, so unsaved changes made in this scene are dropped. It
        /// adds the elapsed game time, asks for music to restart, saves, and reloads the active
        /// scene.
        /// </summary>
        public void restartGame(GameObject button)
        {
            UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            cache = cache.Load<cacheData>();
            cache.currentGameTime = _totalGameTime + (Time.time - _gameStartTime);
            cache.changeMusic = true;
            cache.gameSpeed = gameSpeed;
            cache.Save();
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene.name);
        }

        public void confirmQuitGame(GameObject button)
        {
            GameObject messageBox = uiMessageBox.GetComponent<UIMessageBox>().btnYes;
            uiMessageBox.GetComponent<UIMessageBox>().getMessageBoxResult();
            UIEventListener.Get(messageBox).onClick = quitGame;
        }

        /// <summary>
        /// Restores normal speed before the fade, since the pause menu has time stopped and the
        /// fade waits on scaled time.
        /// </summary>
        public void quitGame(GameObject button)
        {
            Time.timeScale = gameSpeed;
            Destroy(mainAudio);
            StartCoroutine(FadeOutToScene("MainMenu2", 2));
        }

        /// <summary>
        /// Rolls a float between 0 and 1 and succeeds when it is at or below percentage, so 0.25
        /// succeeds about a quarter of the time.
        /// </summary>
        public bool getRandomPercentage(float percentage)
        {
            float rndGacha = UnityEngine.Random.Range(0f, 1f);
            if (rndGacha <= percentage)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Marks every stage in the save record as unlocked and writes the save.
        /// </summary>
        public void unlockAllStage()
        {
            if (save != null)
            {
                foreach (var item in save.StageRecordInfo)
                {
                    item.Value.isEnable = true;

                    UnityEngine.Debug.Log(item.Key + " has unlock !");
                }
                save.Save();
            }
        }
        #region Steam Achievements
        /// <summary>
        /// Passes game events to the achievement object; for RefreshMaxCombo it first copies the
        /// saved best combo.
        /// </summary>
        public void AchievementsStateChange(GameState state)
        {
            switch (state)
            {
                case GameState.GameActive:
                    SteamAchievements.OnGameStateChange(EClientGameState.k_EClientGameActive);
                    break;
                case GameState.EnemiesKilled:
                    SteamAchievements.OnGameStateChange(EClientGameState.enemies_killed);
                    break;
                case GameState.RefreshMaxCombo:
                    SteamAchievements.max_combo = save.maxCombo;
                    SteamAchievements.OnGameStateChange(EClientGameState.refresh_max_combo);
                    break;
                case GameState.StageClear:
                    SteamAchievements.OnGameStateChange(EClientGameState.stage_clear);
                    break;
            }
        }

        /// <summary>
        /// Sends the save data to the achievement object so that it can check and store its stats;
        /// nothing happens without a save.
        /// </summary>
        public void CheckAchievements()
        {
            if (save == null) { return; } // If unload; do nothing.
            SteamAchievements.check_and_store_stats(save);
        }
        #endregion
    }
}
