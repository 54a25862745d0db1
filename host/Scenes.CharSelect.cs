// The co-op character select (SelectCharacter2): one column per player 0-2, each a scroll view
// of the three playable characters, named as the cache and myPrefabs/NAME know them.
using baseGUIControl;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		static readonly string[] Characters = { "Swordsman", "Monk", "Dwarf" };

		[Scene("SelectCharacter2")]
		static void SelectCharacter2()
		{
			MainCamera();
			GameObject root = UIRoot();
			Obj("selecterCharacterInput").With<selecterCharacterInput>();
			selectCharacterControl2 control = Obj("selectCharacterControl").With<selectCharacterControl2>(c => c.rootPanel = root.GetComponent<UIPanel>());
			control.allReadyPanel = Label("allReadyPanel", root, "Press Start", false).gameObject.With<UIPanel>();
			control.playerSelectView = new UIScrollView[3];
			for (int i = 0; i < 3; i++) control.playerSelectView[i] = PlayerColumn(root, i);
			// The scene's own track; musicControl drops it when the title's music is carried over.
			GameObject music = Obj("music");
			music.With<AudioSource>(a => { a.clip = Resources.Load<AudioClip>("Music/selectCharacter"); a.loop = true; });
			music.With<musicControl>();
		}

		/// <summary>A player's column: join prompt, ready mark, the disable overlay and the character list.</summary>
		static UIScrollView PlayerColumn(GameObject root, int player)
		{
			GameObject column = Obj("Player" + (player + 1), root);
			column.With<UIPanel>();
			column.With<selectCharacterScrollView>(v => v.playerId = player);
			Label("ActivePanel", column, "Press to join");
			Label("SelectedPanel", column, "Ready", false);
			Obj("disable", column, false).With<UISprite>();
			GameObject view = Obj("ScrollView", column, false);
			UIScrollView scroll = view.With<UIScrollView>();
			GameObject grid = Obj("Grid", view);
			grid.With<UIGrid>();
			grid.With<UICenterOnChild>();
			foreach (string name in Characters)
			{
				GameObject item = Obj(name, grid);
				item.With<UIKeyNavigation>();
				Obj("2D Sprite", item).With<UISprite>();
				Obj("sketch", item, false).With<UISprite>();
			}
			return scroll;
		}
	}
}
