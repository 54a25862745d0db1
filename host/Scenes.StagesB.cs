// The castle gate, the sacrificial altar and the prepare screen's stages. Each is a plain stage:
// the start between its edges, then the trigger into the first fight (named as its section) that
// closes the fight's edges around the spawn box its enemies land in. The castle gate adds the wall
// of archers its samurai calls on.
using StageControl;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		[Scene("Ruin"), Scene("Stage1-2"), Scene("Stage1-3"), Scene("Village"), Scene("Cave"), Scene("Stage3"),
			Scene("Temple2"), Scene("Sewer"), Scene("CastleJail"), Scene("SacrificialAltar")]
		static void PlainStage() { Plain<mainStageControl>("fight1"); }

		/// <summary>The prepare screen's test stages (data demoStage2 and demoStage).</summary>
		[Scene("Test Stage2"), Scene("Church")]
		static void DemoStage() { Plain<demoStageControl>("fight1"); }

		/// <summary>The castle gate: the fight at "point9" under the wall, whose archers (points 0 to 2) shoot for the samurai.</summary>
		[Scene("CastleGate")]
		static void CastleGate()
		{
			CastleGateStageControl control = Plain<CastleGateStageControl>("point9").GetComponent<CastleGateStageControl>();
			control.ArrowAttacker = Object.Instantiate(Resources.Load<GameObject>("myPrefabs/wallAttacker"), new Vector3(29f, -1.5f, 0f), Quaternion.identity);
			control.ArrowAttacker.name = "wallAttacker";
		}

		/// <summary>A stage with T: the start (-2 to 30), the trigger "fight" at 14 closing the fight's edges (6 to 26) around its spawn box at 22.</summary>
		static GameObject Plain<T>(string fight) where T : mainStageControl
		{
			GameObject stage = Stage<T>(-10f, 40f, 7f);
			Edge(stage, "leftEdge/start", -2f);
			Edge(stage, "rightEdge/start", 30f);
			Edge(stage, "leftEdge/" + fight, 6f);
			Edge(stage, "rightEdge/" + fight, 26f);
			Trigger(stage, fight, 14f);
			SpawnPoint(fight, 22f, 4f);
			return stage;
		}
	}
}
