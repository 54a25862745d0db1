// Stage1-1 through the start: the title's Continue with the data folder a player has after
// choosing Swordsman and Stage1-1, the walk into the fight's trigger, the fight and the clear.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.Start;

namespace Game.Tests
{
	public class StageTests
	{
		/// <summary>The cache, save and character file as character and stage select leave them.</summary>
		static Start Prepared()
		{
			Start start = new Start();
			File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\":\"Stage1-1\",\"stageDataFile\":\"Stage1-1\",\"selectedCharacter\":\"Swordsman\",\"isNewGame\":true}");
			File.WriteAllText(start.DataFile("save"), "{\"StageRecordInfo\":{\"Stage 1\":{}}}");
			File.WriteAllText(start.DataFile("Swordsman.json"), "{\"level\":10}");
			return start;
		}

		/// <summary>Continue into the stage; after the title card player 0 walks right into the trigger "fight1".</summary>
		static readonly string[] IntoTheFight = { "frames 30", "click UI Root/menuPanel/btnContinue", "frames 360", "axis Horizontal 1 80" };

		static int Count(string text, string what) { return Regex.Matches(text, Regex.Escape(what)).Count; }

		[Fact]
		public void Stage1_1PlaysFromTheTriggerThroughTheFightToTheClear()
		{
			using (Start start = Prepared())
			{
				List<string> script = new List<string>(IntoTheFight) { "frames 30", "dump" };
				// Rounds of walking right, up, down and left over the fight, attacking each way.
				string[] attacks = { "press Attack", "frames 16", "press Attack", "frames 16", "press Attack", "frames 16" };
				for (int i = 0; i < 30; i++)
					foreach (string walk in new[] { "Horizontal 1", "Horizontal -1" })
						script.AddRange(new[] { "axis " + walk + " 20" }.Concat(attacks).Concat(new[] { "axis Vertical 1 10" }).Concat(attacks)
							.Concat(new[] { "axis Vertical -1 20" }).Concat(attacks).Concat(new[] { "axis Vertical 1 10" }));
				script.AddRange(new[] { "frames 600", "dump" });
				string output = start.Run(script.ToArray());

				string[] dumps = Dumps(output);
				Assert.Contains("Title1 [TextFxTextMeshProUGUI \"Stage 1\"]", dumps[0]);
				foreach (string enemy in new[] { "soldier10", "soldier11", "soldier12" })
				{
					Assert.Contains(enemy + " init complete.", output);
					Assert.Contains("  " + enemy + " [", dumps[0]);
				}
				Assert.True(output.IndexOf("Set Right edge.") > output.IndexOf("soldier12 init complete."), output);
				Assert.Contains("lblClear [UILabel \"Stage Clear\"]", dumps[1]);
				Assert.DoesNotContain("Error:", output);
				JToken record = JObject.Parse(File.ReadAllText(start.DataFile("save")))["StageRecordInfo"]["Stage 1"];
				Assert.True((bool)record["isClear"], output);
				Assert.True((float)record["clearTime"] > 0f);
			}
		}

		[Fact]
		public void FightSectionLoadsOnceAndKeepsItsEdgesWhileItsEnemiesLive()
		{
			using (Start start = Prepared())
			{
				// Into the trigger, back out of it, in again, then against the fight's right edge.
				string output = start.Run(IntoTheFight.Concat(new[] { "axis Horizontal -1 40", "axis Horizontal 1 340", "dump" }).ToArray());

				string dump = Dumps(output)[0];
				Assert.Equal(1, Count(output, "right edge set.rightEdge/fight1"));
				Assert.Equal(3, Count(dump, "[Rigidbody, MeshRenderer, Sprite, soldier1AI]"));
				Assert.Contains("rightEdge\n      fight1 [", dump.Replace("\r", ""));
				Assert.DoesNotContain("Set Right edge.", output);
			}
		}
	}
}
