// The input manager's prefab, as its file holds it: the game's own Rewired.InputManager on an
// object named as the game looks it up. Stages and the character select load it when no earlier
// scene left one.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		[Prefab("InputManager/Rewired Input Manager")]
		public static GameObject RewiredInputManager()
		{
			GameObject g = new GameObject("Rewired Input Manager");
			g.AddComponent<Rewired.InputManager>().dontDestroyOnLoad = true;
			return g;
		}
	}
}
