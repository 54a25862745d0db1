// Stand-in for Rewired's ReInput and controllers: ready while an input manager is awake; players
// 0..3 and the system player; the keyboard and the joysticks plugged in (see StandIn/Devices.cs),
// with connect and disconnect events. Button and axis values come from the engine's input state.
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired.StandIn;
using UnityEngine;

namespace Rewired
{
	public enum ControllerType { Keyboard, Mouse, Joystick, Custom }

	public class Controller
	{
		public readonly int id;
		public readonly ControllerType type;
		internal Controller(ControllerType type, int id) { this.type = type; this.id = id; }
	}

	public sealed class Joystick : Controller
	{
		internal Joystick(int id) : base(ControllerType.Joystick, id) { }
		public bool supportsVibration { get { return true; } }
		/// <summary>A pad's motors: nothing to feel here.</summary>
		public void SetVibration(float leftMotorLevel, float rightMotorLevel, float leftMotorDuration, float rightMotorDuration) { }
	}

	public sealed class ControllerStatusChangedEventArgs : EventArgs
	{
		public readonly int controllerId;
		public readonly ControllerType controllerType;
		internal ControllerStatusChangedEventArgs(Controller c) { controllerId = c.id; controllerType = c.type; }
	}

	public static class ReInput
	{
		static InputManager_Base manager;
		static PlayerHelper playerHelper;
		static ControllerHelper controllerHelper;

		public static bool isReady { get { return manager != null; } }
		/// <summary>The players; null until an input manager has woken.</summary>
		public static PlayerHelper players { get { return isReady ? playerHelper : null; } }
		public static ControllerHelper controllers { get { return isReady ? controllerHelper : null; } }
		public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
		public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

		/// <summary>Sets up players and controllers afresh: the keyboard goes to player 0 and the system player,
		/// which shares every joystick; each joystick goes to the first player without one.</summary>
		internal static void Initialize(InputManager_Base by)
		{
			manager = by;
			controllerHelper = new ControllerHelper();
			playerHelper = new PlayerHelper();
			Devices.SyncNames();
			Player system = playerHelper.GetSystemPlayer();
			system.controllers.hasKeyboard = true;
			playerHelper.GetPlayer(0).controllers.hasKeyboard = true;
			foreach (Joystick j in controllerHelper.joysticks)
			{
				system.controllers.AddController(j, false);
				Player p = playerHelper.Players.FirstOrDefault(x => x.controllers.joystickCount == 0);
				if (p != null) p.controllers.AddController(j, false);
			}
		}

		internal static void Shutdown(InputManager_Base by)
		{
			if (ReferenceEquals(manager, by)) manager = null;
		}

		internal static void Plugged(int id, bool connected)
		{
			if (!isReady) return;
			Controller c;
			if (connected)
			{
				c = new Joystick(id);
				controllerHelper.joysticks.Add((Joystick)c);
			}
			else
			{
				c = controllerHelper.GetJoystick(id);
				if (c == null) return;
				controllerHelper.joysticks.Remove((Joystick)c);
				foreach (Player p in playerHelper.AllPlayers) p.controllers.Remove(c);
			}
			Action<ControllerStatusChangedEventArgs> handlers = connected ? ControllerConnectedEvent : ControllerDisconnectedEvent;
			if (handlers != null) handlers(new ControllerStatusChangedEventArgs(c));
		}

		public sealed class PlayerHelper
		{
			readonly List<Player> players = new List<Player>();
			readonly Player system = new Player(UnityEngine.Input.SystemPlayer);

			internal PlayerHelper() { for (int i = 0; i < 4; i++) players.Add(new Player(i)); }

			public int playerCount { get { return players.Count; } }
			/// <summary>Players 0..3, without the system player.</summary>
			public IList<Player> Players { get { return players.AsReadOnly(); } }
			internal IEnumerable<Player> AllPlayers { get { return players.Concat(new[] { system }); } }
			public Player GetSystemPlayer() { return system; }
			public Player GetPlayer(int playerId)
			{
				if (playerId == system.id) return system;
				return players.FirstOrDefault(p => p.id == playerId);
			}
		}

		public sealed class ControllerHelper
		{
			internal readonly Controller keyboard = new Controller(ControllerType.Keyboard, 0);
			internal readonly List<Joystick> joysticks = Devices.Plugged.Select(id => new Joystick(id)).ToList();

			internal ControllerHelper() { }

			public int joystickCount { get { return joysticks.Count; } }
			public IList<Joystick> Joysticks { get { return joysticks.ToArray(); } }
			public Joystick GetJoystick(int joystickId) { return joysticks.FirstOrDefault(j => j.id == joystickId); }
			public int GetControllerCount(ControllerType type)
			{
				return type == ControllerType.Keyboard ? 1 : type == ControllerType.Joystick ? joysticks.Count : 0;
			}
			public Controller GetController(ControllerType type, int controllerId)
			{
				if (type == ControllerType.Keyboard) return controllerId == 0 ? keyboard : null;
				return type == ControllerType.Joystick ? GetJoystick(controllerId) : null;
			}
			internal T Find<T>(int controllerId) where T : Controller
			{
				return joysticks.Concat(new[] { keyboard }).OfType<T>().FirstOrDefault(c => c.id == controllerId);
			}
			public bool IsJoystickAssignedToPlayer(int joystickId, int playerId)
			{
				Player p = playerHelper.GetPlayer(playerId);
				return p != null && p.controllers.ContainsController<Joystick>(joystickId);
			}
		}
	}

	/// <summary>The input manager component: ReInput is ready while one is awake.</summary>
	public abstract class InputManager_Base : MonoBehaviour
	{
		/// <summary>The manager is kept across scene loads, as the game finds it by name in later scenes.</summary>
		public bool dontDestroyOnLoad = true;
		protected Platforms.EditorPlatform editorPlatform;
		protected Platforms.Platform platform;
		protected Platforms.WebplayerPlatform webplayerPlatform;
		protected bool isEditor;
		Utils.Interfaces.IExternalTools externalTools;

		protected abstract void DetectPlatform();
		/// <summary>Called in the editor after scripts recompile; there is no editor here.</summary>
		protected abstract void CheckRecompile();
		protected abstract Utils.Interfaces.IExternalTools GetExternalTools();

		void Awake()
		{
			// Only one manager runs: a later one (say a scene's own while one is kept) removes itself.
			if (ReInput.isReady) { Destroy(gameObject); return; }
			DetectPlatform();
			externalTools = GetExternalTools();
			if (dontDestroyOnLoad) DontDestroyOnLoad(gameObject);
			ReInput.Initialize(this);
		}

		void OnDestroy() { ReInput.Shutdown(this); }
	}
}
