// The Loading scene: a tip, and the manager that loads the cached stage.
using TMPro;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		[Scene("Loading")]
		static void Loading()
		{
			MainCamera();
			GameObject root = UIRoot();
			LoadingControl control = Obj("LoadingControl").With<LoadingControl>();
			control.tipsText = Obj("tipsText", root).With<TextMeshProUGUI>();
			control.LoadingManager = Obj("LoadingManager");
			control.LoadingManager.With<LoadingScreenManager>();
		}
	}
}
