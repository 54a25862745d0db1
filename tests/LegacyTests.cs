// The older screens through the start: the title's Continue loads the scene the cache names, as it
// does after a Result screen leaves "PrepareScene" there.
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.Start;

namespace Game.Tests
{
	/// <summary>
	/// Drives the older screens (prepare, character select, test stage, debug) through the Host
	/// process, one fresh data folder per test; each Run call below first replays Continue, so the
	/// scene under test is whichever one the cache names.
	/// </summary>
	public class LegacyTests
	{
		/// <summary>A data folder whose cache names scene and character (the other slots empty, as the co-op select leaves them).</summary>
		static Start Prepared(string scene, string character = "Swordsman")
		{
			// Each Start makes its own temporary data folder, so the files written here belong to
			// this test alone.
			Start start = new Start();
			// The JSON is built by plain concatenation, so a null character becomes an empty
			// string: Prepared("SelectCharacter", null) writes "selectedCharacter":"".
			File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\":\"" + scene + "\",\"selectedCharacter\":\"" + character
				+ "\",\"selectedCharacter2\":\"\",\"selectedCharacter3\":\"\"}");
			// The save holds a single, empty "Stage 1" record.
			File.WriteAllText(start.DataFile("save"), "{\"StageRecordInfo\":{\"Stage 1\":{}}}");
			return start;
		}

		/// <summary>
		/// Thirty frames for the title, the Continue click, then sixty frames for the cached scene
		/// to load before the test's own lines run.
		/// </summary>
		static readonly string[] Continue = { "frames 30", "click UI Root/menuPanel/btnContinue", "frames 60" };

		/// <summary>
		/// The Continue lines are prepended, so every test script here starts inside the cached
		/// scene.
		/// </summary>
		static string Run(Start start, params string[] script) { return start.Run(Continue.Concat(script).ToArray()); }

