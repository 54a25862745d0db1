// KO and lives, the co-op rescue, the checkpoint, moving on inside a stage and the in-stage story,
// each through the title's Continue with the data folder a player has at that point.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.Start;

namespace Game.Tests
{
	public class CoopTests
	{
		/// <summary>A data folder with the cache naming the stage and characters, a save keyed by stageName, and each character's file.</summary>
		static Start Prepared(string stage, string file, string saveKey, string cacheExtra, params string[] characters)
		{
			Start start = new Start();
			string names = string.Concat(characters.Select((c, i) => ",\"selectedCharacter" + (i == 0 ? "" : (i + 1).ToString()) + "\":\"" + c.Split('=')[0] + "\""));
			File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\":\"" + stage + "\",\"stageDataFile\":\"" + file + "\"" + names + cacheExtra + "}");
			File.WriteAllText(start.DataFile("save"), "{\"StageRecordInfo\":{\"" + saveKey + "\":{}}}");
			foreach (string c in characters)
				File.WriteAllText(start.DataFile(c.Split('=')[0] + ".json"), c.Contains('=') ? c.Split('=')[1] : "{\"level\":10}");
			return start;
		}

		static string[] Script(params string[] lines) { return new[] { "frames 30", "click UI Root/menuPanel/btnContinue" }.Concat(lines).ToArray(); }

		/// <summary>Whether the line is among player0's children in the dump.</summary>
		static bool UnderPlayer0(string dump, string line)
		{
			int at = dump.IndexOf("\n" + line);
			return at > dump.IndexOf("\n  player0 [") && at < dump.IndexOf("\n  player1 [");
		}

		static JObject Cache(Start start) { return JObject.Parse(File.ReadAllText(start.DataFile("cache"))); }

		[Fact]
		public void APlayerWithLivesComesBackOneFewerAndWithNoneLeftTheStageFails()
		{
			// A new game gives 2 lives; each walk right ends in the castle hall's pit.
			using (Start start = Prepared("CastleInside1", "CastleInside1A", "Stage 9A", ",\"isNewGame\":true", "Swordsman"))
			{
				string walk = "axis Horizontal 1 300", wait = "frames 200";
				string output = start.Run(Script("frames 120", walk, wait, "dump", walk, wait, "dump", walk, "frames 300", "dump"));

				string[] dumps = Dumps(output);
				Assert.Contains("lblLP [UILabel \"x 1\"]", dumps[0]);
				Assert.Contains("lblLP [UILabel \"x 0\"]", dumps[1]);
				Assert.DoesNotContain("lblFail", dumps[1]);
				Assert.Contains("lblFail [UILabel \"Stage Failed\"]", dumps[2]);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void AFallenPartnerWithNoLivesIsRevivedByAPartnerHoldingActionWithEnoughHP()
		{
			// Three players with no lives left: the first walks into the pit, the second and third
			// (with 10 HP) walk along the front to the wall beside it. The third holds Action first.
			using (Start start = Prepared("CastleInside1", "CastleInside1A", "Stage 9A", "", "Swordsman", "Monk", "Dwarf={\"maxHp\":10}"))
			{
				string output = start.Run(Script("frames 120", "axis Horizontal 1 300", "axis Horizontal 1 300 1",
					"axis Vertical -1 30 2", "axis Horizontal 1 300 2", "dump", "hold Action 160 2", "dump", "hold Action 160 1", "frames 60", "dump"));

				string[] dumps = Dumps(output).Select(d => d.Replace("\r", "")).ToArray();
				foreach (string d in dumps.Take(2))
				{
					Assert.True(UnderPlayer0(d, "    Rescue(Clone) ["), d);
					Assert.Contains("rescueText [TextMeshPro \"RESCUE\"]", d);
					Assert.DoesNotContain("rescueEffect", d);
				}
				Assert.Contains("Player player2 enter Trigger", output);
				Assert.DoesNotContain("Rescue(Clone)", dumps[2]);
				Assert.True(UnderPlayer0(dumps[2], "    rescueEffect [ParticleSystem]"), dumps[2]);
				// The rescuer gives half its HP: its bar goes from full to half.
				string bars = dumps[2].Substring(dumps[2].IndexOf("statusBar1"));
				Assert.StartsWith("hpBar [UISlider \"0.5\"", bars.Substring(bars.IndexOf("hpBar")));
				Assert.DoesNotContain("Player has died.", output);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void AfterTheCheckpointANewStartsContinueResumesThereWithThePlayersStatus()
		{
			using (Start start = Prepared("Stage1-1", "Stage1-1", "Stage 1", ",\"isNewGame\":true", "Swordsman"))
			{
				// The stage's opening line runs in the top banner; then player 0 walks into the checkpoint.
				string first = start.Run(Script("frames 120", "dump", "frames 240", "axis Horizontal 1 50", "frames 10"));
				Assert.Contains("TMPLabel [TextMeshPro \"Stage1-1/road\"]", Dumps(first)[0]);
				JObject saved = Cache(start);
				Assert.True((bool)saved["isCheckPoint"], first);
				Assert.Equal("leftEdge/start", (string)saved["leftEdgeName"]);
				Assert.Equal(2, (int)saved["playerStatus"]["lp"]);

				string second = start.Run(Script("frames 60", "dump"));
				Assert.Contains("keep player status. Current HP: 190", second);
				Assert.Contains("lblLP [UILabel \"x 2\"]", Dumps(second)[0]);
				// Written again on resuming: the players were put where the checkpoint saved them.
				JObject resumed = Cache(start);
				Assert.Equal(saved["p1Position"].ToString(), resumed["p1Position"].ToString());
				Assert.True((float)saved["p1Position"]["x"] > 6f, first);
				Assert.DoesNotContain("Error:", first + second);
			}
		}

		[Fact]
		public void TheCastleGateDialoguePausesAdvancesOnAClickIsSkippedByStartThenTheStageMovesInsideWithItsMusic()
		{
			using (Start start = Prepared("Castle2", "Castle2A", "Stage 9A", ",\"isNewGame\":true", "Swordsman"))
			{
				List<string> script = new List<string>(Script("frames 150", "dump", "axis Horizontal 1 200", "dump",
					"click UI Root/dialogueBottom", "frames 5", "dump", "press UIStart", "frames 150", "dump", "axis Horizontal 1 200"));
				for (int i = 0; i < 15; i++) script.AddRange(new[] { "frames 10", "dump" });
				string output = start.Run(script.ToArray());

				string[] dumps = Dumps(output);
				// Walking right while the dialogue is up moves no one: the trigger into the castle is
				// reached only by the walk after it closed.
				foreach (string d in dumps.Take(2)) Assert.Contains("Label [UILabel \"Castle2A/gate1\"]", d);
				Assert.Contains("Label [UILabel \"Castle2A/gate2\"]", dumps[2]);
				Assert.DoesNotContain("dialogueBottom", dumps[3]);
				Assert.StartsWith(" Castle2", dumps[3]);
				Assert.Contains(dumps, d => d.StartsWith(" Loading") && d.Contains("\n  keepMusic [AudioSource \""));
				Assert.StartsWith(" CastleInside1", dumps.Last());
				JObject cache = Cache(start);
				Assert.Equal("CastleInside1", (string)cache["selectedStage"]);
				Assert.Equal("CastleInside1A", (string)cache["stageDataFile"]);
				Assert.False((bool)cache["changeMusic"]);
				Assert.DoesNotContain("Error:", output);
			}
		}
	}
}
