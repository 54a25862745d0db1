/*
 * Drives the title's options panel through the Host process and checks the basicSettings file it
 * writes. The first test changes volume, language and resolution, applies them, then starts a
 * second run in the same data folder to see them read back; the second test plants an old-version
 * file and expects defaults to replace it.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class OptionsTests
	{
		/// <summary>
		/// Path prefix of the main options panel's controls.
		/// </summary>
		const string Main = "UI Root/optionsPanel/mainPanel/";

		[Fact]
		public void SavedSettingsAreReadBackOnTheNextStart()
		{
			using (Start start = new Start())
			{
				// Each popup list is clicked open before its item is clicked.
				start.Run("frames 30", "click UI Root/menuPanel/btnOptions", "frames 2",
					"set " + Main + "musicVolume 0.3",
					"click " + Main + "popLanguage", "click " + Main + "popLanguage/List/Japanese",
					"click " + Main + "popResolution", "click " + Main + "popResolution/List/1280 x 720",
					"click " + Main + "btnApply");
				string saved = File.ReadAllText(start.DataFile("basicSettings"));
				Assert.Contains("\"musicVol\": 0.3", saved);
				Assert.Contains("\"language\": \"Japanese\"", saved);
				Assert.Contains("\"width\": 1280", saved);

				// A new process with the same data folder, so the values can come only from the
				// saved file.
				string output = start.Run("frames 30", "click UI Root/menuPanel/btnOptions", "frames 2", "dump");
				Assert.Contains("setting opened. 0.3 ", output);
				Assert.Contains("musicVolume [BoxCollider, UISlider \"0.3\"]", output);
				Assert.Contains("popLanguage [BoxCollider, UIPopupList \"Japanese\"", output);
			}
		}

		[Fact]
		public void AnOutdatedSettingsFileIsRestoredToDefaults()
		{
			using (Start start = new Start())
			{
				// A file at version 0.5, which the game treats as too old.
				File.WriteAllText(start.DataFile("basicSettings"), "{\"version\": 0.5, \"musicVol\": 0.2, \"language\": \"English\"}");
				string output = start.Run("frames 30", "click UI Root/menuPanel/btnOptions", "frames 2");
				Assert.Contains("Setting file too old. Restore to default.", output);
				string saved = File.ReadAllText(start.DataFile("basicSettings"));
				Assert.Contains("\"version\": 1.0", saved);
				Assert.Contains("\"musicVol\": 1.0", saved);
			}
		}
	}
}
