/*
 * Runs story scenes straight from a planted cache: the helper writes the stage and data file names
 * plus an empty save, then prepends Continue. The tests check that sections show in order, that an
 * ending marks its route and moves on to the credits, and that the credits return to a title
 * scene.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class StoryTests
	{
		/// <summary>The cache a stage leaves for the next scene, and a save; then Continue from the title.</summary>
		static string Run(Start start, string stage, string file, params string[] script)
		{
			// Neither the cache nor the save names a character.
			File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\": \"" + stage + "\", \"stageDataFile\": \"" + file + "\"}");
			File.WriteAllText(start.DataFile("save"), "{\"StageRecordInfo\": {}}");
			// Two extra slots for the Continue lines ahead of the test's script.
			string[] lines = new string[script.Length + 2];
			lines[0] = "frames 30";
			lines[1] = "click UI Root/menuPanel/btnContinue";
			script.CopyTo(lines, 2);
			return start.Run(lines);
		}

		[Fact]
		public void StorySceneShowsItsSectionsInOrderThenLoadsTheNextStage()
		{
			using (Start start = new Start())
			{
				string output = Run(start, "StoryScene", "StoryScene7C", "frames 400", "dump", "frames 900", "dump", "frames 700");
				int first = output.IndexOf("storyText [Text \"StoryScene7C/01\"]");
				int second = output.IndexOf("storyText [Text \"StoryScene7C/02\"]");
				Assert.True(output.IndexOf("scene: StoryScene") < first && first < second, output);
				// The search starts at the second section, so the next stage must load after it.
				Assert.True(output.IndexOf("scene: NewRuins1", second) > second, output);
				string cache = File.ReadAllText(start.DataFile("cache"));
				Assert.Contains("\"selectedStage\": \"NewRuins1\"", cache);
				Assert.Contains("\"stageDataFile\": \"NewRuins1\"", cache);
			}
		}

		[Fact]
		public void AnEndingSetsItsRouteAndHoldingSubmitHurriesItIntoTheCredits()
		{
			using (Start start = new Start())
			{
				// Submit is held for 450 frames to hurry the ending along.
				string output = Run(start, "EndingB", "EndingB", "frames 40", "hold UISubmit 450");
				Assert.True(output.IndexOf("scene: Credits") > output.IndexOf("scene: EndingB"), output);
				Assert.Contains("\"CompleteRouteB\": true", File.ReadAllText(start.DataFile("save")));
				Assert.Contains("\"stageDataFile\": \"Credits\"", File.ReadAllText(start.DataFile("cache")));
			}
		}

		[Fact]
		public void TheCreditsEndOnTheTitle()
		{
			using (Start start = new Start())
			{
				string output = Run(start, "Credits", "Credits", "frames 2250");
				int credits = output.IndexOf("scene: Credits");
				// The search starts at the Credits load, so MainMenu2 must come after it.
				Assert.True(credits > 0 && output.IndexOf("scene: MainMenu2", credits) > credits, output);
			}
		}
	}
}
