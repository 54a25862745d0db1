/*
 * Follows the stage select from the two-player start. Choosing the first stage must pass through
 * the loading screen and write the cache, the save records and the character files; moving one
 * step further to a locked stage must refuse Submit, leave selectedStage empty, and let Cancel
 * return to character select.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
	public class StageSelectTests
	{
		[Fact]
		public void FirstStageLoadsThroughTheLoadingScreen()
		{
			using (Start start = new Start())
			{
				// The shared two-player start, then one step right and Submit.
				string output = start.Run(CharSelectTests.TwoPlayersStart.Concat(new[] {
					"axis UIHorizontal 1 1 system", "frames 12", "press UISubmit system", "frames 50", "dump", "frames 40" }).ToArray());
				int loading = output.IndexOf("scene: Loading");
				Assert.True(loading > output.IndexOf("scene: SelectStage"), output);
				// Any of the tips Tip01 to Tip03 is accepted.
				Assert.Matches("tipsText \\[TextMeshProUGUI \"Tips/Tip0[1-3]\"\\]", output.Substring(loading));
				// Either form of the Stage1-1 line is accepted after loading.
				Assert.Matches("scene: Stage1-1|Scene 'Stage1-1'", output.Substring(loading));
				string cache = File.ReadAllText(start.DataFile("cache"));
				Assert.Contains("\"selectedStage\": \"Stage1-1\"", cache);
				Assert.Contains("\"stageDataFile\": \"Stage1-1\"", cache);
				Assert.Contains("\"isNewGame\": true", cache);
				Assert.Contains("\"level\":10,", File.ReadAllText(start.DataFile("Monk.json")));
				Assert.True(File.Exists(start.DataFile("Swordsman.json")));
				string save = File.ReadAllText(start.DataFile("save"));
				// The \s* lets the save's indentation vary; Stage 1 is enabled and Stage 2 is not.
				Assert.Matches("\"Stage 1\": \\{\\s*\"stageName\": \"Stage 1\",\\s*\"isEnable\": true", save);
				Assert.Matches("\"Stage 2\": \\{\\s*\"stageName\": \"Stage 2\",\\s*\"isEnable\": false", save);
			}
		}

		[Fact]
		public void LockedStageRefusesSubmitAndCancelGoesBack()
		{
			using (Start start = new Start())
			{
				string output = start.Run(CharSelectTests.TwoPlayersStart.Concat(new[] {
					"axis UIHorizontal 1 1 system", "frames 12", "axis UIHorizontal 1 1 system", "frames 12",
					"press UISubmit system", "frames 60", "dump", "press UICancel system", "frames 5" }).ToArray());
				int dump = output.IndexOf("dump: scene SelectStage");
				Assert.True(dump > 0, output);
				Assert.DoesNotContain("scene: Loading", output);
				// A refused Submit leaves selectedStage empty.
				Assert.Contains("\"selectedStage\": \"\"", File.ReadAllText(start.DataFile("cache")));
				// The search starts at the dump, so only a return after Submit counts.
				Assert.True(output.IndexOf("scene: SelectCharacter2", dump) > dump, output);
			}
		}
	}
}
