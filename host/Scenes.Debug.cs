// The debug scene ("Terrain Test", titleScreen.startDebug): the game's own place for trying fighters.
// A floor, a Dwarf under its player controller, the scene controller (sceneControl, tagged
// SceneController), the spawn points, and the debug panel: buttons that spawn enemies (as many as
// the enemy slider says, in tenths), allies (the ally slider) and a boss, one that heals the Dwarf,
// and a character popup with a level input that rewrites that character's file from its level
// table in GameData.
using System.Collections.Generic;
using DebugScene;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		[Scene("Terrain Test")]
		static void TerrainTest()
		{
			MainCamera().At(0, 5.35f, -10f).GetComponent<Camera>().orthographic = true;
			GameObject floor = Obj("floor").At(0, -0.5f, 0);
			floor.tag = "floor";
			floor.With<BoxCollider>(b => b.size = new Vector3(60f, 1f, 20f));

			// The scene controller starts first: it makes the pool the Dwarf's effects go to.
			GameObject scene = Obj("SceneController");
			scene.tag = "SceneController";
			sceneControl control = scene.With<sceneControl>(s => s.itemList = new List<GameObject>());
			GameObject dwarf = (GameObject)Object.Instantiate(Resources.Load("myPrefabs/Dwarf"), new Vector3(-4f, 1.05f, 0), Quaternion.identity);
			dwarf.name = "Dwarf";
			GameObject controller = Obj("playerController");
			control.playersController = new List<playerController> { controller.With<playerController>(p => p.objPlayer = dwarf) };

			GameObject root = UIRoot();
			player p1 = dwarf.GetComponent<player>();
			p1.healthBar = EnergyBar("hpBar", root);
			p1.spBar = EnergyBar("spBar", root);

			GameObject enemyPoint = Obj("enemySpawnPoint").At(6f, 1.05f, 0);
			GameObject allyPoint = Obj("allySpawnPoint").At(-6f, 1.05f, 0);
			GameObject panel = Obj("debugPanel", root);
			debugScene debug = panel.With<debugScene>(d =>
			{
				d.PlayerController = controller;
				d.enemySpawnPoint = enemyPoint;
				d.allySpawnPoint = allyPoint;
			});
			Button("btnCreateEnemy", panel, debug, "createEnemy");
			Button("btnCreateAllies", panel, debug, "createAlly");
			Button("btnCreateBoss", panel, null, null).With<btnCreateBoss>(b => { b.prefab = (GameObject)Resources.Load("myPrefabs/boss"); b.spPoint = enemyPoint; });
			GameObject reset = Button("btnReset", panel, null, null);
			reset.GetComponent<UIButton>().onClick.Add(new EventDelegate(reset.With<btnReset>(), "ResetPlayerOnClick"));
			debug.enemySlider = Obj("enemySlider", panel).With<UISlider>(s => s.value = 0.1f);
			debug.allySlider = Obj("allySlider", panel).With<UISlider>(s => s.value = 0.1f);
			debug.popupCharacter = Obj("popupCharacter", panel).With<UIPopupList>(p => { foreach (string c in new[] { "Swordsman", "Monk", "Dwarf" }) p.AddItem(c); p.value = "Dwarf"; });
			debug.popupCharacter.gameObject.AddComponent<BoxCollider>();
			debug.inputLevel = Obj("inputLevel", panel).With<UIInput>(i => i.value = "1");
			Button("btnSetLevel", panel, debug, "setCharacterLevel");
			Button("btnMenu", panel, debug, "showMenu");
			GameObject menu = debug.menu = Obj("menu", root, false);
			Button("btnClose", menu, debug, "closeMenu");
			Button("btnQuit", menu, debug, "quit");
		}
	}
}
