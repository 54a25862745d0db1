// Part of the engine stand-in: copies a component's fields for Instantiate, as Unity copies
// serialized fields. References into the copied hierarchy point into the copy; lists, arrays and
// [Serializable] classes are copied; anything else keeps its reference. The game's own classes
// copy their serialized fields (public or [SerializeField]); the stand-ins copy all their state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	static class ObjectCopier
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly stubs = typeof(ObjectCopier).Assembly;

		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] found;
			if (fieldCache.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == stubs;
					if (serialized) list.Add(f);
				}
			return fieldCache[type] = list.ToArray();
		}

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
				if (f.DeclaringType.Assembly == stubs || UnitySerializable(f.FieldType, true))
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
		}

		/// <summary>The field types Unity serializes, and so copies.</summary>
		static bool UnitySerializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType && t.Assembly == stubs) return true;
			if (allowCollection && t.IsArray) return t.GetArrayRank() == 1 && UnitySerializable(t.GetElementType(), false);
			if (t.IsGenericType) return allowCollection && t.GetGenericTypeDefinition() == typeof(List<>) && UnitySerializable(t.GetGenericArguments()[0], false);
			return t.IsSerializable && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			Type t = v.GetType();
			if (v is Object || t.IsPrimitive || t.IsEnum || v is string || depth > 8) return v;
			if (v is Delegate) return CopyDelegate((Delegate)v, map);
			if (t.IsArray)
			{
				Array a = (Array)v, copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v, copy = (IList)Activator.CreateInstance(t);
				foreach (object o in l) copy.Add(CopyValue(o, map, depth + 1));
				return copy;
			}
			if (t.IsValueType) return v;
			if (t.IsSerializable && !(v is IEnumerable) && t.Assembly != typeof(object).Assembly)
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				map[v] = copy;
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly || bt.Assembly == stubs) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				map.Remove(v);
				return copy;
			}
			return v;
		}

		static object CopyDelegate(Delegate d, Dictionary<object, object> map)
		{
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList())
			{
				object target;
				Delegate next = part.Target != null && map.TryGetValue(part.Target, out target)
					? Delegate.CreateDelegate(part.GetType(), target, part.Method) : part;
				result = Delegate.Combine(result, next);
			}
			return result;
		}
	}
}
