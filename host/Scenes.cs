// The scene files, as builders: each creates the objects, components and field values the
// game's scripts look up in that scene.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The first scene: gameStartup, which hands on to the title.</summary>
		[Scene(Program.BootScene)]
		static void Boot()
		{
			new GameObject("gameStartup").AddComponent<gameStartup>();
		}
	}
}
