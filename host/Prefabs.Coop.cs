// What co-op play instantiates: the rescue zone (Magic/Rescue) that mainStageControl puts on a
// fallen player with no lives left, for a partner to revive them. Also the localization source of
// the stages' stories (StoryData/StageStory), which a stage instantiates when its data names one.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>
		/// The rescue zone: a trigger sphere with PlayerRescue, its glow while open, the revive
		/// effect (shown when the rescue succeeds), the "rescue" sign, the countdown and the
		/// progress slider.
		/// </summary>
		[Prefab("Magic/Rescue")]
		static GameObject Rescue()
		{
			GameObject g = Obj("Rescue");
			g.With<SphereCollider>(s => { s.radius = 2f; s.isTrigger = true; });
			g.With<AudioSource>(a => a.clip = Resources.Load<AudioClip>("Sound/rescue"));
			g.With<PlayerRescue>(r =>
			{
				r.activeEffect = Obj("activeEffect", g);
				r.activeEffect.With<ParticleSystem>();
				r.rescueEffect = Obj("rescueEffect", g, false);
				r.rescueEffect.With<ParticleSystem>();
				r.rescueText = Obj("rescueText", g);
				r.rescueText.With<TextMeshPro>(t => t.text = "RESCUE");
				r.rescueCountDownText = Obj("rescueCountDown", g);
				r.rescueCountDownText.With<TextMeshPro>();
				r.rescueProgress = Obj("rescueProgress", g);
				r.rescueProgress.With<Slider>();
			});
			return g;
		}

		/// <summary>No translations ship, so the stage stories' terms source holds nothing.</summary>
		[Prefab("StoryData/StageStory")]
		static GameObject StageStoryTerms() { return new GameObject("StageStory"); }
	}
}