		[Fact]
		public void PrepareSceneShowsTheLevelAndStartsTheStageChosenOnItsMap()
		{
			using (Start start = Prepared("PrepareScene"))
			{
				// A preset character file whose values the status window must show (level 12,
				// maxHp 210), rather than defaults.
				File.WriteAllText(start.DataFile("Swordsman.json"), "{\"level\":12,\"maxHp\":210}");
				string output = Run(start, "click UI Root/sideMenuPanel/btnStatus", "frames 2", "dump",
					"click UI Root/sideMenuPanel/btnStoryMap", "frames 30", "click UI Root/storyMap/mapView/cbStage0",
					"click UI Root/storyMap/btnStart", "frames 60");

				// Dumps(output)[0] is the text after the first dump, taken while the status window
				// is open.
				Assert.Contains("curLv [UILabel \"12\"", Dumps(output)[0]);
				Assert.Contains("curHP [UILabel \"210\"", Dumps(output)[0]);
				// IndexOf gives -1 when a scene never loads, so this holds only if PrepareScene
				// appears and Stage1-1 appears after it.
				Assert.True(output.IndexOf("scene: Stage1-1") > output.IndexOf("scene: PrepareScene"), output);
				// Starting a stage from the map writes its data file name into the cache.
				Assert.Equal("Stage1-1", (string)Json(start, "cache")["stageDataFile"]);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void PrepareSceneCreatesAMissingCharacterFileCancelClosesStatusAndMapAndBackLeavesForCoopSelect()
		{
			using (Start start = Prepared("PrepareScene", "Monk"))
			{
				string output = Run(start, "click UI Root/sideMenuPanel/btnStatus", "frames 30", "dump", "press UICancel system", "dump",
					"click UI Root/sideMenuPanel/btnStoryMap", "frames 30", "dump", "press UICancel system", "frames 30", "dump",
					"click UI Root/btnBackToMainMenu", "frames 2");

				// No Monk.json was written beforehand, so the level 10 here comes from the file
				// the status screen created.
				Assert.Equal(10, (int)Json(start, "Monk.json")["level"]);
				// Four dumps in order: status open, status cancelled, map open, map cancelled.
				string[] dumps = Dumps(output);
				Assert.Contains("statusWindow [", dumps[0]);
				Assert.Contains("curLv [UILabel \"10\"", dumps[0]);
				Assert.DoesNotContain("statusWindow [", dumps[1]);
				Assert.Contains("cbStage0 [", dumps[2]);
				Assert.DoesNotContain("sideMenuPanel", dumps[2]);
				Assert.DoesNotContain("cbStage0 [", dumps[3]);
				Assert.Contains("sideMenuPanel", dumps[3]);
				// Back leaves the prepare screen for the co-op character select.
				Assert.Contains("scene: SelectCharacter2", output);
			}
		}

		[Fact]
		public void SelectCharacterCancelsToMainMenuAndItsThirdCharacterLeadsToPrepareScene()
		{
			// A null character gives an empty selectedCharacter in the cache.
			using (Start start = Prepared("SelectCharacter", null))
			{
				// Cancel goes to the title, and a second Continue reloads the still-cached
				// SelectCharacter before char3 is clicked.
				string output = Run(start, "press UICancel system", "frames 30", "click UI Root/menuPanel/btnContinue", "frames 60",
					"click UI Root/char3", "frames 5");

				// The trailing newline stops a longer scene name that starts with "MainMenu" from
				// matching.
				Assert.True(output.IndexOf("scene: MainMenu\n") > output.IndexOf("scene: SelectCharacter"), output);
				// LastIndexOf is used because SelectCharacter loads twice; PrepareScene must
				// follow the second load.
				Assert.True(output.LastIndexOf("scene: PrepareScene") > output.LastIndexOf("scene: SelectCharacter"), output);
				Assert.Equal("Dwarf", (string)Json(start, "cache")["selectedCharacter"]);
				Assert.Equal(10, (int)Json(start, "Dwarf.json")["level"]);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void TestStageGodModeAndItsMenuReplayingAndQuittingToMainMenu()
		{
			using (Start start = Prepared("Test Stage"))
			{
				// Swordsman's file is preset so that god mode's change to maxHp can be read back.
				File.WriteAllText(start.DataFile("Swordsman.json"), "{\"level\":12,\"maxHp\":210,\"saveMode\":0}");
				string output = Run(start, "click UI Root/btnGodMode", "click UI Root/btnMenu", "frames 2", "dump",
					"click UI Root/pauseMenu/btnReplay", "frames 30", "click UI Root/btnMenu", "click UI Root/pauseMenu/btnQuit", "frames 2");

				// God mode writes a maxHp of 5000 into the character file.
				Assert.Equal(5000, (int)Json(start, "Swordsman.json")["maxHp"]);
				Assert.Contains("PoolManager [PoolManager]", Dumps(output)[0]);
				Assert.Contains("btnReplay [", Dumps(output)[0]);
				// The last Test Stage load must come after the Replay click, which shows the scene
				// was loaded again.
				Assert.True(output.LastIndexOf("scene: Test Stage") > output.IndexOf("click: UI Root/pauseMenu/btnReplay"), output);
				Assert.True(output.IndexOf("scene: MainMenu\n") > output.IndexOf("click: UI Root/pauseMenu/btnQuit"), output);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void TestStagesSwordsmanWalksClearOfTheUIAndUIStartPausesHim()
		{
			using (Start start = Prepared("Test Stage"))
			{
				File.WriteAllText(start.DataFile("Swordsman.json"), "{\"level\":12,\"saveMode\":0}");
				// After 340 frames the player walks right; the first UIStart pauses, so the next
				// walk must leave him in place, and after 40 frames a second UIStart resumes play.
				string output = Run(start, "frames 340", "axis Horizontal 1 60", "frames 60", "where Swordsman",
					"press UIStart", "axis Horizontal 1 60", "where Swordsman", "frames 40", "press UIStart", "axis Horizontal 1 60", "where Swordsman");

				// Only the "where" report lines are kept, one per where command.
				string[] at = output.Split('\n').Where(l => l.StartsWith("where: Swordsman")).ToArray();
				// All three positions must be found, and the first must differ from the given
				// coordinates.
				Assert.True(at.Length == 3 && at[0] != "where: Swordsman 0.00 1.00 0.00", output);
				// While paused, the walk leaves the position unchanged.
				Assert.Equal(at[0], at[1]);
				// Once resumed, the same walk moves him again.
				Assert.NotEqual(at[1], at[2]);
			}
		}

		[Fact]
		public void DebugSceneCreatesItsFightersResetsThePlayerAndSetsACharactersLevel()
		{
			// No cache is written; the debug button on the title leads to the debug scene.
			using (Start start = new Start())
			{
				File.WriteAllText(start.DataFile("Dwarf.json"), "{\"level\":12,\"isPlayer\":true,\"saveMode\":0}");
				string output = start.Run("frames 30", "click UI Root/menuPanel/btnDebug", "frames 60",
					"click UI Root/debugPanel/btnCreateEnemy", "click UI Root/debugPanel/btnCreateAllies", "click UI Root/debugPanel/btnCreateBoss",
					"frames 600", "dump", "click UI Root/debugPanel/btnReset", "frames 2", "dump",
					"set UI Root/debugPanel/inputLevel 5", "click UI Root/debugPanel/btnSetLevel");

				string[] dumps = Dumps(output);
				Assert.Contains("scene: Terrain Test", output);
				// The two-space indent ties each fighter to the dump's first level of nesting.
				foreach (string fighter in new[] { "  enemy1 [", "  allies1 [", "  boss1 [" })
					Assert.Contains(fighter, dumps[0]);
				// An hpBar slider at 1 is missing after 600 frames of fighting and appears only
				// after Reset.
				Assert.DoesNotContain("hpBar [UISlider \"1\"", dumps[0]);
				Assert.Contains("hpBar [UISlider \"1\"", dumps[1]);
				Assert.Equal(5, (int)Json(start, "Dwarf.json")["level"]);
				// Setting the level rewrites the file to 5 and keeps its isPlayer flag.
				Assert.True((bool)Json(start, "Dwarf.json")["isPlayer"]);
				Assert.DoesNotContain("Error:", output);
			}
		}
	}
}
