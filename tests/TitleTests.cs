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
				Assert.DoesNotContain("btnContinue", output.Substring(0, output.IndexOf("click:")));
				Assert.Contains("scene: SelectCharacter2", output);
			}
		}
	}
}
