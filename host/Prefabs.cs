// The prefab files, as builders: each path is what Resources.Load asks a GameObject for.
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
	public static partial class Prefabs
	{
		public static void Register()
		{
		}
	}
}
