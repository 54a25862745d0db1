// The Result scene after a stage: resultSceneControl with the background it fades, the screen
// button, the result panel (kills and EXP), the status window (level and stats with their gains),
// the EXP bar, the level-up label and the flash. Labels show the scripts' strings through NGUI
// property bindings, as the scene binds them.
using System.Collections.Generic;
using CharController;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		[Scene("Result")]
		static void Result()
		{
			GameObject root = UIRoot();
			resultSceneControl control = Obj("resultControl").With<resultSceneControl>(c => c.characterCheckPoint = new List<CharacterControl>());
			GameObject background = Obj("background", root);
			background.With<UITexture>();
			Button("collider", background, control, "backgroundClick");
			GameObject result = Obj("result", background);
			foreach (string field in new[] { "totalKill", "totalExp", "bonusExp", "finalExp" }) Bound(field, result, control, field);
			GameObject window = Obj("statusWindow", background);
			statusWindows status = window.With<statusWindows>();
			foreach (string stat in new[] { "Lv", "HP", "SP", "STR", "DEF" })
			{
				Bound("lbl" + stat, window, status, "cur" + stat);
				Bound("diff" + stat, window, status, "diff" + stat);
			}
			Bound("lblExp", window, status, "EXP");
			Bound("lblNext", window, status, "NEXT");
			GameObject bar = Obj("expBar", background);
			bar.With<UISlider>();
			bar.With<ExpBar>();
			bar.With<UIPlaySound>(s => s.audioClip = Resources.Load<AudioClip>("Sound/levelUp"));
			UILabel levelUp = Label("lblLvUp", background, "Level Up");
			levelUp.alpha = 0f;
			levelUp.gameObject.With<TweenScale>(t => t.enabled = false);
			levelUp.gameObject.With<TweenAlpha>(t => { t.from = 0f; t.enabled = false; });
			Obj("flash", root).With<UITexture>(t => t.alpha = 0f).gameObject.With<TweenAlpha>(t => { t.to = 0f; t.enabled = false; });
		}
	}
}
