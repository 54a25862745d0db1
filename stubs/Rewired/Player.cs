// Stand-in for Rewired's Player: a player's buttons and axes, read from the engine's per-frame
// input state under the player's id, while the player has a controller whose maps are enabled;
// its controllers and maps as the game assigns them.
using System.Collections.Generic;
using System.Linq;

namespace Rewired
{
	public sealed class Player
	{
		public readonly int id;
		public readonly ControllerHelper controllers;

		internal Player(int id) { this.id = id; controllers = new ControllerHelper(); }

		/// <summary>A player gets input only through a controller of theirs with its maps enabled.</summary>
		bool Live { get { return controllers.list.Any(c => controllers.maps.Enabled(c.type)); } }

		public bool GetButton(string actionName) { return Live && UnityEngine.Input.Button(id, actionName); }
		public bool GetButtonUp(string actionName) { return Live && UnityEngine.Input.ButtonUp(id, actionName); }
		public float GetAxis(string actionName) { return Live ? UnityEngine.Input.Axis(id, actionName) : 0f; }

		public sealed class ControllerHelper
		{
			internal readonly List<Controller> list = new List<Controller>();
			public readonly MapHelper maps = new MapHelper();

			internal ControllerHelper() { }

			public int joystickCount { get { return list.Count(c => c is Joystick); } }
			public IList<Joystick> Joysticks { get { return list.OfType<Joystick>().ToArray(); } }
			public bool hasKeyboard
			{
				get { return list.Any(c => c.type == ControllerType.Keyboard); }
				set
				{
					if (!value) list.RemoveAll(c => c.type == ControllerType.Keyboard);
					else if (!hasKeyboard) list.Add(ReInput.controllers.keyboard);
				}
			}

			/// <summary>Gives the player the controller; a joystick may be taken away from every other player.</summary>
			public void AddController(Controller controller, bool removeFromOtherPlayers)
			{
				if (controller == null) return;
				if (removeFromOtherPlayers && controller is Joystick)
					foreach (Player p in ReInput.players.AllPlayers) if (p.controllers != this) p.controllers.Remove(controller);
				if (!list.Contains(controller)) list.Add(controller);
			}
			public void AddController<T>(int controllerId, bool removeFromOtherPlayers) where T : Controller
			{
				AddController(ReInput.controllers.Find<T>(controllerId), removeFromOtherPlayers);
			}
			public bool ContainsController<T>(int controllerId) where T : Controller { return GetController<T>(controllerId) != null; }
			public T GetController<T>(int controllerId) where T : Controller { return list.OfType<T>().FirstOrDefault(c => c.id == controllerId); }
			public Controller GetController(ControllerType controllerType, int controllerId)
			{
				return list.FirstOrDefault(c => c.type == controllerType && c.id == controllerId);
			}
			public void ClearAllControllers() { list.Clear(); }
			internal void Remove(Controller controller) { list.Remove(controller); }
		}

		/// <summary>Which controller types' maps are on for the player (all are at first).</summary>
		public sealed class MapHelper
		{
			readonly HashSet<ControllerType> disabled = new HashSet<ControllerType>();

			internal MapHelper() { }

			public void SetAllMapsEnabled(bool state, ControllerType controllerType)
			{
				if (state) disabled.Remove(controllerType); else disabled.Add(controllerType);
			}
			internal bool Enabled(ControllerType controllerType) { return !disabled.Contains(controllerType); }
		}
	}
}
