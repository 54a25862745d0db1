// Stage scenes. Stage<T>() builds what every stage holds: the stage controller T with its edge
// groups, the floor, the players' start points, the spawn point group and the main camera with
// its CameraControl and the sources, walls and points under it. A stage scene then adds its own
// edges, triggers and spawn points, named as its StageData file names them. The stage's UI comes
// from the UI/UI Root prefab, which the controller instantiates.
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using StageControl;
using UnityEngine;
using static Host.Make;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>Stage1-1: a start section with a crate, the checkpoint, the trigger "fight1" opening the fight between its edges, then the clear.</summary>
		[Scene("Stage1-1")]
		static void Stage1_1()
		{
			GameObject stage = OneFight<mainStageControl>();
			Trigger(stage, "checkpoint", 8f).With<checkpointControl>(c => c.disableTriggers = new GameObject[0]);
			Crate("crate", 11f, 0f, DropItem.sp_s);
		}

		/// <summary>
		/// A stage scene's common part with T as its stage controller (named "Stage"); the floor
		/// runs from floorFrom to floorTo along x, the players start 12 in from its start and the
		/// camera at cameraX. Returns the controller's object, under which edges and triggers go.
		/// </summary>
		public static GameObject Stage<T>(float floorFrom, float floorTo, float cameraX) where T : mainStageControl
		{
			GameObject stage = Obj("Stage");
			T control = stage.With<T>();
			control.players = new List<GameObject>();
			control.itemList = new List<GameObject>();
			control.resourcesQueue = new List<GameObject>();
			control.inScenesEnemies = new List<GameObject>();
			control.inScenesAllies = new List<GameObject>();
			control.loopSpawnDatas = new List<spawnData>();
			control.loopAlliesDatas = new List<spawnData>();
			control.inScenesTargets = new List<string>();
			control.inScenesAlliesTarget = new List<string>();
			control.objectsDisableOnNS = new GameObject[0];
			foreach (string clip in new[] { "Music/stage", "Music/victory", "Music/fail" }) control.bgMusicList.Add(Resources.Load<AudioClip>(clip));
			Obj("leftEdge", stage);
			Obj("rightEdge", stage);

			// The project's collision matrix: what is on the playerObject layer (the camera's
			// walls, the stage edges, the walls along the floor) stops players only.
			foreach (string layer in new[] { "enemies", "allies", "boss" })
				Physics.IgnoreLayerCollision(LayerMask.NameToLayer("playerObject"), LayerMask.NameToLayer(layer));
			// Players' bodies and what they throw pass through one another.
			Physics.IgnoreLayerCollision(LayerMask.NameToLayer("player"), LayerMask.NameToLayer("player"));
			float length = floorTo - floorFrom, middle = (floorFrom + floorTo) / 2;
			GameObject floor = Solid("floor", middle, -0.5f, 0f, length, 1f, 20f);
			floor.tag = "floor";
			floor.With<fallObjectSound>(f => { f.fallBody = Resources.Load<AudioClip>("Sound/fallBody"); f.fallJump = Resources.Load<AudioClip>("Sound/fallJump"); f.particles = new[] { Obj("dust", floor, false) }; });
			PlayerWall(Solid("wallBack", middle, 2f, 3.5f, length, 6f, 1f));
			PlayerWall(Solid("wallFront", middle, 2f, -3.5f, length, 6f, 1f));
			Obj("playerStartPoint").At(floorFrom + 12f, 1.05f, 0f);
			Obj("playerStartPoint2").At(floorFrom + 11f, 1.05f, -1.5f);
			Obj("playerStartPoint3").At(floorFrom + 11f, 1.05f, 1.5f);
			Obj("spawnPoint");
			StageCamera(cameraX);
			return stage;
		}

		/// <summary>
		/// The main camera: orthographic, following player 1 between the stage edges, with the
		/// music, sound and ambience sources, the walls that keep players in view, the bounce walls
		/// and the spawn and respawn boxes inside and outside the view.
		/// </summary>
		static void StageCamera(float x)
		{
			GameObject cam = MainCamera().At(x, 5.35f, -10f);
			cam.GetComponent<Camera>().orthographic = true;
			Obj("mainMusicSource", cam).With<AudioSource>(a => a.loop = true);
			AudioSource sound = Obj("mainSoundEffectSource", cam).With<AudioSource>();
			Obj("environment", cam).With<AudioSource>(a => a.loop = true);
			cam.With<CameraControl>(c =>
			{
				c.soundEffectPlayer = sound;
				c.playerWallLeft = PlayerWall(CameraBox(cam, "playerWallLeft", -9f, 1f, false));
				c.playerWallRight = PlayerWall(CameraBox(cam, "playerWallRight", 9f, 1f, false));
				c.leftBounce = CameraBox(cam, "leftBounce", -8.7f, 0.5f, false);
				c.leftBounce.With<bounceWall>();
				c.rightBounce = CameraBox(cam, "rightBounce", 8.7f, 0.5f, false);
				c.rightBounce.With<bounceWall>();
				c.leftPoint = CameraBox(cam, "leftPoint", -7f, 1f, true);
				c.rightPoint = CameraBox(cam, "rightPoint", 7f, 1f, true);
				c.leftPointOut = CameraBox(cam, "leftPointOut", -11f, 1f, true);
				c.rightPointOut = CameraBox(cam, "rightPointOut", 11f, 1f, true);
			});
			cam.With<ProCamera2D>().enabled = false;
			cam.With<ProCamera2DNumericBoundaries>();
			cam.With<ProCamera2DShake>();
			cam.With<ProCamera2DTransitionsFX>();
		}

		/// <summary>A box under the camera at floor level and the floor's depth; a wall is tall, a point flat.</summary>
		static GameObject CameraBox(GameObject cam, string name, float x, float width, bool point)
		{
			GameObject g = Obj(name, cam);
			g.transform.localPosition = new Vector3(x, point ? -4.3f : 0f, 10f);
			g.With<BoxCollider>(b => { b.size = new Vector3(width, point ? 0.1f : 20f, 6f); b.isTrigger = point; });
			return g;
		}

		static GameObject PlayerWall(GameObject g)
		{
			g.tag = "wall";
			g.layer = LayerMask.NameToLayer("playerObject");
			return g;
		}

		static GameObject Solid(string name, float x, float y, float z, float w, float h, float d)
		{
			GameObject g = Obj(name).At(x, y, z);
			g.With<BoxCollider>(b => b.size = new Vector3(w, h, d));
			return g;
		}

		/// <summary>A stage edge ("leftEdge/NAME" or "rightEdge/NAME"): a player wall at x that bounces a player flying into it.</summary>
		public static void Edge(GameObject stage, string path, float x)
		{
			string[] parts = path.Split('/');
			GameObject g = Obj(parts[1], stage.transform.Find(parts[0]).gameObject).At(x, 2f, 0f);
			PlayerWall(g);
			g.With<BoxCollider>(b => b.size = new Vector3(1f, 6f, 6f));
			g.With<stageEdge>();
		}

		/// <summary>A stage trigger: a player walking into it at x makes the stage load the section of its name.</summary>
		public static GameObject Trigger(GameObject stage, string name, float x)
		{
			GameObject g = Obj(name, stage).At(x, 2f, 0f);
			g.With<BoxCollider>(b => { b.size = new Vector3(1f, 6f, 6f); b.isTrigger = true; });
			g.With<stageTriggerReporter>();
			return g;
		}

		/// <summary>A spawn box "spawnPoint/NAME" around x on the floor; spawned enemies land at random points in it.</summary>
		public static void SpawnPoint(string name, float x, float width)
		{
			GameObject g = Obj(name, GameObject.Find("spawnPoint")).At(x, 1.05f, 0f);
			g.With<BoxCollider>(b => { b.size = new Vector3(width, 0.1f, 4f); b.isTrigger = true; });
		}
	}
}
