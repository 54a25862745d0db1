// The older screens: the prepare screen (PrepareScene) with its status window and story map, the
// single-player character select (SelectCharacter), the older title (MainMenu) with its debug
// entry, and the older stage (Test Stage) with sceneControl, its pause menu and one player.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The story map's stage toggles, named as readyScreenControl.startDemo maps them.</summary>
		static readonly IEnumerable<string> MapToggles = new[] { "cbTutorial" }.Concat(Enumerable.Range(0, 16).Select(i => "cbStage" + i));

		[Scene("PrepareScene")]
		static void PrepareScene()
		{
			MainCamera();
			GameObject root = UIRoot();
			readyScreenControl ready = Obj("readyScreenControl").With<readyScreenControl>();
			ready.bgMusic = Resources.Load<AudioClip>("Music/prepare");
			ready.gameObject.With<TweenTransform>().enabled = false;
			ready.gameObject.With<UIPlaySound>();
			ready.btnBackToMainMenu = Button("btnBackToMainMenu", root, ready, "backToMainMenu");
			ready.btnBackToMainMenu.With<TweenTransform>().enabled = false;
			ready.loadingPanel = Label("loadingPanel", root, "Loading", false).gameObject;

			// The status window: labels bound to statusWindows' fields, as the scene binds them.
			GameObject window = ready.statusWindow = Obj("statusWindow", root, false);
			statusWindows status = window.With<statusWindows>();
			foreach (string field in new[] { "curLv", "curHP", "curSP", "curSTR", "curDEF", "EXP", "NEXT" }) Bound(field, window, status, field);
			Button("btnClose", window, ready, "statusClose");

			GameObject side = ready.sideMenuPanel = Obj("sideMenuPanel", root);
			Button("btnStatus", side, ready, "statusShow");
			Button("btnStoryMap", side, ready, "storyControlToggle");

			// The story map, shown by fading its panel in; child 0 of the map view is its picture.
			GameObject map = ready.storyMap = Obj("storyMap", root);
			map.With<UIPanel>().alpha = 0f;
			map.With<TweenAlpha>(t => { t.from = 0f; t.to = 1f; t.duration = 0.3f; t.enabled = false; });
			map.With<storyMapPanel>();
			GameObject view = ready.mapView = Obj("mapView", map);
			Obj("mapImage", view).With<UITexture>();
			foreach (string name in MapToggles)
			{
				GameObject toggle = Obj(name, view);
				toggle.With<BoxCollider>();
				toggle.With<UIToggle>(t => t.group = 1);
				toggle.With<UIKeyNavigation>();
			}
			ready.btnStart = Button("btnStart", map, ready, "startDemo");
		}

		/// <summary>The single-player select: three character toggles; choosing one starts with it.</summary>
		[Scene("SelectCharacter")]
		static void SelectCharacter()
		{
			MainCamera();
			GameObject root = UIRoot();
			characterSelectControl control = Obj("characterSelectControl").With<characterSelectControl>(c => c.disabledChar = new GameObject[0]);
			foreach (string name in new[] { "char1", "char2", "char3" })
			{
				GameObject c = Obj(name, root);
				c.With<BoxCollider>();
				c.With<UIToggle>(t => { t.group = 1; t.onChange.Add(new EventDelegate(control, "CharacterOnChange", c)); });
				c.With<UIButton>().onClick.Add(new EventDelegate(control, "characterSelected"));
			}
		}

		/// <summary>
		/// The older stage: sceneControl with a Swordsman on a floor, his HP and SP bars, the
		/// player controller, the pause menu (inGameMenu), the god-mode button, the screen fader
		/// and the result panel.
		/// </summary>
		[Scene("Test Stage")]
		static void TestStage()
		{
			sceneControl control = Obj("Stage").With<sceneControl>(c =>
			{
				c.itemList = new List<GameObject>();
				c.playersController = new List<playerController>();
				c.playersControl = new List<player>();
				c.backgroundMusic = Resources.Load<AudioClip>("Music/stage");
			});
			MainCamera().At(0f, 5f, -10f);
			Solid("floor", 0f, -0.5f, 0f, 40f, 1f, 20f).tag = "floor";
			GameObject root = UIRoot();
			GameObject hero = Object.Instantiate(Resources.Load<GameObject>("myPrefabs/Swordsman"), new Vector3(0f, 1.05f, 0f), Quaternion.identity);
			hero.name = "Swordsman";
			player p = hero.GetComponent<player>();
			p.healthBar = EnergyBar("hpBar", root);
			p.spBar = EnergyBar("spBar", root);
			control.playersController.Add(Obj("playerController").With<playerController>(c => c.objPlayer = hero));

			inGameMenu menu = Obj("inGameMenu").With<inGameMenu>();
			Button("btnMenu", root, menu, "Show");
			Button("btnGodMode", root, control, "setGodMode");
			GameObject pause = Obj("pauseMenu", root);
			Button("btnResume", pause, menu, "Hidden");
			Button("btnReplay", pause, menu, "Replay");
			Button("btnQuit", pause, menu, "QuitGame");
			Obj("chkJoystick", pause).With<UnityEngine.UI.Toggle>();

			GameObject fader = Obj("screenFader", root);
			fader.With<UITexture>().color = Color.black;
			fader.With<StageControl.screenFader>();
			GameObject result = Obj("stageResult", root);
			StageResult r = result.With<StageResult>();
			r.lblClear = Label("lblClear", result, "Stage Clear", false).gameObject;
			r.lblFail = Label("lblFail", result, "Stage Failed", false).gameObject;
		}
	}
}
