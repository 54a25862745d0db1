// The stage-select route's own controllers through the start: BattlefieldRoad's fight and its
// clear on to FireVillage; Temple1a's fight opening its route triggers, route C only once routes
// A and B are complete, and each route leading on to its own stage.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.Start;

namespace Game.Tests
{
	public class StagesATests
	{
		/// <summary>The cache stage select leaves for a stage, a save with every stage's key (and what is given before it) and the character's file.</summary>
		static Start Prepared(string stage, string save = "")
		{
			Start start = new Start();
			File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\":\"" + stage + "\",\"stageDataFile\":\"" + stage + "\",\"selectedCharacter\":\"Swordsman\",\"isNewGame\":true}");
			string keys = string.Join(",", "0 1 2 3 4 5 6 7A 7B 7C 8 9A 9C 10".Split(' ').Select(k => "\"Stage " + k + "\":{}"));
			File.WriteAllText(start.DataFile("save"), "{" + save + "\"StageRecordInfo\":{" + keys + "}}");
			File.WriteAllText(start.DataFile("Swordsman.json"), "{\"level\":10}");
			return start;
		}

		/// <summary>Continue, walk into the trigger "fight1", then rounds of walking each way and attacking, and a dump.</summary>
		static List<string> Fight(int rounds)
		{
			List<string> script = new List<string> { "frames 30", "click UI Root/menuPanel/btnContinue", "frames 360", "axis Horizontal 1 80", "frames 30", "dump" };
			string[] attacks = { "press Attack", "frames 16", "press Attack", "frames 16", "press Attack", "frames 16" };
			for (int i = 0; i < rounds; i++)
				foreach (string walk in new[] { "Horizontal 1", "Horizontal -1" })
					script.AddRange(new[] { "axis " + walk + " 20" }.Concat(attacks).Concat(new[] { "axis Vertical 1 10" }).Concat(attacks)
						.Concat(new[] { "axis Vertical -1 20" }).Concat(attacks).Concat(new[] { "axis Vertical 1 10" }));
			script.AddRange(new[] { "frames 200", "dump" });
			return script;
		}

		static readonly string[] Next = { "frames 600", "dump", "click UI Root/clearMenu/Panel/btnNext", "frames 400" };

		[Fact]
		public void BattlefieldRoadSpawnsItsTargetFightOnceAndItsClearLeadsToFireVillage()
		{
			using (Start start = Prepared("BattlefieldRoad"))
			{
				string output = start.Run(Fight(20).Concat(Next).ToArray());

				string[] dumps = Dumps(output);
				Assert.Contains("Title1 [TextFxTextMeshProUGUI \"Stage 4\"]", dumps[0]);
				// The trigger loads the fight as a plain load: its soldiers come once, not again beside the target.
				foreach (string enemy in new[] { "soldierCaptain0", "soldier11", "soldier12" })
					Assert.Contains("  " + enemy + " [", dumps[0]);
				Assert.DoesNotContain("soldier13", output);
				Assert.Contains("lblClear [UILabel \"Stage Clear\"]", dumps[2]);
				Assert.True((bool)Json(start, "save")["StageRecordInfo"]["Stage 4"]["isClear"]);
				Assert.Contains("scene: FireVillage", output.Substring(output.IndexOf("click: UI Root/clearMenu/Panel/btnNext")));
				Assert.DoesNotContain("Error:", output);
			}
		}

		/// <summary>Temple1a's fight, then along a lane (Vertical 1 the back, -1 the front) to the route triggers, the clear and Next.</summary>
		static string Temple(Start start, string lane)
		{
			return start.Run(Fight(6).Concat(new[] { "axis Vertical " + lane + " 60", "axis Horizontal 1 600" }).Concat(Next).ToArray());
		}

		[Fact]
		public void TempleOffersRoutesAAndBAfterItsFightAndRouteALeadsToDungeons1()
		{
			using (Start start = Prepared("Temple1a", "\"CompleteRouteA\":true,"))
			{
				string output = Temple(start, "1");

				string routes = Dumps(output)[1];
				Assert.Contains("heretic1 init complete.", output);
				Assert.Contains("Stage7a [", routes);
				Assert.Contains("Stage7b [", routes);
				Assert.DoesNotContain("Stage7c", routes);
				Assert.True((bool)Json(start, "save")["StageRecordInfo"]["Stage 6"]["isClear"]);
				JObject cache = Json(start, "cache");
				Assert.Equal(0, (int)cache["selectedRoute"]);
				Assert.Equal("Dungeons1", (string)cache["stageDataFile"]);
				Assert.Contains("scene: Dungeons1", output);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void TempleOffersRouteCOnceRoutesAAndBAreCompleteAndItLeadsToItsStoryScene()
		{
			using (Start start = Prepared("Temple1a", "\"CompleteRouteA\":true,\"CompleteRouteB\":true,"))
			{
				string output = Temple(start, "-1");

				Assert.Contains("Stage7c [", Dumps(output)[1]);
				JObject cache = Json(start, "cache");
				Assert.Equal(2, (int)cache["selectedRoute"]);
				Assert.Equal("StoryScene7C", (string)cache["stageDataFile"]);
				Assert.Contains("scene: StoryScene", output);
				Assert.DoesNotContain("Error:", output);
			}
		}
	}
}
