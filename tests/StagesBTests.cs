// The castle gate, the castle's inside with its endings and the prepare screen's test stage, each
// through the start: from the data folder a player has there (the save holding every stage
// select's key), into the stage's first fight, the fight won, and the clear's Next.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.Start;

namespace Game.Tests
{
	public class StagesBTests
	{
		static readonly string[] Keys = { "0", "1", "2", "3", "4", "5", "6", "7A", "7B", "7C", "8", "9A", "9C", "10" };

		/// <summary>The cache naming scene and data (and what else is given), the stage select's save and Swordsman's file.</summary>
		static Start Prepared(string scene, string data, string extra = "", int level = 10)
		{
			Start start = new Start();
			File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\":\"" + scene + "\",\"stageDataFile\":\"" + data
				+ "\",\"selectedCharacter\":\"Swordsman\",\"selectedCharacter2\":\"\",\"selectedCharacter3\":\"\"" + extra + "}");
			File.WriteAllText(start.DataFile("save"), "{\"StageRecordInfo\":{" + string.Join(",", Keys.Select(k => "\"Stage " + k + "\":{}")) + "}}");
			File.WriteAllText(start.DataFile("Swordsman.json"), "{\"level\":" + level + "}");
			return start;
		}

		/// <summary>
		/// Continue, walk into the fight (dir 1 right, -1 left) for walk frames, then rounds of walking
		/// that way and back, up and down, swinging the sword; then the clear's Next.
		/// </summary>
		static string[] Fight(int dir, int walk, int rounds)
		{
			List<string> script = new List<string> { "frames 30", "click UI Root/menuPanel/btnContinue", "frames 360", "axis Horizontal " + dir + " " + walk };
			string[] swings = { "press Attack", "frames 16", "press Attack", "frames 16", "press Attack", "frames 16" };
			for (int i = 0; i < rounds * 2; i++)
				script.AddRange(new[] { "axis Horizontal " + (i % 2 == 0 ? dir : -dir) + " 20" }.Concat(swings).Concat(new[] { "axis Vertical 1 10" })
					.Concat(swings).Concat(new[] { "axis Vertical -1 20" }).Concat(swings).Concat(new[] { "axis Vertical 1 10" }));
			script.AddRange(new[] { "frames 600", "click UI Root/clearMenu/Panel/btnNext", "frames 300" });
			return script.ToArray();
		}

		/// <summary>The stage's record cleared, its Next going on to the next scene and data, and no error on the way.</summary>
		static void Cleared(Start start, string output, string key, string nextScene, string nextData)
		{
			Assert.True((bool)Json(start, "save")["StageRecordInfo"][key]["isClear"], output);
			Assert.Contains("scene: " + nextScene, output.Substring(output.IndexOf("click: UI Root/clearMenu/Panel/btnNext")));
			Assert.Equal(nextData, (string)Json(start, "cache")["stageDataFile"]);
			Assert.DoesNotContain("Error:", output);
		}

		[Fact]
		public void AtTheCastleGateTheSamuraiCallsTheWallsArrowsAndTheClearLeadsIntoTheCastleByRouteC()
		{
			using (Start start = Prepared("CastleGate", "CastleGate", "", 12))
			{
				string output = start.Run(Fight(1, 80, 15));

				Assert.Contains("samurai0 init complete.", output);
				Assert.Contains("Add new sp attack to Samuari.", output);
				Cleared(start, output, "Stage 8", "Castle2", "Castle2C");
			}
		}

		[Fact]
		public void TheWallsArrowsHitAPlayerWhoLetsTheSamuraiCome()
		{
			using (Start start = Prepared("CastleGate", "CastleGate", "", 12))
			{
				string output = start.Run("frames 30", "click UI Root/menuPanel/btnContinue", "frames 360", "axis Horizontal 1 80", "frames 3000");

				Assert.Contains("samurai0 Do action: sp-attack4", output);
				Assert.Contains("wallAttacker: animator is null. No hit action.", output);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void InsideTheCastleTheLordsFallEndsRouteBInItsEnding()
		{
			using (Start start = Prepared("CastleInside1", "CastleInside1A", ",\"selectedRoute\":1"))
			{
				string output = start.Run(Fight(-1, 150, 10));

				Assert.Contains("Lord0 init complete.", output);
				Cleared(start, output, "Stage 9A", "StoryScene", "EndingB");
				Assert.True((bool)Json(start, "save")["CompleteRouteB"]);
			}
		}

		[Fact]
		public void TheCastlesRouteCInsideTurnsItsEndingAIntoTheSacrificialAltar()
		{
			using (Start start = Prepared("CastleInside1", "CastleInside1C", ",\"selectedRoute\":2"))
			{
				string output = start.Run(Fight(-1, 150, 18));

				Assert.Contains("knight0 init complete.", output);
				Cleared(start, output, "Stage 9C", "SacrificialAltar", "SacrificialAltar");
			}
		}

		[Fact]
		public void ThePrepareScreensTestStagePlaysUnderTheDemoControllerAndLeadsOnToTheCave()
		{
			using (Start start = Prepared("PrepareScene", ""))
			{
				string[] choose = { "frames 30", "click UI Root/menuPanel/btnContinue", "frames 60", "click UI Root/sideMenuPanel/btnStoryMap", "frames 30",
					"click UI Root/storyMap/mapView/cbStage6", "click UI Root/storyMap/btnStart" };
				string output = start.Run(choose.Concat(Fight(1, 80, 10).Skip(2)).ToArray());

				Assert.Contains("scene: Test Stage2", output);
				Assert.Contains("soldier11 init complete.", output);
				Cleared(start, output, "Stage 0", "Cave", "Cave");
			}
		}
	}
}
