// The stages stage select offers up to the branch and the branch itself: Tutorial, brook,
// VillageRoad2, BattlefieldRoad (BattlefieldStageControl), FireVillage, Temple1a
// (TempleStageControl, with its route triggers) and the three routes Dungeons1, Forest and
// NewRuins1. Each is one fight laid out as Stage1-1's, with the stage objects it is known by.
using StageControl;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		[Scene("Tutorial")]
		static void Tutorial()
		{
			OneFight<mainStageControl>();
			Crate("crate", 11f, 0f, DropItem.heal_s);
		}

		/// <summary>brook: the brook across the way splashes whoever wades through it.</summary>
		[Scene("brook")]
		static void Brook()
		{
			OneFight<mainStageControl>();
			GameObject water = Obj("water").At(10f, 0.5f, 0f);
			water.With<BoxCollider>(b => { b.size = new Vector3(3f, 1f, 6f); b.isTrigger = true; });
			water.With<WaterSplash>(w => { w.waterGameObject = water; w.splash = Obj("splash", water, false); w.sound = Resources.Load<AudioClip>("Sound/splash"); });
		}

		/// <summary>VillageRoad2: the rain starts as the players walk on (the weather manager's trigger).</summary>
		[Scene("VillageRoad2")]
		static void VillageRoad2()
		{
			OneFight<mainStageControl>();
			GameObject rain = Obj("weather").At(8f, 2f, 0f);
			rain.With<BoxCollider>(b => { b.size = new Vector3(1f, 6f, 6f); b.isTrigger = true; });
			rain.With<stageWeatherManager>(w =>
			{
				w.mainCam = Camera.main.gameObject;
				w.rainEffect = Obj("rain", rain, false).At(8f, 8f, 0f);
				w.rainEffect.With<ParticleSystem>();
				w.sunLight = Obj("sun").With<Light>(l => l.intensity = 1.5f);
				w.rainingLightIntensity = 0.6f;
				w.enviromentSound = Resources.Load<AudioClip>("Sound/rain");
			});
		}

		[Scene("BattlefieldRoad")] static void BattlefieldRoad() { OneFight<BattlefieldStageControl>(); }

		[Scene("FireVillage")] static void FireVillage() { OneFight<mainStageControl>(); }

		/// <summary>
		/// Temple1a: after its fight the section "StageSelect" shows the route triggers Stage7a,
		/// Stage7b and Stage7c, one lane each from the back to the front; Stage7c is route C's.
		/// </summary>
		[Scene("Temple1a")]
		static void Temple1a()
		{
			TempleStageControl temple = OneFight<TempleStageControl>().GetComponent<TempleStageControl>();
			temple.stageSelectTrigger = Obj("routes", temple.gameObject);
			foreach (var (name, z) in new[] { ("Stage7a", 2f), ("Stage7b", 0f), ("Stage7c", -2f) })
			{
				GameObject t = Trigger(temple.gameObject, name, 36f);
				t.transform.SetParent(temple.stageSelectTrigger.transform, true);
				t.At(36f, 2f, z);
				t.GetComponent<BoxCollider>().size = new Vector3(1f, 6f, 1.4f);
			}
			temple.routeCTrigger = temple.stageSelectTrigger.transform.Find("Stage7c").gameObject;
		}

		/// <summary>Dungeons1: a pit at the back of the fight that no one walks out of.</summary>
		[Scene("Dungeons1")]
		static void Dungeons1()
		{
			OneFight<mainStageControl>();
			GameObject pit = Obj("pit").At(18f, 0.5f, 2.5f);
			pit.With<BoxCollider>(b => { b.size = new Vector3(2f, 1f, 1f); b.isTrigger = true; });
			pit.With<dieZone>();
		}

		[Scene("Forest")] static void Forest() { OneFight<mainStageControl>(); }

		[Scene("NewRuins1")] static void NewRuins1() { OneFight<mainStageControl>(); }

		/// <summary>Stage1-1's layout under controller T: the start, the trigger "fight1" into the fight between its edges, the way on to the end.</summary>
		static GameObject OneFight<T>() where T : mainStageControl
		{
			GameObject stage = Stage<T>(-10f, 50f, 7f);
			Edge(stage, "leftEdge/start", -2f);
			Edge(stage, "rightEdge/start", 30f);
			Edge(stage, "leftEdge/fight1", 6f);
			Edge(stage, "rightEdge/fight1", 26f);
			Edge(stage, "rightEdge/end", 50f);
			Trigger(stage, "fight1", 14f);
			SpawnPoint("fight1", 22f, 4f);
			return stage;
		}
	}
}
