/*
 * Title screen checks through the Host process: New Game leads to co-op character select, Continue
 * is hidden without a cache and shown with one, keys alone can work the menu, and a cached stage
 * resumes through the loading scene.
 */
using Xunit;

namespace Game.Tests
{
	public class TitleTests
	{
		[Fact]
		public void NewGameLeadsToCharacterSelectAndContinueIsHiddenWithoutACache()
		{
			using (Start start = new Start())
			{
				string output = start.Run("frames 30", "dump", "click UI Root/menuPanel/btnNewGame", "frames 60");
				Assert.Contains("lblVersion [UILabel \"Ver 1.0\"]", output);
				// Only the output before the first click is checked, which holds the first dump of
				// the title.
				Assert.DoesNotContain("btnContinue", output.Substring(0, output.IndexOf("click:")));
				Assert.Contains("scene: SelectCharacter2", output);
			}
		}

		[Fact]
		public void KeysAloneOpenAndCloseOptionsThenStartANewGame()
		{
			using (Start start = new Start())
			{
				// Keys only: down and Return open options, cancel closes them, then a stick press
				// and a button press start a new game.
				string output = start.Run("frames 30", "press DownArrow", "press Return", "frames 30", "dump",
					"press UICancel system", "dump", "axis Vertical -1 5", "press JoystickButton0", "frames 60");
				string[] dumps = Start.Dumps(output);
				Assert.True(dumps[0].Contains("optionsPanel") && !dumps[0].Contains("menuPanel"), dumps[0]);
				Assert.True(dumps[1].Contains("menuPanel") && !dumps[1].Contains("optionsPanel"), dumps[1]);
				Assert.Contains("scene: SelectCharacter2", output);
			}
		}

		[Fact]
		public void ContinueResumesTheCachedStageThroughLoading()
		{
			using (Start start = new Start())
			{
				System.IO.File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\":\"Stage1-1\",\"stageDataFile\":\"Stage1-1\",\"selectedCharacter\":\"Monk\"}");
				System.IO.File.WriteAllText(start.DataFile("save"), "{\"StageRecordInfo\":{\"Stage 1\":{}}}");
				string output = start.Run("frames 30", "click UI Root/menuPanel/btnContinue", "frames 60");
				int loading = output.IndexOf("scene: Loading");
				// Loading must appear and be followed by the cached Stage1-1.
				Assert.True(loading > 0 && output.IndexOf("scene: Stage1-1") > loading, output);
			}
		}
	}
}
