/*
 * Checks that splash effects are drawn from a fixed pool: Monk is walked in and out of brook's
 * water so that more splashes occur than the pool holds, and the final dump must list exactly 15
 * splash copies under PoolManager.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public class PoolTests
	{
		[Fact]
		public void SplashesBeyondThePoolSizeReuseItsCopies()
		{
			using (Start start = new Start())
			{
				File.WriteAllText(start.DataFile("cache"), "{\"selectedStage\":\"brook\",\"stageDataFile\":\"brook\",\"selectedCharacter\":\"Monk\"}");
				File.WriteAllText(start.DataFile("save"), "{\"StageRecordInfo\":{\"Stage 2\":{}}}");
				File.WriteAllText(start.DataFile("Monk.json"), "{\"level\":10}");
				// Into brook's water, then 16 times out of it and back: 17 splashes from a pool of 15.
				string[] wading = Enumerable.Repeat(new[] { "axis Horizontal -1 30", "axis Horizontal 1 30" }, 16).SelectMany(w => w).ToArray();
				string output = start.Run(new[] { "frames 30", "click UI Root/menuPanel/btnContinue", "frames 400", "axis Horizontal 1 40" }
					.Concat(wading).Concat(new[] { "dump" }).ToArray());

				// Captures the PoolManager line and every following line indented four spaces,
				// that is, its children.
				string pool = Regex.Match(output, "\n  PoolManager \\[PoolManager\\]\n(    [^\n]*\n)*").Value;
				Assert.Equal(15, Regex.Matches(pool, "    splash\\(Clone\\)\n").Count);
				Assert.DoesNotContain("Error:", output);
			}
		}
	}
}
