/*
 * Drives the character-select screen from the title through scripted presses and axis moves, one
 * new `Start` per test, disposed at the end. Each test checks the run's log output or the "cache"
 * data file that `Start.Run` leaves behind.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class CharSelectTests
	{
		/// <summary>From the title: player 0 joins and picks the second character, player 1 joins and
		/// keeps the first, both lock in, player 0 presses start.</summary>
		public static readonly string[] TwoPlayersStart =
		{
			"frames 5", "click UI Root/menuPanel/btnNewGame", "frames 40",
			"press UISubmit 0", "frames 12", "axis UIHorizontal 1 1 0", "frames 12", "press UISubmit 0", "frames 12",
			"press UISubmit 1", "frames 12", "press UISubmit 1", "frames 12",
			"press UIStart 0", "frames 100"
		};

		[Fact]
		public void TwoPlayersLockInAndStartToStageSelect()
		{
			using (Start start = new Start())
			{
				string output = start.Run(TwoPlayersStart);
				// Passes only when "scene: SelectStage" is logged after the first "scene:
				// SelectCharacter2". On failure the whole output is shown.
				Assert.True(output.IndexOf("scene: SelectStage") > output.IndexOf("scene: SelectCharacter2"), output);
				// The pattern needs a minus sign followed by a digit, so only a negative logged
				// position for view 0 matches.
				Assert.Matches("Updated Select View\\[0\\] position: -[0-9]", output);
				string cache = File.ReadAllText(start.DataFile("cache"));
				// Player 0's pick is stored under selectedCharacter and player 1's under
				// selectedCharacter2.
				Assert.Contains("\"selectedCharacter\": \"Monk\"", cache);
				Assert.Contains("\"selectedCharacter2\": \"Swordsman\"", cache);
				// No third player joined, so that slot holds an empty string.
				Assert.Contains("\"selectedCharacter3\": \"\"", cache);
			}
		}

		[Fact]
		public void CancelByAPlayerWhoNeverLockedInKeepsAnotherPlayersLock()
		{
			using (Start start = new Start())
			{
				// Player 0 locks Swordsman; player 1 joins on it and cancels; player 2 is refused it
				// (start does nothing), takes the next character and starts.
				start.Run("frames 5", "click UI Root/menuPanel/btnNewGame", "frames 40",
					"press UISubmit 0", "frames 12", "press UISubmit 0", "frames 12", "press UISubmit 1", "frames 12", "press UICancel 1", "frames 12",
					"press UISubmit 2", "frames 12", "press UISubmit 2", "frames 12", "press UIStart 0", "frames 12",
					"axis UIHorizontal 1 1 2", "frames 12", "press UISubmit 2", "frames 12", "press UIStart 0", "frames 100");
				string cache = File.ReadAllText(start.DataFile("cache"));
				Assert.Contains("\"selectedCharacter\": \"Swordsman\"", cache);
				// Player 2's pick is stored under selectedCharacter3.
				Assert.Contains("\"selectedCharacter3\": \"Monk\"", cache);
			}
		}

		[Fact]
		public void SecondCancelWithNobodyJoinedGoesBackToTitle()
		{
			using (Start start = new Start())
			{
				string output = start.Run("frames 5", "click UI Root/menuPanel/btnNewGame", "frames 40",
					"press UICancel 0", "frames 12", "dump", "press UICancel 0", "frames 5");
				// The dump taken between the two cancels must still show the select scene.
				// Requiring an index above 0 also fails when the dump is absent.
				int first = output.IndexOf("dump: scene SelectCharacter2");
				Assert.True(first > 0, output);
				// The search starts at the dump, so only the second cancel can produce this title
				// scene.
				Assert.True(output.IndexOf("scene: MainMenu2", first) > first, output);
			}
		}
	}
}
