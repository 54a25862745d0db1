// Enemies through the start: each test's stage data (and, where a rule needs other numbers, its
// level tables) is written beside the game's own, as a stage's files would be; the title's
// Continue then goes through Loading into the scene Stage1-1 with that data, and the player walks
// into the trigger "fight1", whose section spawns the fighters.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.Start;

namespace Game.Tests
{
	public class EnemyTests
	{
		/// <summary>A level table NAME with one level's row.</summary>
		static void LevelTable(string name, int level, int hp, int str, int def)
		{
			File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "CharacterData", name + ".json"),
				"[{\"LEVEL\":" + level + ",\"HP\":" + hp + ",\"SP\":50,\"STR\":" + str + ",\"DEF\":" + def + ",\"DEX\":5,\"INT\":5,\"MGD\":5,\"MGR\":0,\"EXP\":5,\"NEXT\":0}]");
		}

		/// <summary>
		/// The stage NAME: a start section, then "fight1" of the section type with the fighters
		/// ("NAME:FACTION:COUNT:LEVEL:TARGET:TABLE", TARGET 1 for a boss target, TABLE the level
		/// table, the prefab's name when left out), then the clear, or first a second wave's
		/// section "fight2" whose fighters come 5 s after it opens; and the data folder of a player
		/// on that stage with Swordsman at level 20.
		/// </summary>
		static Start Prepared(string stage, int difficulty, int sectionType, string[] fighters, string[] wave2 = null)
		{
			string[][] all = fighters.Concat(wave2 ?? new string[0]).Select(x => x.Split(':')).ToArray();
			string resources = string.Join(",", all.GroupBy(p => p[0]).Select(g => g.First()).Select(p => "{\"name\":\"" + p[0] + "\",\"path\":\"myPrefabs/" + p[0] + "\",\"loadDataName\":\""
				+ (p.Length > 5 ? p[5] : p[0]) + "\",\"level\":" + p[3] + ",\"AILevel\":2,\"faction\":" + p[1] + "}"));
			string sections = Section("fight1", sectionType, wave2 == null ? 6 : 2, wave2 == null ? "clear" : "fight2", 0.2f, fighters);
			if (wave2 != null) sections += Section("fight2", 2, 6, "clear", 5f, wave2);
			File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "StageData", stage + ".json"),
				"{\"stageName\":\"" + stage + "\",\"difficulty\":" + difficulty + ",\"resourcesList\":[" + resources + "],\"stageSections\":["
				+ "{\"sectionName\":\"start\",\"sectionLeftEdgeName\":\"leftEdge/start\",\"sectionRightEdgeName\":\"rightEdge/start\"},"
				+ sections + "{\"sectionName\":\"clear\",\"sectionType\":6,\"nextSectionType\":6}]}");
			Start start = new Start();
			File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\":\"Stage1-1\",\"stageDataFile\":\"" + stage + "\",\"selectedCharacter\":\"Swordsman\",\"isNewGame\":true}");
			File.WriteAllText(start.DataFile("save"), "{\"StageRecordInfo\":{\"" + stage + "\":{}}}");
			File.WriteAllText(start.DataFile("Swordsman.json"), "{\"level\":20}");
			return start;
		}

		/// <summary>A section between the fight's edges at the spawn box "fight1", calling the next when its enemies are down.</summary>
		static string Section(string name, int type, int next, string call, float delay, string[] fighters)
		{
			string spawns = string.Join(",", fighters.Select(x => x.Split(':')).Select(p => "{\"enemyName\":\"" + p[0] + "\",\"spawnPoint\":\"fight1\",\"count\":" + p[2]
				+ ",\"spawnDelay\":" + delay.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",\"isTarget\":" + (p[4] == "1" ? "true" : "false") + "}"));
			return "{\"sectionName\":\"" + name + "\",\"sectionType\":" + type + ",\"nextSectionType\":" + next + ",\"callWaveName\":\"" + call + "\","
				+ "\"sectionLeftEdgeName\":\"leftEdge/fight1\",\"sectionRightEdgeName\":\"rightEdge/fight1\",\"spawnDatas\":[" + spawns + "]},";
		}

		/// <summary>Continue into the stage, then player 0 walks right into the trigger "fight1" and a little on.</summary>
		static string[] IntoTheFight(params string[] then)
		{
			return new[] { "frames 30", "click UI Root/menuPanel/btnContinue", "frames 120", "axis Horizontal 1 100" }.Concat(then).ToArray();
		}

		/// <summary>Rounds of walking right and left over the fight, swinging the sword each way.</summary>
		static string[] Swinging(int rounds)
		{
			return Enumerable.Repeat(new[] { "axis Horizontal 1 15", "press Attack", "frames 12", "press Attack", "frames 12",
				"axis Horizontal -1 15", "press Attack", "frames 12", "press Attack", "frames 12" }, rounds).SelectMany(r => r).ToArray();
		}

		static float Bar(string dump, string bar)
		{
			return float.Parse(Regex.Match(dump, bar + @" \[UISlider ""([\d.]+)""").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
		}

		static float[] Position(string line)
		{
			return line.Split(' ').Skip(2).Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		}

		[Fact]
		public void SoldiersWalkUpHurtThePlayerAndFallToTheSwordForTheirKOsAndEXP()
		{
			// Two waves of one soldier; the first wave's soldier is counted before the second comes.
			using (Start start = Prepared("EnemyFight", 2, 2, new[] { "soldier1:0:1:1:0" }, new[] { "soldier1:0:1:1:0" }))
			{
				string output = start.Run(IntoTheFight(new[] { "frames 600", "dump" }.Concat(Swinging(30)).Concat(new[] { "frames 600", "dump" }).ToArray()));

				string[] dumps = Dumps(output);
				Assert.Contains("  soldier10 [Rigidbody, MeshRenderer, Sprite, soldier1AI]", dumps[0]);
				Assert.True(Bar(dumps[0], "hpBar") < 1f, dumps[0]);
				Assert.Contains("soldier11 init complete.", output);
				Assert.Contains("lblClear [UILabel \"Stage Clear\"]", dumps[1]);
				Assert.DoesNotContain("Error:", output);
				JObject player = JObject.Parse(File.ReadAllText(start.DataFile("Swordsman.json")));
				int kos = (int)player["koCount"];
				Assert.True(kos >= 1, output);
				Assert.Equal(5 * kos, (int)player["expGain"]);
				Assert.Equal(kos, (int)JObject.Parse(File.ReadAllText(start.DataFile("save")))["StageRecordInfo"]["EnemyFight"]["koCount"]);
			}
		}

		[Fact]
		public void EasyScalesTheBossAtItsSpawnAndItsBarFallsAsItIsHit()
		{
			// On Easy a boss's hp is scaled by 0.85 and its maximum by 0.9: 170 of 180 at level 1.
			using (Start start = Prepared("EnemyBoss", 1, 3, new[] { "samurai:1:1:1:1" }))
			{
				string output = start.Run(IntoTheFight(new[] { "frames 60", "dump" }.Concat(Swinging(20)).Concat(new[] { "dump" }).ToArray()));

				string[] dumps = Dumps(output);
				Assert.Contains("Label [UILabel \"Barnett\"]", dumps[0]);
				Assert.Equal(0.944f, Bar(dumps[0], "bossHP"));
				Assert.True(Bar(dumps[1], "bossHP") < 0.944f, dumps[1]);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void AnArcherStopsAtItsRangeAndShootsFromThere()
		{
			// The archer lands 2.5 to 7 from the player; it stands off at its range, 6 in front.
			using (Start start = Prepared("EnemyArcher", 2, 2, new[] { "archer:0:1:1:0" }))
			{
				string output = start.Run(IntoTheFight("frames 600", "where player0", "where archer", "dump"));

				float[] player = Position(output.Split('\n').Last(l => l.StartsWith("where: player0")));
				float[] archer = Position(output.Split('\n').Last(l => l.StartsWith("where: archer0")));
				float distance = (float)Math.Sqrt(Math.Pow(archer[0] - player[0], 2) + Math.Pow(archer[2] - player[2], 2));
				Assert.InRange(distance, 4.5f, 7.5f);
				Assert.True(Bar(Dumps(output)[0], "hpBar") < 1f, output);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void AWarlockBelowThreeQuartersOfItsHPSummonsSkeletonsFromTheirPrefab()
		{
			// Six allies wear the warlock down, slowly enough for it to summon, while the player stands by.
			LevelTable("EnemyWarlock", 2, 1000, 12, 0);
			LevelTable("EnemyAlly", 1, 300, 12, 5);
			using (Start start = Prepared("EnemySummon", 2, 3, new[] { "warlock:1:1:2:1:EnemyWarlock", "alliesSoldier1:2:6:1:0:EnemyAlly" }))
			{
				string output = start.Run(IntoTheFight("frames 3000"));

				Assert.Contains("Load resource file: CharacterData/Skeleton1", output);
				Assert.Matches(@"Skeleton1\d+ init complete\.", output);
				Assert.DoesNotContain("Error:", output);
			}
		}
	}
}
