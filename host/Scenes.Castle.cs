// The castle, the stage that moves on inside itself: Castle2 (stage select's "9A"/"9C", data
// Castle2A/Castle2C) whose last section takes the game on to the castle's inside, CastleInside1
// (data CastleInside1A/CastleInside1C), with its CastleInsideStageControl choosing the ending.
// Built plainly: the ground, the start section's edges, the trigger into the inside, the pit in
// the hall that no one walks out of, and back to the left, on more floor, the trigger into the
// hall's fight with its edges and spawn box.
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		[Scene("Castle2")]
		static void Castle2()
		{
			GameObject stage = Stage<StageControl.mainStageControl>(-10f, 40f, 7f);
			Edge(stage, "leftEdge/start", -2f);
			Edge(stage, "rightEdge/start", 30f);
			Trigger(stage, "castleInside", 20f);
		}

		[Scene("CastleInside1")]
		static void CastleInside1()
		{
			GameObject stage = Stage<CastleInsideStageControl>(-10f, 40f, 7f);
			Edge(stage, "leftEdge/start", -5f);
			Edge(stage, "rightEdge/start", 30f);
			GameObject pit = Obj("pit").At(28f, 0.5f, 1.5f);
			pit.With<BoxCollider>(b => { b.size = new Vector3(2f, 1f, 3f); b.isTrigger = true; });
			pit.With<dieZone>();
			Solid("floor", -20f, -0.5f, 0f, 20f, 1f, 20f).tag = "floor";
			Edge(stage, "leftEdge/hall", -14f);
			Edge(stage, "rightEdge/hall", 6f);
			Trigger(stage, "hall", -4f);
			SpawnPoint("hall", -9f, 4f);
		}
	}
}
