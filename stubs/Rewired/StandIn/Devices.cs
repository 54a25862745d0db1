// Part of the Rewired stand-in: the joysticks plugged into the machine, which the start plugs
// and unplugs. One pad per player (ids 0..3) is plugged at start. Unity's joystick names follow.
using System.Collections.Generic;

namespace Rewired.StandIn
{
	public static class Devices
	{
		static readonly List<int> plugged = new List<int> { 0, 1, 2, 3 };

		internal static IEnumerable<int> Plugged { get { return plugged; } }

		/// <summary>Plugs in joystick id: Rewired lists it and raises ReInput.ControllerConnectedEvent.</summary>
		public static void ConnectJoystick(int id)
		{
			if (plugged.Contains(id)) return;
			plugged.Add(id);
			SyncNames();
			ReInput.Plugged(id, true);
		}

		/// <summary>Unplugs joystick id: it leaves every player and ReInput.ControllerDisconnectedEvent is raised.</summary>
		public static void DisconnectJoystick(int id)
		{
			if (!plugged.Remove(id)) return;
			SyncNames();
			ReInput.Plugged(id, false);
		}

		internal static void SyncNames()
		{
			List<string> names = UnityEngine.Input.JoystickNames;
			names.Clear();
			foreach (int id in plugged) names.Add("Joystick " + id);
		}
	}
}
