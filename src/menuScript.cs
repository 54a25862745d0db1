/*
 * Drives an options menu. It loads a settings object from file into NGUI controls and lets popups
 * write straight into that object; on save it reads sliders and toggles back, writes the file, and
 * applies quality, texture limit, frame rate and camera effects. Awake and Start each load once,
 * and Show reloads every time the menu opens; both load and apply raise OnSettingChange for
 * listeners. LateUpdate watches the Rewired system player's cancel button to step back from the
 * advanced graphics panel or raise OnHide. Static helpers redistribute the keyboard and joysticks
 * among Rewired players, and a coroutine fades an AudioSource.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;
using Rewired;
using Rewired.UI.ControlMapper;

public class menuScript : MonoBehaviour
{
    //Menu UI
    public GameObject menu, mainPanel, dPad, joyMode, chkShowDamage, chkShowDebug, musicVolSlider, soundVolSlider, joySensitive;
    /// <summary>
    /// Popups for graphics and texture quality, language, resolution and frame rate are optional;
    /// one left unset gets no onChange handler in Start. Start replaces advanceGraphicQuality and
    /// advanceGraphicBtn with children found under menu.
    /// </summary>
    public GameObject graphicQuality, textureQuality, popLanguage, advanceGraphicBtn, advanceGraphicQuality, popResolution, popFPS, showFPS;    

    //All Objects that need to hide in Normal game
    public GameObject[] debugObjects;

    /// <summary>
    /// Start sets these buttons from menu/mainPanel when those children exist; otherwise the
    /// inspector value is kept.
    /// </summary>
    public GameObject btnKeyConfig;
    public GameObject btnApply;
    public GameObject btnClose;
    public GameObject objLanguage;
    public playerController dPadController;

    /// <summary>
    /// Awake creates a new object here if the field is null, Start creates another, and loadSetting
    /// swaps in the loaded instance whenever it finds a file, so do not hold a long-lived reference
    /// to it.
    /// </summary>
    [SerializeField]
    public FileHandler.basicSettings settings= null;
    /// <summary>
    /// Start sets this to 1. A loaded file with a lower version is reset to defaults, and
    /// saveSetting stamps this value into every file it writes.
    /// </summary>
    public float currentSettingVersion;

    public Player systemPlayer;
    public ControlMapper controlMapper;

	/// <summary>
	/// Committed volumes, copied from settings on load and save. The tmp pair holds the live slider
	/// positions that OnSliderValueChange reads for preview before anything is saved.
	/// </summary>
	public float musicVol;
	public float soundVol;
	public float tmpMusicVol;
	public float tmpSoundVol;
	/// <summary>
	/// Cached copies of settings values, refreshed by loadSetting and saveSetting.
	/// </summary>
	public bool showDamage=false;
	public bool showDebug=false;
    public bool bloom = false;
    public bool vignette = false;
    public bool hbao = false;
    public bool fxPro = false;
    public bool fps;
    private float _currentAspect;
    /// <summary>
    /// Maps each popup label, such as "1920 x 1080", to the first Resolution of that size, so the
    /// popup's string value can be turned back into a Resolution.
    /// </summary>
    private Dictionary<string, Resolution> _resolutionList = new Dictionary<string, Resolution>();

    public bool autoClose = true;
    public int targetFrameRate = 60;
    /// <summary>
    /// Realtime of the last accepted cancel press. Because it starts at 0.5, the first press is
    /// accepted only after more than one second since startup.
    /// </summary>
    float _keyTimeStep=0.5f;

    public delegate void onResolutionChange();
    public delegate void onSettingChange();    
    public delegate void onHide();
    public delegate void onKeyConfigOpened();
    public delegate void onKeyConfigClosed();

    /// <summary>
    /// applySettings, loadSetting and OnSliderValueChange raise OnSettingChange. Only the cancel
    /// button in LateUpdate raises OnHide, and the menu never hides itself there. The key-config
    /// pair relays the ControlMapper's screen-opened and screen-closed events.
    /// </summary>
    public event onSettingChange OnSettingChange;
    public event onResolutionChange OnResolutionChange;
    public event onHide OnHide;
    public event onKeyConfigOpened OnKeyConfigOpened;
    public event onKeyConfigClosed OnKeyConfigClosed;


    /// <summary>
    /// Runs after Awake, so settings is rebuilt and loaded a second time here. The panel lookups
    /// come first because loadSetting writes into advanceGraphicQuality's child toggles.
    /// </summary>
    void Start () {
        Debug.Log("Setting init.");
        currentSettingVersion = 1f;
        settings = new FileHandler.basicSettings();

        _currentAspect = (float)Screen.width / (float)Screen.height;
        advanceGraphicQuality = menu.transform.Find("GraphicSetting").gameObject;
        advanceGraphicBtn = menu.transform.Find("mainPanel/GraphicSettingButton").gameObject;

        var _applyBtn = menu.transform.Find("mainPanel/btnApply");
        var _closeBtn = menu.transform.Find("mainPanel/btnClose");

        if (_applyBtn != null)
        {
            btnApply = _applyBtn.gameObject;
        }
        if (_closeBtn != null)
        {
            btnClose = _closeBtn.gameObject;
        }

        mainPanel = menu.transform.Find("mainPanel").gameObject;

        //Get Rewired controller.
        systemPlayer = ReInput.players.GetSystemPlayer();

        loadSetting();

        //if outdated setting file , restore to default.
        if (settings.version < currentSettingVersion)
        {
            // Any stored version below currentSettingVersion, for example 0.5 against 1, triggers
            // a reset; loading again then refreshes the controls and applied settings from the
            // restored state.
            Debug.Log("Setting file too old. Restore to default.");
            settings.version = currentSettingVersion;
            settings.restoreDefault();
            loadSetting();
        }

        //To get if player open key config.
        if (controlMapper != null)
        {
            // Subscribing here lets other scripts react to the remap screen through
            // OnKeyConfigOpened and OnKeyConfigClosed without touching the ControlMapper.
            controlMapper.onScreenOpened += OnKeyConfigOpen;
            controlMapper.onScreenClosed += OnKeyConfigClose;
        }
        
        if (graphicQuality != null) {
            UIPopupList graphicPopup = graphicQuality.GetComponent<UIPopupList>();
            // The handler writes through the field, so it reaches whichever settings instance is
            // current after later loads. The value is applied only when saveSetting runs.
            EventDelegate.Add(graphicPopup.onChange, delegate ()
            {
                settings.graphicsQuality = graphicPopup.value;
            });
        }

        if (textureQuality != null) {
            UIPopupList texturePopup = textureQuality.GetComponent<UIPopupList>();
            EventDelegate.Add(texturePopup.onChange, delegate ()
            {
                settings.textureQuality = texturePopup.value;
            });
        }


        if (popLanguage != null) {
            UIPopupList languagePopup = popLanguage.GetComponent<UIPopupList>();
            EventDelegate.Add(languagePopup.onChange, delegate ()
            {
                settings.language = languagePopup.value;
            });
        }

        if (popResolution != null) {
            UIPopupList popRes = popResolution.GetComponent<UIPopupList>();
            // Screen.resolutions can list one size several times at different refresh rates;
            // keying by "W x H" keeps only the first of each.
            Resolution[] resolutions = Screen.resolutions;
            _resolutionList.Clear();
            popRes.Clear();
            

            foreach (Resolution res in resolutions) {
                string resKey = res.width + " x " + res.height;
                // Only widths from 800 to 1999 are offered: 1280 x 720 and 1920 x 1080 pass, while
                // 640 x 480 and 2560 x 1440 do not.
                if (res.width >799 && res.width<2000 && !_resolutionList.ContainsKey(resKey))
                {
                    _resolutionList.Add(resKey,res);
                    popRes.AddItem(resKey, res);
                }
            }
            // The handler is registered after this assignment, so showing the current resolution
            // here does not write settings or call changeResolution through it.
            popRes.value = Screen.currentResolution.width + " x " + Screen.currentResolution.height;
            EventDelegate.Add(popRes.onChange, delegate {
                // The popup value must be one of the keys added above; the dictionary indexer
                // throws for any other label.
                settings.resolution = _resolutionList[popRes.value];
                changeResolution(_resolutionList[popRes.value], popRes.value);
            });
        }

        if (popFPS != null)
        {
            UIPopupList fpsPopup = popFPS.GetComponent<UIPopupList>();
            EventDelegate.Add(fpsPopup.onChange, delegate ()
            {
                // int.Parse throws on any label that is not a plain integer, so every FPS popup
                // item must be a number such as "30" or "60".
                settings.targetFrameRate = int.Parse(fpsPopup.value);
            });
        }

        //Check joystick mode
        switch (Application.platform)
        {
            // The joystick-mode control is shown only on iPhone builds and hidden on every other
            // platform. joyMode must be assigned, because it is used without a null check.
            case RuntimePlatform.IPhonePlayer:
                joyMode.SetActive(true);
                break;
            default:
                joyMode.SetActive(false);
                break;
        }
        // Debug objects start hidden regardless of the saved showDebug flag; ShowDebugObjects must
        // be called to reveal them.
        HideDebugObjects();
    }    

    void LateUpdate()
    {
        //Check Input For Close Menu Panel
        if (systemPlayer != null)
        {
            if(autoClose)
            {
                if (systemPlayer.GetButton("UICancel"))
                {
                    // GetButton stays true while the button is held, so the half-second gate turns
                    // a held cancel into one action per half second. Using realtime keeps this
                    // working while Time.timeScale is 0.
                    if (Time.realtimeSinceStartup - _keyTimeStep > 0.5f)
                    {
                        // Cancel does nothing while this object is inactive in the hierarchy, and
                        // the timestamp is not updated then.
                        if (gameObject.activeInHierarchy)
                        {
                            // With the advanced graphics panel open, cancel only steps back to the
                            // main panel. Otherwise OnHide lets the owner close the menu, because
                            // this script does not deactivate it here.
                            if (advanceGraphicQuality.activeInHierarchy)
                            {
                                HideGraphicAdvance();
                            }
                            else
                            {
                                if (OnHide != null)
                                    OnHide();

                                if (advanceGraphicQuality.activeInHierarchy)
                                    HideGraphicAdvance();
                            }

                            _keyTimeStep = Time.realtimeSinceStartup;
                        }
                    }
                }
            }            
        }
    }

    /// <summary>
    /// Builds and loads settings only if none exist yet. On this path loadSetting relies on the
    /// sliders and advanceGraphicQuality assigned in the inspector, because Start has not yet
    /// looked them up.
    /// </summary>
    void Awake(){
        Debug.Log("Options awake.");

        if(settings ==null){
            settings = new FileHandler.basicSettings();
            Debug.Log("Load Setting Start.");
            loadSetting();
        }
	}

    void OnEnable(){
	}

    /// <summary>
    /// Hiding the advanced panel here restores the main panel, so the next Show does not reopen on
    /// the advanced view.
    /// </summary>
    void OnDisable() {
        if(advanceGraphicQuality.activeInHierarchy)
        {
            HideGraphicAdvance();
        }
    }

    /// <summary>
    /// When a settings file exists, reloading on every open discards slider and toggle changes that
    /// were never saved. The directional pad is hidden while the menu is up.
    /// </summary>
    public void Show()
    {
        menu.SetActive(true);
        loadSetting();

        if(dPad !=null)
            dPad.SetActive(false);
    }
    public void Hidden()
    {
        menu.SetActive(false);

        if (dPad != null)
            dPad.SetActive(true);
    }

    /// <summary>
    /// Replaces settings with a fresh object and calls its initialize. Nothing is loaded into the
    /// controls or applied here.
    /// </summary>
    public void Initialize(){
        Debug.Log("Initialize Nintendo Account..");
		settings = new FileHandler.basicSettings();
		settings.initialize();		
    }
    /// <summary>
    /// The ControlMapper object is activated first if needed, because Open is called on it
    /// directly.
    /// </summary>
    public void OpenKeyConfig()
    {
        if (controlMapper != null)
        {
            if (controlMapper.gameObject.activeInHierarchy ==false)
                controlMapper.gameObject.SetActive(true);
            controlMapper.Open();
        }
    }

    public void OnKeyConfigOpen()
    {
        if (OnKeyConfigOpened != null)
            OnKeyConfigOpened();
    }
    public void OnKeyConfigClose()
    {
        if (OnKeyConfigClosed != null)
            OnKeyConfigClosed();
    }

    /// <summary>
    /// Always switches to fullscreen at the chosen size. The popup update keeps the label in step
    /// when this is called from outside the popup's own handler.
    /// </summary>
    public void changeResolution(Resolution res,string resValue)
    {
        Screen.SetResolution(res.width, res.height, true);
        if (popResolution != null)
        {
            UIPopupList popRes = popResolution.GetComponent<UIPopupList>();
            popRes.value = resValue;
        }
    }

    /// <summary>
    /// This method does not itself update the controls or call applySettings.
    /// </summary>
    public void deleteSetting(){
		settings.restoreDefault ();
	}

    public void saveSetting()
    {
        // Graphics and texture quality are not read here, because their popups already wrote into
        // settings on change. Language comes from the localization manager, not from the popup.
        settings.version = currentSettingVersion;
        settings.musicVol = musicVolSlider.GetComponent<UISlider>().value;
        settings.soundVol = soundVolSlider.GetComponent<UISlider>().value;
        // These toggles are looked up by child name under the advanced panel, so renaming
        // chkBloom, chkAO or chkFxPro breaks saving.
        settings.bloom = advanceGraphicQuality.transform.Find("chkBloom").GetComponent<UIToggle>().value;
        settings.hbao = advanceGraphicQuality.transform.Find("chkAO").GetComponent<UIToggle>().value;
        settings.fxPro = advanceGraphicQuality.transform.Find("chkFxPro").GetComponent<UIToggle>().value;

        if (joySensitive != null)
        {
            settings.joySensitive = joySensitive.GetComponent<UISlider>().value;
        }

        musicVol = settings.musicVol;
        soundVol = settings.soundVol;

        // Without a damage toggle, the current field value is saved instead; the debug and FPS
        // toggles use the same fallback.
        if (chkShowDamage != null)
        {
            settings.showDamage = chkShowDamage.GetComponent<UIToggle>().value;
        }
        else
        {
            settings.showDamage = this.showDamage;
        }

        if(chkShowDebug != null)
        {
            settings.showDebug = chkShowDebug.GetComponent<UIToggle>().value;
        }
        else
        {
            settings.showDebug = this.showDebug;
        }

        if (showFPS != null)
        {
            settings.showFPS = showFPS.GetComponent<UIToggle>().value;
        }
        else
        {
            settings.showFPS = this.fps;
        }

        if (popLanguage != null)
        {
            settings.language = I2.Loc.LocalizationManager.CurrentLanguage;
        }

        // These copies must come before applySettings below, which reads bloom and hbao from the
        // fields rather than from settings.
        targetFrameRate = settings.targetFrameRate;
        bloom = settings.bloom;
        vignette = settings.vignette;
        hbao = settings.hbao;
        fxPro = settings.fxPro;
        showDebug = settings.showDebug;

        // graphicQuality is optional here, as it is in Start.
        Debug.Log("Quality value: " + (graphicQuality != null ? graphicQuality.GetComponent<UIPopupList>().value : settings.graphicsQuality)+",bloom: "+settings.bloom+", ao:"+settings.hbao);
        // Saving and then applying means a save takes effect at once, including the
        // OnSettingChange notification raised inside applySettings.
        settings.save();        
        applySettings();
        Debug.Log("Settings has saved.");        
	}

    /// <summary>
    /// Without a file, only restoreDefault runs: the controls and cached fields keep their old
    /// values, but applySettings still applies the defaulted settings object.
    /// </summary>
    public void loadSetting(){       
        if (settings.fileExists ()) {
			Debug.Log("Setting file found. Open it now.");
			// The returned instance replaces settings, so the popup handlers from Start then write
			// into it through the field.
			settings = settings.Load<FileHandler.basicSettings> ();
            musicVolSlider.GetComponent<UISlider>().value = settings.musicVol;
            soundVolSlider.GetComponent<UISlider>().value = settings.soundVol;
            advanceGraphicQuality.transform.Find("chkBloom").GetComponent<UIToggle>().value = settings.bloom;
            advanceGraphicQuality.transform.Find("chkAO").GetComponent<UIToggle>().value = settings.hbao;
            advanceGraphicQuality.transform.Find("chkFxPro").GetComponent<UIToggle>().value = settings.fxPro;
            // Joystick mode is forced off on Android and iPhone and on everywhere else; it is not
            // read from the file.
            if (joyMode != null) {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    joyMode.GetComponent<UIToggle>().value = false;
                }
                else
                {
                    joyMode.GetComponent<UIToggle>().value = true;
                }
            }
            if (showFPS != null)
            {
                showFPS.GetComponent<UIToggle>().value = settings.showFPS;
            }
            if (joySensitive != null)
            {
                joySensitive.GetComponent<UISlider>().value = settings.joySensitive;
            }
            if (graphicQuality != null)
            {
                graphicQuality.GetComponent<UIPopupList>().value = settings.graphicsQuality;
            }
            if (textureQuality != null)
            {
                textureQuality.GetComponent<UIPopupList>().value = settings.textureQuality;
            }
            if (popFPS != null)
            {
                popFPS.GetComponent<UIPopupList>().value = settings.targetFrameRate.ToString();
            }
            if (popLanguage != null)
            {
                // Language is applied straight to the localization manager rather than to the
                // popup.
                I2.Loc.LocalizationManager.CurrentLanguage = settings.language;
            }
            if (chkShowDamage != null)
            {
                chkShowDamage.GetComponent<UIToggle>().value = settings.showDamage;
            }
            if (chkShowDebug != null)
            {
                chkShowDebug.GetComponent<UIToggle>().value = settings.showDebug;
            }
            showDamage = settings.showDamage;
            showDebug = settings.showDebug;
            musicVol = settings.musicVol;
            soundVol = settings.soundVol;
            targetFrameRate = settings.targetFrameRate;
            bloom = settings.bloom;
            vignette = settings.vignette;
            hbao = settings.hbao;
            fxPro = settings.fxPro;
            fps = settings.showFPS;

            Debug.Log ("setting opened. "+settings.musicVol+" , "+settings.soundVol+" , "+settings.graphicsQuality+"");
		} else {
			Debug.Log ("setting file not found.");
			settings.restoreDefault ();
		}
        // OnSettingChange fires twice per load, once inside applySettings and once here, so
        // handlers should tolerate repeats.
        applySettings();

        if (OnSettingChange != null)
            OnSettingChange();
    }

    /// <summary>
    /// Reads the sliders by path under this object rather than through musicVolSlider and
    /// soundVolSlider, and only when someone is listening. Settings are not touched, so this serves
    /// as a preview until saveSetting.
    /// </summary>
    public void OnSliderValueChange(){
        if (OnSettingChange != null){
            tmpMusicVol = gameObject.transform.Find("mainPanel/musicVolume").gameObject.GetComponent<UISlider>().value;
            tmpSoundVol = gameObject.transform.Find("mainPanel/soundVolume").gameObject.GetComponent<UISlider>().value;
            OnSettingChange ();
	    }
    }

    /// <summary>
    /// The main and advanced panels are shown one at a time; HideGraphicAdvance does the reverse
    /// swap.
    /// </summary>
    public void ShowGraphicAdvance()
    {
        if (advanceGraphicQuality != null)
        {
            mainPanel.SetActive(false);
            advanceGraphicQuality.SetActive(true);
        }
    }

    public void HideGraphicAdvance()
    {
        if (advanceGraphicQuality != null)
        {
            mainPanel.SetActive(true);
            advanceGraphicQuality.SetActive(false);
        }
    }

    public void applySettings()
    {
        // Quality names map to levels 0 to 9 in the order of the project's Quality settings list.
        // Any unknown name, including null, falls back to level 1, the same as Low.
        switch (settings.graphicsQuality)
        {
            case "Very Low":
                QualitySettings.SetQualityLevel(0, true);
                // On Android and iPhone the low tiers lower the cached targetFrameRate field to 25
                // or 30, but the engine frame rate set further down comes from
                // settings.targetFrameRate.
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    targetFrameRate = 25;
                }
                break;
            case "Low":
                QualitySettings.SetQualityLevel(1, true);
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    targetFrameRate = 25;
                }
                break;
            case "Medium":
                QualitySettings.SetQualityLevel(2, true);
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    targetFrameRate = 30;
                }
                break;
            case "High":
                QualitySettings.SetQualityLevel(3, true);
                break;
            case "Very High":
                QualitySettings.SetQualityLevel(4, true);
                break;
            case "Ultra":
                QualitySettings.SetQualityLevel(5, true);
                break;
            case "UltraHigh":
                QualitySettings.SetQualityLevel(6, true);
                break;
            case "X1":
                QualitySettings.SetQualityLevel(7, true);
                break;
            case "X1-2":
                QualitySettings.SetQualityLevel(8, true);
                break;
            case "X1-3":
                QualitySettings.SetQualityLevel(9, true);
                break;
            default:
                QualitySettings.SetQualityLevel(1, true);
                break;
        }

        // Windows Store x64 builds are forced to 1280 x 720 fullscreen on every apply, overriding
        // any resolution chosen from the popup.
        if (Application.platform == RuntimePlatform.WSAPlayerX64)
        {
            Screen.SetResolution(1280, 720, true);
        }

        // masterTextureLimit drops that many top mip levels: with Low's 2 a 2048 texture shows at
        // 512, with Medium's 1 at 1024, and with High's 0 at full size.
        switch (settings.textureQuality)
        {
            case "Low":
                QualitySettings.masterTextureLimit = 2;
                break;
            case "Medium":
                QualitySettings.masterTextureLimit = 1;
                break;
            case "High":
                QualitySettings.masterTextureLimit = 0;
                break;
            // A missing texture value is set to High in both settings and the popup, so
            // textureQuality must be assigned for this case. Any other unknown string gets full
            // size without being rewritten.
            case null:
                QualitySettings.masterTextureLimit = 0;
                settings.textureQuality = "High";
                textureQuality.GetComponent<UIPopupList>().value = "High";
                break;
            default:
                QualitySettings.masterTextureLimit = 0;
                break;
        }
        Application.targetFrameRate = settings.targetFrameRate;
        //Fire Setting Change event to UI.
        if (OnSettingChange != null)
        {
            OnSettingChange();
        }

        Debug.Log("Set Quality Level: " + QualitySettings.names[QualitySettings.GetQualityLevel()]);
        // Android, iPhone and the macOS editor use the Bloom and Tonemapping pair and switch
        // UltimateBloom off; all other platforms switch the pair off and toggle UltimateBloom.
        // Both branches need Camera.main to exist.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            // Comparing a Unity component with true uses its implicit bool conversion, which is
            // true when the component exists.
            if (Camera.main.GetComponent<UltimateBloom>() == true)
            {
                Camera.main.GetComponent<UltimateBloom>().enabled = false;
            }
            if (Camera.main.GetComponent<Bloom>() == true)
            {

                if (bloom == true)
                {
                    Camera.main.GetComponent<Bloom>().enabled = true;

                    if (Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Tonemapping>() != null)
                    {
                        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Tonemapping>().enabled = true;
                    }
                }
                else
                {
                    Camera.main.GetComponent<Bloom>().enabled = false;
                    if (Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Tonemapping>() != null)
                    {
                        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Tonemapping>().enabled = false;
                    }
                }
            }
        }
        else
        {
            if (Camera.main.GetComponent<UltimateBloom>() != null)
            {
                Camera.main.GetComponent<UltimateBloom>().enabled = false;
            }
            if (Camera.main.GetComponent<Bloom>() != null)
            {
                Camera.main.GetComponent<Bloom>().enabled = false;
                if (Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Tonemapping>() != null)
                {
                    Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Tonemapping>().enabled = false;
                }
            }
            // Here the bloom flag decides UltimateBloom's state, while the Bloom and Tonemapping
            // pair stays off on these platforms.
            if (Camera.main.GetComponent<UltimateBloom>() != null)
            {

                if (bloom == true)
                {
                    Camera.main.GetComponent<UltimateBloom>().enabled = true;
                }
                else
                {
                    Camera.main.GetComponent<UltimateBloom>().enabled = false;
                }
            }
        }

        // On every platform, HBAO ends up enabled exactly when hbao is true, provided the camera
        // has the component.
        if (Camera.main.GetComponent<HBAO>() != null)
        {
            if (hbao == true)
            {
                Camera.main.GetComponent<HBAO>().enabled = hbao;
            }
            else
            {
                Camera.main.GetComponent<HBAO>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Every entry in debugObjects must be non-null, because each is switched without a check; an
    /// empty array does nothing.
    /// </summary>
    public void HideDebugObjects()
    {
        if (debugObjects.Length > 0)
        {
            for (int i = 0; i < debugObjects.Length; i++)
            {
                debugObjects[i].SetActive(false);
            }
        }
    }

    public void ShowDebugObjects()
    {
        if (debugObjects.Length > 0)
        {
            for (int i = 0; i < debugObjects.Length; i++)
            {
                debugObjects[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Stages unlock only when the stage controller's own showDebug is on, not this menu's flag.
    /// </summary>
    public void UnlockAllStage()
    {
        if (StageControl.mainStageControl.instance != null)
        {
            if (StageControl.mainStageControl.instance.showDebug == true)
                StageControl.mainStageControl.instance.unlockAllStage();
        }        
    }
    /// <summary>
    /// Adds one to lp for every player returned by the stage controller. mainStageControl.instance
    /// must exist, because it is not checked here.
    /// </summary>
    public void allPlayers1Up()
    {
        List<player> p = StageControl.mainStageControl.instance.getAllPlayers();
        if (p.Count > 0)
        {
            foreach (player pp in p)
            {
                pp.characterData.lp = pp.characterData.lp + 1;
            }
        }
    }

    public void ClearDebugConsole()
    {
        Debug.ClearDeveloperConsole();
    }

#region Rewired Setting

    /// <summary>
    /// Gives the joystick to the first controller whose player has none, then stops. Passing true
    /// to AddController removes the joystick from any other player, so only one player holds it.
    /// </summary>
    public static void AssignJoystickToPlayingPlayer(List<playerController> cons, Rewired.Joystick j)
    {
        foreach (playerController p in cons)
        {
            if(p.playerInput.controllers.joystickCount ==0)
            {
                p.playerInput.controllers.AddController(j, true);
                break;
            }
        }
    }

    /// <summary>
    /// Order matters: clearing first leaves every player without a joystick, so joysticks then go
    /// one each to players in list order; for example, three pads go to the first three players and
    /// a fourth player gets none.
    /// </summary>
    public static void CleanAndReassignJoystickPlayer()
    {
        CleanAllPlayers();
        AddKeyboardToPlayer();
        foreach (Rewired.Joystick j in ReInput.controllers.Joysticks)
        {
            AssignJoystickToNextPlayer(j);
        }

    }

    // Remove all controllers from all players
    public static void CleanAllPlayers()
    {
        foreach (Player player in ReInput.players.Players)
        {
            player.controllers.ClearAllControllers();
        }
    }

    //Keyboard as system player
    public static void AddKeyboardToPlayer()
    {
        Player systemPlayer = ReInput.players.GetSystemPlayer();

        // Only player ids 0 to 2 receive the keyboard, shared by passing false so it is not taken
        // from others; ids that do not exist are skipped. The system player is flagged as having a
        // keyboard but is not given the controller here.
        for (int i = 0; i < 3; i++)
        {
            var p = ReInput.players.GetPlayer(i);
            if (p != null)
            { 
                p.controllers.AddController(ReInput.controllers.GetController(ControllerType.Keyboard, 0), false);
                p.controllers.hasKeyboard = true;
                p.controllers.maps.SetAllMapsEnabled(true, ControllerType.Keyboard);
            }
            systemPlayer.controllers.hasKeyboard = true;
        }
    }

    // Assigns a joystick to the next player without a joystick
    public static void AssignJoystickToNextPlayer(Joystick j)
    {
        // Find the first player with no joystick and assign a joystick
        foreach (Player p in ReInput.players.Players)
        {            
            // Players already holding a joystick are skipped, and the joystick goes to the first
            // free one and is removed from other players. If no player is free, it stays
            // unassigned.
            if (p.controllers.joystickCount >0)
            {
                continue;
            }
            p.controllers.AddController(j, true);
            return;
            
        }
    }

    // Remove all controllers on system player
    public static void CleanAllSystemPlayer()
    {
        // Does nothing until ReInput reports ready, or when there is no system player.
        if (ReInput.isReady)
        {
            Player p = ReInput.players.GetSystemPlayer();
            if (p!= null)
            {
                p.controllers.ClearAllControllers();
            }
        }
    }

    /// <summary>
    /// Adds the keyboard to players 0 to 2 and gives the system player each joystick it lacks. The
    /// joysticks are shared rather than removed from other players, so the system player can read
    /// menu input from any pad.
    /// </summary>
    public static void addAllSystemPlayer()
    {
        if (ReInput.isReady)
        {
            Player p = ReInput.players.GetSystemPlayer();
            if (p!= null)
            {
                AddKeyboardToPlayer();

                foreach (Rewired.Joystick j in ReInput.controllers.Joysticks)
                {
                    if (!p.controllers.ContainsController<Rewired.Joystick>(j.id))
                    {
                        p.controllers.AddController(j, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first joystick, in Rewired's order, that no listed player holds, or null when
    /// all are taken or none are connected.
    /// </summary>
    public static Rewired.Joystick FindAvailableJoystick()
    {
        IList<Joystick> joysticks = ReInput.controllers.Joysticks;
        for (int i = 0; i < ReInput.controllers.joystickCount; i++)
        {
            Joystick j = joysticks[i];
            if (JoystickHasAssigned(j.id)) continue;
            return joysticks[i];
        }
        return null;
    }

    // Is a joystick assigned to any player?
    public static bool JoystickHasAssigned(int joyid)
    {
        foreach (Player p in ReInput.players.Players)
        {
            if (ReInput.controllers.IsJoystickAssignedToPlayer(joyid, p.id)) return true;
        }
        return false;
    }

    // Find the first player with no joystick assigned
    public static Player FindPlayerWithoutJoystick()
    {
        IList<Player> players = ReInput.players.Players;
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].controllers.joystickCount >0) continue; 
            return players[i];
        }
        return null;
    }

    // Are all players assigned a joystick?
    public static bool DoAllPlayersHaveJoysticks()
    {
        // Also true when the player list is empty, because then no player lacks a joystick.
        return FindPlayerWithoutJoystick() == null ? true : false;
    }

#endregion    

    public static string getVersionString()
    {
        // Prefixes the project's application version, so 1.2 becomes "Ver 1.2".
        return "Ver " + Application.version;
    }


    #region Nintendo Switch Setting
    public static void ShowSwitchControllerApplet()
    {
    }
    #endregion


    #region AudioSource

    /// <summary>
    /// Must be run with StartCoroutine. Volume moves linearly each frame: a fade from 1 to 0 over 2
    /// seconds reads 0.75 after 0.5 seconds. It uses scaled delta time, so it stalls while
    /// Time.timeScale is 0. A fadeTime of 0 skips the loop and sets the target at once.
    /// </summary>
    public static IEnumerator FadeAudioSource(AudioSource source, float from, float to, float fadeTime)
    {
        float currentTime = 0f;
        float end = fadeTime;

        while (currentTime < end)
        {
            currentTime += Time.deltaTime;
            source.volume = Mathf.Lerp(from, to, currentTime / fadeTime);
            yield return null;
        }

        source.volume = to;
    }
    #endregion
}
