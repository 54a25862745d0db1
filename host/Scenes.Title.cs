// The boot scene and the title (MainMenu2), and the options menu that the title and the stages hold.
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The first scene: gameStartup, and what lives for the whole run.</summary>
		[Scene(Program.BootScene)]
		static void Boot()
		{
			Obj("gameStartup").With<gameStartup>();
			Prefabs.RewiredInputManager();
			GameObject steam = Obj("SteamManager");
			steam.With<uniqueObject>();
			steam.With<SteamStatsAndAchievements>();
		}

		/// <summary>The title music; musicControl keeps the first one for the run and drops later copies.</summary>
		static void Music()
		{
			GameObject music = Obj("music");
			music.With<AudioSource>(a => { a.clip = Resources.Load<AudioClip>("Music/title"); a.loop = true; });
			music.With<musicControl>();
		}

		/// <summary>The title; the older screens quit to it under its older name, MainMenu.</summary>
		[Scene("MainMenu2")]
		[Scene("MainMenu")]
		static void MainMenu2()
		{
			MainCamera();
			Music();
			GameObject root = UIRoot();
			titleScreen title = Obj("titleScreen").With<titleScreen>();
			GameObject menu = Obj("menuPanel", root);
			title.menuPanel = menu;
			title.startFocus = MenuButton("btnNewGame", menu, title, "startGame", 0f, true);
			title.lblContinue = MenuButton("btnContinue", menu, title, "continueGame", -60f);
			MenuButton("btnOptions", menu, title, "optionsShow", -120f);
			title.lblQuitGame = MenuButton("btnQuit", menu, title, "quitGame", -180f);
			MenuButton("btnDebug", menu, title, "startDebug", -240f);
			title.lblVersion = Label("lblVersion", root).gameObject;
			title.loadingPanel = Label("loadingPanel", root, "Loading", false).gameObject;
			title.optionsPanel = OptionsMenu("optionsPanel", root, title, "optionsHide").gameObject;
			title.optionsPanel.SetActive(false);
		}

		/// <summary>
		/// The options menu (menuScript) with its widgets. Its close button calls closeTarget's
		/// closeMethod where the scene wires one; a stage wires its own in code.
		/// </summary>
		public static menuScript OptionsMenu(string name, GameObject parent, MonoBehaviour closeTarget, string closeMethod)
		{
			GameObject menu = Obj(name, parent);
			menuScript options = menu.With<menuScript>();
			options.menu = menu;
			options.debugObjects = new GameObject[0];
			GameObject main = options.mainPanel = Obj("mainPanel", menu);
			options.musicVolSlider = Slider("musicVolume", main, options);
			options.soundVolSlider = Slider("soundVolume", main, options);
			options.graphicQuality = Popup("graphicQuality", main, "Very Low", "Low", "Medium", "High", "Very High", "Ultra");
			options.textureQuality = Popup("textureQuality", main, "Low", "Medium", "High");
			options.popResolution = Popup("popResolution", main);
			options.popFPS = Popup("popFPS", main, "30", "60", "120");
			options.popLanguage = Popup("popLanguage", main, "English", "Chinese (Traditional)", "Chinese (Simplified)", "Japanese");
			options.popLanguage.With<LanguagePopup>();
			options.joyMode = Obj("joyMode", main);
			options.joyMode.With<UIToggle>();
			options.chkShowDamage = Toggle("chkShowDamage", main);
			options.advanceGraphicBtn = Button("GraphicSettingButton", main, options, "ShowGraphicAdvance");
			Button("btnApply", main, options, "saveSetting");
			Button("btnRestoreDefault", main, options, "deleteSetting");
			options.btnKeyConfig = Button("btnKeyConfig", main, options, "OpenKeyConfig");
			Button("btnClose", main, closeTarget, closeMethod);
			GameObject graphics = options.advanceGraphicQuality = Obj("GraphicSetting", menu, false);
			Toggle("chkBloom", graphics);
			Toggle("chkAO", graphics);
			Toggle("chkFxPro", graphics);
			options.showFPS = Toggle("chkShowFPS", graphics);
			Button("btnBack", graphics, options, "HideGraphicAdvance");
			GameObject mapperObj = Obj("ControlMapper", null, false);
			Rewired.UI.ControlMapper.ControlMapper mapper = mapperObj.With<Rewired.UI.ControlMapper.ControlMapper>();
			Obj("btnClose", mapperObj).With<Button>().onClick.AddListener(() => mapper.Close(true));
			options.controlMapper = mapper;
			return options;
		}

		static GameObject Slider(string name, GameObject parent, menuScript options)
		{
			GameObject g = Obj(name, parent);
			g.AddComponent<BoxCollider>();
			g.With<UISlider>().onChange.Add(new EventDelegate(options, "OnSliderValueChange"));
			return g;
		}

		static GameObject Toggle(string name, GameObject parent)
		{
			GameObject g = Obj(name, parent);
			g.AddComponent<BoxCollider>();
			g.With<UIToggle>();
			return g;
		}

		static GameObject Popup(string name, GameObject parent, params string[] items)
		{
			GameObject g = Obj(name, parent);
			g.AddComponent<BoxCollider>();
			UIPopupList popup = g.With<UIPopupList>();
			foreach (string item in items) popup.AddItem(item);
			return g;
		}

		/// <summary>A title menu button at its height in the column, navigable by keys.</summary>
		static GameObject MenuButton(string name, GameObject menu, titleScreen title, string method, float y, bool startsSelected = false)
		{
			GameObject g = Button(name, menu, title, method);
			g.transform.localPosition = new Vector3(0f, y, 0f);
			g.With<UIKeyNavigation>(n => n.startsSelected = startsSelected);
			return g;
		}
	}
}
