/*
 * Runs the title menu: it loads saved options and cached progress, shows Continue only when a
 * stage was saved, and leads to character select, the saved game, a test scene or quitting. It
 * also watches controllers through Rewired, giving new joysticks to the next player and to the
 * system player that drives the menu, and shows the controller applet through menuScript when no
 * joystick is available. The options panel reports back through OnHide and its key-config events,
 * which swap it with the main menu.
 */
using Rewired;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class titleScreen : MonoBehaviour
{
    public static titleScreen instance;
    public GameObject optionsPanel;
    public GameObject loadingPanel;
    public GameObject menuPanel;
    public GameObject startFocus;
    public GameObject inputManager;
    public GameObject lblContinue;
    public GameObject lblQuitGame;
    public GameObject lblVersion;
    /// <summary>
    /// System player whose controllers drive the title menu; fetched in Awake and extended by the
    /// connect handler.
    /// </summary>
    public Player sysPlayerInput;
    public menuScript options;
    public StageControl.cacheData cache;
    public float fadeSceneTime = 0.5f;

    public float uihorizontal;
    public float uivertical;
    public bool uisubmit;
    public bool uicancel;
    public bool uistart;
    public bool uitips;

    private static string submit = "UISubmit";
    private static string cancel = "UICancel";
    private static string start = "UIStart";
    private static string tips = "UITips";
    private static string leftStickX = "UIHorizontal";
    private static string leftStickY = "UIVertical";

    /// <summary>
    /// Shared between the disconnect handler and the timed checks, which skip showing the applet
    /// while it is set.
    /// </summary>
    private bool _isShowingSwitchApplet;

    private SteamStatsAndAchievements SteamAchievements;

    private void Awake()
    {
        Debug.Log("Title Screen Awake.");
        sysPlayerInput = ReInput.players.GetSystemPlayer();
        menuScript.addAllSystemPlayer();
        Debug.Log("Title screen Awake end.");
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("Title screen start.");
        Time.timeScale = 1f;
        GameObject music = GameObject.Find("music");
        Debug.Log("Load options setting..");
        // The options panel is switched on only around loadSetting and hidden again, so the title
        // opens with options closed but settings already loaded.
        optionsPanel.SetActive(true);
        options = optionsPanel.GetComponent<menuScript>();
        options.settings = new FileHandler.basicSettings();
        options.loadSetting();
        optionsPanel.SetActive(false);
        options.OnHide += new menuScript.onHide(TitleScreen_OnOptionsHide); ;
        options.OnKeyConfigOpened += Options_OnKeyConfigOpened;
        options.OnKeyConfigClosed += Options_OnKeyConfigClosed;
        // A scene object named music is required here; the volume comes from the settings just
        // loaded.
        music.GetComponent<AudioSource>().volume = optionsPanel.GetComponent<menuScript>().musicVol;
        Debug.Log("Open / Creating save data..");// init save data
        // Load returns the object that replaces this blank instance; checkCanContinue also handles
        // it being null.
        cache = new StageControl.cacheData();
        cache.OpenFileName = "cache";
        cache = cache.Load<StageControl.cacheData>();
        StartCoroutine(checkCanContinue());

        ReInput.ControllerConnectedEvent += ReInput_ControllerConnectedEvent;
        ReInput.ControllerDisconnectedEvent += ReInput_ControllerDisconnectedEvent;
        // The first check runs after 9.75 s, then every 5 s.
        InvokeRepeating("checkController", 9.75f, 5f);
        if (lblVersion != null)
        {
            lblVersion.GetComponent<UILabel>().text = menuScript.getVersionString();
        }

        SteamAchievements = SteamStatsAndAchievements.Instance;
        if (SteamStatsAndAchievements.Instance)
            SteamAchievements.OnGameStateChange(EClientGameState.k_EClientGameActive);
    }

    /// <summary>
    /// Unhooks the static Rewired events so they no longer call into this destroyed object.
    /// </summary>
    void OnDestroy()
    {
        ReInput.ControllerConnectedEvent -= ReInput_ControllerConnectedEvent;
        ReInput.ControllerDisconnectedEvent -= ReInput_ControllerDisconnectedEvent;
    }

    /// <summary>
    /// With no joysticks connected at all, the applet is shown. When joysticks exist but the system
    /// player holds none, players are reassigned and re-added, and checkAndShowApplet runs 2.5 s
    /// later to show the applet only if the system player still has no joystick.
    /// </summary>
    void checkController()
    {
        if (ReInput.isReady)
        {
            if (ReInput.controllers.joystickCount == 0 && !_isShowingSwitchApplet)
            {
                Debug.Log("No System controller found ! Repeat checking..");
                menuScript.ShowSwitchControllerApplet();
            }
            else if (sysPlayerInput.controllers.joystickCount == 0 && !_isShowingSwitchApplet)
            {
                menuScript.CleanAndReassignJoystickPlayer();
                menuScript.addAllSystemPlayer();
                Invoke("checkAndShowApplet", 2.5f);
            }
        }
    }

    void checkAndShowApplet()
    {
        if (sysPlayerInput.controllers.joystickCount == 0 && !_isShowingSwitchApplet)
        {
            menuScript.ShowSwitchControllerApplet();
        }
    }

    private void Options_OnKeyConfigClosed()
    {
        optionsPanel.SetActive(true);
    }

    private void Options_OnKeyConfigOpened()
    {
        optionsPanel.SetActive(false);
    }

    private void ReInput_ControllerDisconnectedEvent(ControllerStatusChangedEventArgs obj)
    {
        if (obj.controllerType != ControllerType.Joystick)
        {
            return;
        }
        // The flag stays set only while ShowSwitchControllerApplet runs and is cleared as soon as
        // it returns.
        _isShowingSwitchApplet = true;
        menuScript.ShowSwitchControllerApplet();
        _isShowingSwitchApplet = false;
    }

    private void ReInput_ControllerConnectedEvent(ControllerStatusChangedEventArgs obj)
    {
        if (obj.controllerType != ControllerType.Joystick)
        {
            return;
        }
        // The joystick goes to the next player first. Adding it to the system player with
        // removeFromOtherPlayers false keeps it on that player too, so it can also drive the menu.
        menuScript.AssignJoystickToNextPlayer(ReInput.controllers.GetJoystick(obj.controllerId));
        if (!sysPlayerInput.controllers.ContainsController<Joystick>(obj.controllerId))
        {
            sysPlayerInput.controllers.AddController<Joystick>(obj.controllerId, false);
        }
    }

    IEnumerator checkCanContinue()
    {
        yield return new WaitForSeconds(0.25f);
        if (lblContinue != null)
        {
            if (cache != null)
            {
                // Continue is shown only for a loaded cache whose selectedStage is neither null
                // nor empty; every other case hides it.
                if (cache.selectedStage != string.Empty && cache.selectedStage != null)
                {
                    lblContinue.SetActive(true);
                }
                else
                {
                    lblContinue.SetActive(false);
                }
            }
            else
            {
                lblContinue.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Acts only while sysPlayerInput is still null, then gives the system player the keyboard and
    /// each connected joystick.
    /// </summary>
    void initController()
    {
        if (ReInput.isReady)
        {
            if (sysPlayerInput == null)
            {
                sysPlayerInput = ReInput.players.GetSystemPlayer();
                sysPlayerInput.controllers.AddController(ReInput.controllers.GetController(ControllerType.Keyboard, 0), false);
                for (int i = 0; i < ReInput.controllers.GetControllerCount(ControllerType.Joystick); i++)
                {
                    if (i == 0)
                    {
                        sysPlayerInput.controllers.AddController(ReInput.controllers.GetController(ControllerType.Keyboard, 0), false);
                    }
                    sysPlayerInput.controllers.AddController(ReInput.controllers.GetController(ControllerType.Joystick, i), false);
                }
            }
        }
    }

    private void TitleScreen_OnOptionsHide()
    {
        optionsHide();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
    }

    void LateUpdate()
    {
    }

    public void startGame()
    {
        GameObject music = GameObject.Find("music");
        AudioSource source = music.GetComponent<AudioSource>();
        if (loadingPanel != null)
        {
            loadingPanel.SetActive(true);
        }

        // iPhone builds load the select scene at once; other platforms fade the music first and
        // load a differently named scene.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            SceneManager.LoadScene("SelectCharacter");
        }
        else
        {
            StartCoroutine(fadeToScene(source, "SelectCharacter2"));
        }
    }

    public void continueGame()
    {
        GameObject music = GameObject.Find("music");
        // The music object is kept across the load, and changeMusic is saved into the cache before
        // the Loading scene starts.
        DontDestroyOnLoad(music);
        cache.changeMusic = true;
        cache.Save();
        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// The fade runs as its own coroutine while this one waits the same fadeSceneTime, so the scene
    /// loads once the fade has had its full time.
    /// </summary>
    public IEnumerator fadeToScene(AudioSource source, string sceneName)
    {
        StartCoroutine(menuScript.FadeAudioSource(source, source.volume, 0, fadeSceneTime));
        yield return new WaitForSeconds(fadeSceneTime);
        SceneManager.LoadScene(sceneName);
    }

    public void startDebug()
    {
        loadingPanel.SetActive(true);
        SceneManager.LoadScene("Terrain Test");
    }

    public void focusMainMenu()
    {
        // menuPanel is selected as a fallback, and startFocus replaces it when set.
        UICamera.selectedObject = menuPanel;
        if (startFocus != null)
        {
            UICamera.selectedObject = startFocus;
        }
    }

    public void optionsShow()
    {
        if (optionsPanel != null)
        {
            optionsPanel.SetActive(true);
            menuPanel.SetActive(false);
            UICamera.selectedObject = optionsPanel;
        }
    }

    public void optionsHide()
    {
        if (optionsPanel != null)
        {
            GameObject music = GameObject.Find("music");
            optionsPanel.SetActive(false);
            menuPanel.SetActive(true);
            UICamera.selectedObject = menuPanel;
            // Leaving options reapplies the chosen music volume and resets timeScale to 1.
            music.GetComponent<AudioSource>().volume = optionsPanel.GetComponent<menuScript>().musicVol;
            Time.timeScale = 1f;
        }
    }

    public void quitGame()
    {
        Application.Quit();
    }
}
