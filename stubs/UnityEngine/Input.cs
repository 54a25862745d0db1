// Stand-in for Unity's Input, read from the engine's one per-frame input state, which the start
// fills from its input script. The Rewired stand-in reads the same state.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		LeftShift = 304, LeftControl = 306, Mouse0 = 323, Mouse1,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6,
		JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13,
		JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}

	public static class Input
	{
		public const int SystemPlayer = 9999999;
		static readonly Dictionary<string, int> holding = new Dictionary<string, int>();
		static readonly Dictionary<string, KeyValuePair<float, int>> axes = new Dictionary<string, KeyValuePair<float, int>>();
		static HashSet<string> down = new HashSet<string>(), before = new HashSet<string>();
		static readonly Dictionary<string, float> axisNow = new Dictionary<string, float>();
		static readonly List<string> joysticks = new List<string>();

		static string Key(int player, string name) { return player + "|" + name; }

		// ---- what the start sets ----
		/// <summary>Holds a button of a player down for the next frames.</summary>
		public static void HoldButton(string action, int frames, int player = 0) { holding[Key(player, action)] = frames; }
		/// <summary>Holds an axis of a player at a value for the next frames.</summary>
		public static void HoldAxis(string axis, float value, int frames, int player = 0) { axes[Key(player, axis)] = new KeyValuePair<float, int>(value, frames); }

		internal static void BeginFrame()
		{
			before = down;
			down = new HashSet<string>();
			foreach (string k in new List<string>(holding.Keys))
			{
				if (holding[k] > 0) { down.Add(k); holding[k]--; }
				else holding.Remove(k);
			}
			axisNow.Clear();
			foreach (string k in new List<string>(axes.Keys))
			{
				KeyValuePair<float, int> a = axes[k];
				if (a.Value > 0) { axisNow[k] = a.Key; axes[k] = new KeyValuePair<float, int>(a.Key, a.Value - 1); }
				else axes.Remove(k);
			}
		}

		// ---- what a player's input reads ----
		public static bool Button(int player, string action) { return down.Contains(Key(player, action)); }
		public static bool ButtonDown(int player, string action) { return down.Contains(Key(player, action)) && !before.Contains(Key(player, action)); }
		public static bool ButtonUp(int player, string action) { return !down.Contains(Key(player, action)) && before.Contains(Key(player, action)); }
		public static float Axis(int player, string axis)
		{
			float v;
			return axisNow.TryGetValue(Key(player, axis), out v) ? v : (Button(player, axis) ? 1f : 0f);
		}
		/// <summary>True when the player touched any button or axis this frame.</summary>
		public static bool AnyInput(int player)
		{
			string prefix = player + "|";
			foreach (string k in down) if (k.StartsWith(prefix)) return true;
			foreach (string k in axisNow.Keys) if (k.StartsWith(prefix)) return true;
			return false;
		}

		// ---- Unity's Input, player 0 ----
		public static bool anyKey { get { return AnyInput(0); } }
		public static bool anyKeyDown { get { foreach (string k in down) if (k.StartsWith("0|") && !before.Contains(k)) return true; return false; } }
		public static Vector3 mousePosition { get; set; }
		public static bool GetKey(KeyCode key) { return Button(0, key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return ButtonDown(0, key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return ButtonUp(0, key.ToString()); }
		public static bool GetKey(string key) { return Button(0, key); }
		public static bool GetKeyDown(string key) { return ButtonDown(0, key); }
		public static bool GetKeyUp(string key) { return ButtonUp(0, key); }
		public static bool GetButton(string name) { return Button(0, name); }
		public static bool GetButtonDown(string name) { return ButtonDown(0, name); }
		public static bool GetButtonUp(string name) { return ButtonUp(0, name); }
		public static float GetAxis(string name) { return Axis(0, name); }
		public static float GetAxisRaw(string name) { return Math.Sign(Axis(0, name)); }
		public static bool GetMouseButton(int button) { return Button(0, "Mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return ButtonDown(0, "Mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return ButtonUp(0, "Mouse" + button); }
		public static string[] GetJoystickNames() { return joysticks.ToArray(); }
		/// <summary>The joystick names the engine reports; the Rewired stand-in keeps it in step.</summary>
		public static List<string> JoystickNames { get { return joysticks; } }
	}

	public enum EventType { Repaint }

	/// <summary>The GUI event OnGUI handles: the engine sends OnGUI once a frame, as its repaint.</summary>
	public class Event
	{
		public static readonly Event current = new Event();
		public EventType type { get { return EventType.Repaint; } }
	}
}
