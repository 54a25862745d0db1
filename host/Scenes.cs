// The scene files, as builders: each creates the objects, components and field values the
// game's scripts look up in that scene.
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
	public static partial class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene(Program.BootScene, Boot);
		}

		/// <summary>The first scene: gameStartup, which hands on to the title.</summary>
		static void Boot()
		{
			new GameObject("gameStartup").AddComponent<gameStartup>();
		}
	}
}
