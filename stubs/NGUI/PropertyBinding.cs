// Stand-in for NGUI's PropertyBinding and PropertyReference: a scene binds a field or property of
// one component (the source) to another's (the target, e.g. a label's text); each frame while
// enabled the source's value is copied to the target, as text when the target is a string.
using System;
using System.Reflection;
using UnityEngine;

[Serializable]
public class PropertyReference
{
	public Component target;
	public string name;

	public PropertyReference(Component target, string name) { this.target = target; this.name = name; }

	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public;

	public object Get()
	{
		FieldInfo f = target.GetType().GetField(name, Flags);
		return f != null ? f.GetValue(target) : target.GetType().GetProperty(name, Flags).GetValue(target);
	}

	public void Set(object value)
	{
		FieldInfo f = target.GetType().GetField(name, Flags);
		PropertyInfo p = f == null ? target.GetType().GetProperty(name, Flags) : null;
		Type type = f != null ? f.FieldType : p.PropertyType;
		if (type == typeof(string) && value != null) value = value.ToString();
		if (f != null) f.SetValue(target, value); else p.SetValue(target, value);
	}
}

public class PropertyBinding : MonoBehaviour
{
	public PropertyReference source;
	public PropertyReference target;

	void Update() { UpdateTarget(); }

	public void UpdateTarget() { if (source != null && target != null) target.Set(source.Get()); }
}
