// Stand-in for NGUI's PropertyBinding and PropertyReference: a scene's binding copies a field or
// property of one component to another's each frame (e.g. a script's string to a label's text).
using System;
using System.Reflection;
using UnityEngine;

[Serializable]
public class PropertyReference
{
	public Component target;
	public string name;

	public PropertyReference(Component target, string fieldName) { this.target = target; name = fieldName; }

	public object Get()
	{
		FieldInfo f = target.GetType().GetField(name);
		return f != null ? f.GetValue(target) : target.GetType().GetProperty(name).GetValue(target);
	}

	public void Set(object value)
	{
		FieldInfo f = target.GetType().GetField(name);
		Type type = f != null ? f.FieldType : target.GetType().GetProperty(name).PropertyType;
		if (type == typeof(string) && value != null) value = value.ToString();
		if (f != null) f.SetValue(target, value);
		else target.GetType().GetProperty(name).SetValue(target, value);
	}
}

public class PropertyBinding : MonoBehaviour
{
	public PropertyReference source;
	public PropertyReference target;

	void Update() { if (source.target && target.target) target.Set(source.Get()); }
}
