/*
 * Runs Start with "frames 5" and checks the order of its printed output: "scene: Boot", then
 * "Initializing Game..", then "MainMenu2".
 */
using Xunit;

namespace Game.Tests
{
	public class BootTests
	{
		[Fact]
		public void BootSceneInitializesAndAsksForTheTitle()
		{
			using (Start start = new Start())
			{
				string output = start.Run("frames 5");
				int init = output.IndexOf("Initializing Game..");
				Assert.True(output.IndexOf("scene: Boot") >= 0, output);
				Assert.True(init > output.IndexOf("scene: Boot"), output);
				Assert.True(output.IndexOf("MainMenu2", init) > init, output);
			}
		}
	}
}
