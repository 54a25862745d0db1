// The prefabs a stage instantiates: its UI root (UI/UI Root) with the menus, status bars and
// labels the stage controller finds by name, the title card (UI/StageTitle), a player's item
// menu (UI/ItemSelectGUI) and charge bar (UI/chargeBar); the enemies are in Prefabs.Enemies.cs.
using StageControl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>The stage's UI: what mainStageControl.Start finds by name and wires in code.</summary>
		[Prefab("UI/UI Root")]
		static GameObject StageUIRoot()
		{
			GameObject root = UIRoot();
			Label("SaveProgress", root, "Saving");
			GameObject pause = Obj("pauseMenu", root);
			foreach (string b in new[] { "btnResume", "btnRestart", "btnOptions", "btnQuit", "btnEndGame" }) Button(b, pause, null, null);
			menuScript options = Scenes.OptionsMenu("optionsMenu", root, null, null);
			options.controlMapper.transform.SetParent(root.transform, false);
			ClearMenu(root);
			GameObject box = Obj("MessageBox", root);
			box.With<UIMessageBox>();
			Button("btnYes", box, null, null);
			Button("btnNo", box, null, null);
			for (int i = 0; i < 3; i++)
			{
				StatusBar("statusBar" + i, root);
				Obj("lblHitCount", Label("lblHits" + i, root, "HITS").gameObject).With<TextMeshProUGUI>();
			}
			Label("Label", EnergyBar("bossHP", root));
			GameObject top = Obj("dialogueTop", root);
			Label("Label", top);
			Obj("TMPLabel", top).With<TextMeshPro>();
			GameObject bottom = Obj("dialogueBottom", root);
			bottom.With<storyDialogue>();
			Label("Label", bottom);
			Obj("char_img1", bottom).With<UITexture>();
			Obj("char_img2", bottom).With<UITexture>();
			GameObject damage = Label("lblDamage", root).gameObject;
			damage.With<TweenPosition>();
			damage.With<TweenScale>();
			Label("lblGO", root).gameObject.With<blinkLabel>();
			Button("showMenu", root, null, null);
			Label("lblFPS", root);
			return root;
		}

		/// <summary>The end-of-stage panel: clear and fail labels, the score board template and its root, the next and result buttons.</summary>
		static void ClearMenu(GameObject root)
		{
			GameObject menu = Obj("clearMenu", root);
			menu.With<UIWidget>();
			menu.With<StageEndMenu>();
			Label("value", Label("lblClearTime", Label("lblClear", menu, "Stage Clear").gameObject).gameObject);
			Label("lblFail", menu, "Stage Failed");
			GameObject board = Obj("ScoreBoard", menu);
			board.With<UIWidget>();
			board.With<scoreboardPanel>();
			Label("lblName", board);
			foreach (string l in new[] { "lblKOs", "lblHP", "lblMaxCombo" }) Label("value", Label(l, board, l.Substring(3)).gameObject);
			Obj("ScoreBoardRoot", menu).With<UIPanel>();
			GameObject panel = Obj("Panel", menu);
			Button("btnNext", panel, null, null);
			// The result button, wired in the scene to the stage controller's goToResult.
			Button("btnResult", panel, null, null).GetComponent<UIButton>().onClick.Add(new EventDelegate(() => mainStageControl.instance.goToResult(null)));
		}

		/// <summary>A player's status bar: HP, SP and EP bars, lives, name and the selected item.</summary>
		static void StatusBar(string name, GameObject root)
		{
			GameObject bar = Obj(name, root);
			bar.With<statusPanel>();
			EnergyBar("hpBar", bar);
			EnergyBar("spBar", bar);
			EnergyBar("epBar", bar);
			Label("lblLP", bar);
			Label("lblCharacterName", bar);
			GameObject item = Obj("selectedItem", bar);
			item.With<UITexture>();
			Label("lblqty", item);
		}

		[Prefab("UI/StageTitle")]
		static GameObject StageTitle()
		{
			GameObject g = Obj("StageTitle");
			Obj("Title1", Obj("PanelTop", g)).With<TextFx.TextFxTextMeshProUGUI>();
			GameObject title2 = Obj("Title2", Obj("PanelBottom", g));
			title2.With<TextFx.TextFxTextMeshProUGUI>();
			title2.With<AudioSource>(a => a.clip = Resources.Load<AudioClip>("Sound/stageTitle"));
			return g;
		}

		/// <summary>A player's item menu: four slots with their counts, the selection frame and the item description.</summary>
		[Prefab("UI/ItemSelectGUI")]
		static GameObject ItemSelectGUI()
		{
			GameObject g = Obj("ItemSelectGUI");
			itemSelectGUI gui = g.With<itemSelectGUI>();
			GameObject canvas = Obj("Canvas", g);
			GameObject description = Obj("itemDescription", canvas);
			Obj("title", description).With<Text>();
			Obj("description", description).With<Text>();
			Obj("leftAnchor", canvas);
			Obj("rightAnchor", canvas);
			gui.playerInventory = new CharController.Inventory { itemsList = new System.Collections.Generic.List<CharController.ItemInfo>() };
			gui.inventoryRef = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < 4; i++)
			{
				GameObject slot = Obj("item" + i, canvas);
				slot.With<Image>();
				Obj("qty", slot).With<TextMeshProUGUI>();
				gui.inventoryRef.Add(slot);
			}
			gui.selectSound = Resources.Load<AudioClip>("Sound/itemSelect");
			gui.showSound = Resources.Load<AudioClip>("Sound/itemMenuOpen");
			gui.closeSound = Resources.Load<AudioClip>("Sound/itemMenuClose");
			gui.selectedSprite = Obj("selected", canvas);
			gui.selectedSprite.With<Image>();
			return g;
		}

		[Prefab("UI/chargeBar")]
		static GameObject ChargeBar()
		{
			GameObject g = Obj("chargeBar");
			Obj("Slider", g).With<Slider>();
			return g;
		}
	}
}
