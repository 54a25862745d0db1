// Runs the start as a new user would: the Host program with an input script and a data folder.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Game.Tests
{
	public sealed class Start : IDisposable
	{
		public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		public string Output { get; private set; }
		public int ExitCode { get; private set; }

		public Start() { Directory.CreateDirectory(DataDir); }

		/// <summary>Runs the start on the script's lines with this test's data folder; returns its output.</summary>
		public string Run(params string[] script)
		{
			string file = Path.Combine(DataDir, "script.txt");
			File.WriteAllLines(file, script);
			ProcessStartInfo info = new ProcessStartInfo("dotnet")
			{
				RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
				WorkingDirectory = AppContext.BaseDirectory
			};
			info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
			info.ArgumentList.Add("--data");
			info.ArgumentList.Add(DataDir);
			info.ArgumentList.Add(file);
			using (Process p = Process.Start(info))
			{
				var err = p.StandardError.ReadToEndAsync();
				Output = p.StandardOutput.ReadToEnd() + err.Result;
				p.WaitForExit();
				ExitCode = p.ExitCode;
			}
			return Output;
		}

		public string DataFile(string name) { return Path.Combine(DataDir, name); }

		/// <summary>The text after each `dump`, in order.</summary>
		public static string[] Dumps(string output) { return output.Split("dump: scene").Skip(1).ToArray(); }

		/// <summary>A JSON file the game wrote into the start's data folder.</summary>
		public static JObject Json(Start start, string file) { return JObject.Parse(File.ReadAllText(start.DataFile(file))); }

		public void Dispose() { try { Directory.Delete(DataDir, true); } catch (IOException) { } }
	}
}
