// The stage select (SelectStage): a scroll view of one item per stage, named as
// selectStageControl maps them; each item's TMPStageName label is its key in the `save` file.
using TMPro;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		static readonly string[] StageItems = { "0", "1", "2", "3", "4", "5", "6", "7A", "7B", "7C", "8", "9A", "9C", "10" };

		[Scene("SelectStage")]
		static void SelectStage()
		{
			MainCamera();
			GameObject root = UIRoot();
			GameObject view = Obj("ScrollView", Obj("StagePanel", root));
			UIScrollView scroll = view.With<UIScrollView>();
			// Rewired's system player (the keyboard and every pad) drives the list.
			view.With<selectStageScrollView>(v => v.playerId = -1);
			GameObject grid = Obj("Grid", view);
			grid.With<UIGrid>();
			grid.With<UIPanel>();
			grid.With<UICenterOnChild>();
			foreach (string n in StageItems)
			{
				GameObject item = Obj("ItemStage" + n, grid);
				item.With<UIPanel>();
				item.With<UIKeyNavigation>();
				Obj("TMPStageName", item).With<TextMeshProUGUI>(t => t.text = "Stage " + n);
				item.With<stageScrollViewItem>(s => s.disableTexture = Obj("locked", item).With<UISprite>().gameObject);
			}
			Obj("selectStageControl").With<selectStageControl>(c => c.scrollView = scroll);
		}
	}
}
