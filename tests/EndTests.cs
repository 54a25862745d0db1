// The end of a stage through the start: the pause menu, the clear menu and its way on to the next
// stage, the fail menu and its restart, and the Result screen's EXP and level-up.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
	public class EndTests
	{
		/// <summary>The data folder after picking Swordsman and Stage1-1, with the character's file given.</summary>
		static Start Prepared(string character, bool newGame = true, string cacheExtra = "")
		{
			Start start = new Start();
			File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\":\"Stage1-1\",\"stageDataFile\":\"Stage1-1\",\"selectedCharacter\":\"Swordsman\"" + cacheExtra + ",\"isNewGame\":" + (newGame ? "true" : "false") + "}");
			File.WriteAllText(start.DataFile("save"), "{\"StageRecordInfo\":{\"Stage 1\":{},\"Stage 2\":{}}}");
			File.WriteAllText(start.DataFile("Swordsman.json"), character);
			return start;
		}

		/// <summary>Continue into Stage1-1 and walk into the fight's trigger.</summary>
		static readonly string[] IntoTheFight = { "frames 30", "click UI Root/menuPanel/btnContinue", "frames 360", "axis Horizontal 1 80" };

		/// <summary>Into the fight, rounds of walking and attacking each way until the three soldiers are down, then the clear menu.</summary>
		static List<string> ClearStage1_1()
		{
			List<string> script = new List<string>(IntoTheFight);
			string[] attacks = { "press Attack", "frames 16", "press Attack", "frames 16", "press Attack", "frames 16" };
			for (int i = 0; i < 24; i++)
				foreach (string walk in new[] { "Horizontal 1", "Horizontal -1" })
					script.AddRange(new[] { "axis " + walk + " 20" }.Concat(attacks).Concat(new[] { "axis Vertical 1 10" }).Concat(attacks)
						.Concat(new[] { "axis Vertical -1 20" }).Concat(attacks).Concat(new[] { "axis Vertical 1 10" }));
			script.AddRange(new[] { "frames 600", "dump" });
			return script;
		}

		/// <summary>Each dump's scene name and object lines.</summary>
		static string[] Dumps(string output)
		{
			return output.Replace("\r", "").Split("dump: scene").Skip(1).Select(d => Regex.Match(d, "^[^\n]*(\n  [^\n]*)*").Value).ToArray();
		}

		static float Hp(string dump) { return float.Parse(Regex.Match(dump, "hpBar \\[UISlider \"([0-9.]+)\"").Groups[1].Value); }

		static int Count(string text, string what) { return Regex.Matches(text, Regex.Escape(what)).Count; }

		[Fact]
		public void PauseStopsTheFightResumeGoesOnRestartReloadsAndQuitReachesTheTitle()
		{
			using (Start start = Prepared("{\"level\":1}"))
			{
				string output = start.Run(IntoTheFight.Concat(new[] {
					"frames 120", "press UIStart", "dump", "frames 900", "dump",
					"click UI Root/pauseMenu/btnResume", "frames 1200", "dump",
					"press UIStart", "frames 40", "click UI Root/pauseMenu/btnRestart", "press UICancel", "dump", "frames 40",
					"click UI Root/pauseMenu/btnRestart", "click UI Root/MessageBox/btnYes", "frames 400",
					"press UIStart", "frames 40", "click UI Root/pauseMenu/btnQuit", "click UI Root/MessageBox/btnYes", "frames 300" }).ToArray());

				string[] dumps = Dumps(output);
				Assert.Contains("  pauseMenu\n", dumps[1]);
				Assert.Equal(Hp(dumps[0]), Hp(dumps[1]));
				Assert.DoesNotContain("pauseMenu", dumps[2]);
				Assert.True(Hp(dumps[2]) < Hp(dumps[1]), output);
				Assert.Contains("pauseMenu", dumps[3]);
				Assert.DoesNotContain("MessageBox", dumps[3]);
				string afterRestart = output.Substring(output.IndexOf("click: UI Root/MessageBox/btnYes"));
				int quit = afterRestart.IndexOf("click: UI Root/pauseMenu/btnQuit");
				Assert.Equal(1, Count(afterRestart.Substring(0, quit), "scene: Stage1-1"));
				Assert.Contains("scene: MainMenu2", afterRestart.Substring(quit));
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void ClearShowsKOsAndTimeAndNextGoesThroughLoadingToTheNextStage()
		{
			using (Start start = Prepared("{\"level\":10}"))
			{
				List<string> script = ClearStage1_1();
				script.AddRange(new[] { "click UI Root/clearMenu/Panel/btnNext", "frames 400" });
				string output = start.Run(script.ToArray());

				// The panel shows the clear time kept in the save and the KOs kept in the character's file.
				string clear = Dumps(output)[0];
				Assert.Contains("lblClear [UILabel \"Stage Clear\"]", clear);
				float t = (float)JObject.Parse(File.ReadAllText(start.DataFile("save")))["StageRecordInfo"]["Stage 1"]["clearTime"];
				Assert.Contains("value [UILabel \"" + ((int)t / 60).ToString("00") + " : " + (t % 60).ToString("00") + "\"]", clear);
				int kos = (int)JObject.Parse(File.ReadAllText(start.DataFile("Swordsman.json")))["koCountInGame"];
				Assert.InRange(kos, 1, 3);
				Assert.Contains("lblKOs [UILabel \"KOs\"]\n            value [UILabel \"" + kos + "\"]", clear);
				JObject cache = JObject.Parse(File.ReadAllText(start.DataFile("cache")));
				Assert.Equal("brook", (string)cache["stageDataFile"]);
				Assert.Equal("brook", (string)cache["selectedStage"]);
				Assert.Equal(5 * (int)cache["totalKill"], (int)cache["expGain"]);
				string after = output.Substring(output.IndexOf("click: UI Root/clearMenu/Panel/btnNext"));
				Assert.Contains("scene: Loading", after);
				Assert.Contains("scene: brook", after);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void FailShowsTheFailMenuAndNextRestartsTheStage()
		{
			// Level 1 with no lives left, standing in the fight until the soldiers bring it down.
			using (Start start = Prepared("{\"level\":1,\"lp\":0}", false))
			{
				List<string> script = new List<string>(IntoTheFight);
				for (int i = 0; i < 300; i++) script.AddRange(new[] { "frames 30", "dump" });
				string output = start.Run(script.Concat(new[] { "click UI Root/clearMenu/Panel/btnNext", "frames 30" }).ToArray());

				string[] dumps = Dumps(output);
				string fail = dumps.Last();
				// The stage music fades out to silence before the fail menu opens with its own.
				Assert.Contains(dumps.TakeWhile(d => !d.Contains("lblFail [")), d => d.Contains("mainMusicSource [AudioSource \"0\"]"));
				Assert.Contains("lblFail [UILabel \"Stage Failed\"]", fail);
				Assert.DoesNotContain("lblClear", fail);
				Assert.Contains("scene: Stage1-1", output.Substring(output.IndexOf("click: UI Root/clearMenu/Panel/btnNext")));
				Assert.False((bool)JObject.Parse(File.ReadAllText(start.DataFile("save")))["StageRecordInfo"]["Stage 1"]["isClear"]);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void ResultAddsTheStageExpAndLevelsUpPastNextThenGoesToPrepareScene()
		{
			// 5 EXP short of level 11; each soldier gives 5, and there is no bonus above the stage's level. Monk plays beside.
			using (Start start = Prepared("{\"level\":10,\"exp\":2745}", true, ",\"selectedCharacter2\":\"Monk\""))
			{
				File.WriteAllText(start.DataFile("Monk.json"), "{\"level\":10}");
				List<string> script = ClearStage1_1();
				script.Insert(IntoTheFight.Length, "axis Horizontal 1 80 1");
				script.AddRange(new[] { "click UI Root/clearMenu/Panel/btnResult", "frames 30", "dump",
					"press Submit system", "frames 400", "dump", "press Submit system", "frames 120" });
				string output = start.Run(script.ToArray());

				JObject cache = JObject.Parse(File.ReadAllText(start.DataFile("cache")));
				int gain = (int)cache["expGain"], exp = 2745 + gain;
				Assert.Equal(5 * (int)cache["totalKill"], gain);
				string[] dumps = Dumps(output);
				Assert.StartsWith(" Result\n", dumps[1]);
				foreach (string shown in new[] { "totalKill [UILabel \"" + cache["totalKill"], "totalExp [UILabel \"" + gain, "bonusExp [UILabel \"0\"", "lblLv [UILabel \"10\"" })
					Assert.Contains(shown, dumps[1]);
				foreach (string shown in new[] { "lblLv [UILabel \"11\"", "diffLv [UILabel \"+1\"", "lblExp [UILabel \"" + exp + "\"", "lblNext [UILabel \"3300\"" })
					Assert.Contains(shown, dumps[2]);
				JObject character = JObject.Parse(File.ReadAllText(start.DataFile("Swordsman.json")));
				Assert.Equal(11, (int)character["level"]);
				Assert.Equal(exp, (int)character["exp"]);
				Assert.Equal(3300, (int)character["next"]);
				Assert.Equal("Swordsman", (string)character["name"]);
				Assert.Contains("scene: PrepareScene", output);
				Assert.Equal(0, Count(output, "Error:"));
			}
		}
	}
}
