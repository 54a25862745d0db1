// How the start finds its builders: a static method marked [Scene("NAME")] builds that scene,
// one marked [Prefab("PATH")] returns the prefab that Resources.Load gets for PATH.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class SceneAttribute : Attribute
	{
		public readonly string Name;
		public SceneAttribute(string name) { Name = name; }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class PrefabAttribute : Attribute
	{
		public readonly string Path;
		public PrefabAttribute(string path) { Path = path; }
	}

	public static class Builders
	{
		/// <summary>Registers every marked builder of this program with the engine.</summary>
		public static void Register()
		{
			foreach (Type type in typeof(Builders).Assembly.GetTypes())
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					foreach (SceneAttribute s in m.GetCustomAttributes<SceneAttribute>())
					{
						MethodInfo method = m;
						Engine.RegisterScene(s.Name, () => method.Invoke(null, null));
					}
					foreach (PrefabAttribute p in m.GetCustomAttributes<PrefabAttribute>())
					{
						MethodInfo method = m;
						Engine.RegisterPrefab(p.Path, () => (GameObject)method.Invoke(null, null));
					}
				}
		}
	}
}
