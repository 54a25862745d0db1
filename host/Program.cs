// The start: registers the scene and prefab builders, loads the boot scene and runs the frames
// its input script asks for. See README.md for the verbs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
	public static class Program
	{
		public const string BootScene = "Boot";

		public static int Main(string[] args)
		{
			string script = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length) Engine.dataPath = Path.GetFullPath(args[++i]);
				else script = args[i];
			}
			TextReader input = script == null ? Console.In : new StreamReader(script);
			Builders.Register();
			Engine.LoadSceneNow(BootScene);
			string line;
			int lineNo = 0;
			while ((line = input.ReadLine()) != null)
			{
				lineNo++;
				int hash = line.IndexOf('#');
				string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) continue;
				try { Run(words); }
				catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
				{
					Console.Error.WriteLine("line " + lineNo + ": cannot read '" + line.Trim() + "'");
					return 2;
				}
				if (Engine.quitRequested) { Console.WriteLine("quit"); return 0; }
			}
			return 0;
		}

		static int Player(string[] words, int index)
		{
			if (words.Length <= index) return 0;
			return words[index] == "system" ? Input.SystemPlayer : int.Parse(words[index]);
		}

		static void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.quitRequested; i++) Engine.Frame();
		}

		static void Run(string[] w)
		{
			switch (w[0])
			{
				case "frames": Frames(int.Parse(w[1])); break;
				case "press": Input.HoldButton(w[1].Replace('_', ' '), 1, Player(w, 2)); Frames(2); break;
				case "hold": Input.HoldButton(w[1].Replace('_', ' '), int.Parse(w[2]), Player(w, 3)); Frames(int.Parse(w[2]) + 1); break;
				case "axis":
					Input.HoldAxis(w[1], float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture), int.Parse(w[3]), Player(w, 4));
					Frames(int.Parse(w[3]));
					break;
				case "click": Click(string.Join(" ", w.Skip(1))); break;
				case "set": Set(string.Join(" ", w.Skip(1).Take(w.Length - 2)), w[w.Length - 1]); break;
				case "dump": Dump(); break;
				case "connect": Rewired.StandIn.Devices.ConnectJoystick(int.Parse(w[1])); break;
				case "disconnect": Rewired.StandIn.Devices.DisconnectJoystick(int.Parse(w[1])); break;
				default: Console.Error.WriteLine("unknown verb: " + w[0]); break;
			}
		}

		static void Click(string path)
		{
			GameObject target = Engine.FindPath(path);
			if (target == null || !target.activeInHierarchy) { Console.WriteLine("click: no active object at " + path); return; }
			Console.WriteLine("click: " + path);
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		static void Set(string path, string value)
		{
			GameObject target = Engine.FindPath(path);
			ISettable widget = target != null && target.activeInHierarchy ? target.GetComponent<ISettable>() : null;
			if (widget == null) { Console.WriteLine("set: no active widget at " + path); return; }
			Console.WriteLine("set: " + path + " " + value);
			widget.Set(value);
		}

		static void Dump()
		{
			Console.WriteLine("dump: scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			foreach (GameObject root in Engine.Roots()) Dump(root.transform, 1);
		}

		static void Dump(Transform t, int depth)
		{
			if (!t.gameObject.activeInHierarchy) return;
			List<string> parts = new List<string>();
			foreach (Component c in t.GetComponents<Component>())
			{
				if (c is Transform) continue;
				IDescribed d = c as IDescribed;
				string text = d != null ? d.Describe() : null;
				parts.Add(c.GetType().Name + (text != null ? " \"" + text + "\"" : ""));
			}
			Console.WriteLine(new string(' ', depth * 2) + t.gameObject.name + (parts.Count > 0 ? " [" + string.Join(", ", parts) + "]" : ""));
			foreach (Transform c in t) Dump(c, depth + 1);
		}
	}
}
