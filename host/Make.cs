// Small helpers that keep the scene and prefab builders data-like: an object under a parent,
// a component with its fields, an NGUI button wired to a method as a scene file wires it.
using System;
using UnityEngine;

namespace Host
{
	public static class Make
	{
		/// <summary>A new object named name under parent (or at the root), active unless said.</summary>
		public static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			GameObject g = new GameObject(name);
			if (parent != null) g.transform.SetParent(parent.transform, false);
			if (!active) g.SetActive(false);
			return g;
		}

		/// <summary>Adds a component and sets its fields.</summary>
		public static T With<T>(this GameObject g, Action<T> set = null) where T : Component
		{
			T c = g.AddComponent<T>();
			if (set != null) set(c);
			return c;
		}

		/// <summary>A new object at a position.</summary>
		public static GameObject At(this GameObject g, float x, float y, float z)
		{
			g.transform.position = new Vector3(x, y, z);
			return g;
		}

		/// <summary>An NGUI button whose click calls target's method, as its onClick list in a scene does.</summary>
		public static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method, bool active = true)
		{
			GameObject g = Obj(name, parent, active);
			g.AddComponent<BoxCollider>();
			UIButton button = g.AddComponent<UIButton>();
			if (target != null) button.onClick.Add(new EventDelegate(target, method));
			g.AddComponent<UILabel>().text = name;
			return g;
		}

		/// <summary>An NGUI label with its text.</summary>
		public static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
		{
			UILabel label = Obj(name, parent, active).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		/// <summary>A label showing source's field, through an NGUI property binding as a scene binds it.</summary>
		public static void Bound(string name, GameObject parent, Component source, string field)
		{
			UILabel label = Label(name, parent);
			label.gameObject.With<PropertyBinding>(b => { b.source = new PropertyReference(source, field); b.target = new PropertyReference(label, "text"); });
		}

		/// <summary>An energy bar (energyBarInfo): its slider is itself, with the trailing damage slider and the foreground under it.</summary>
		public static GameObject EnergyBar(string name, GameObject parent)
		{
			GameObject bar = Obj(name, parent);
			bar.With<UISlider>();
			bar.With<energyBarInfo>(e => e.targetHP = bar);
			Obj("dmg", bar).With<UISlider>();
			Obj("Foreground", bar).With<UISprite>();
			return bar;
		}

		/// <summary>The scene's main camera (tagged MainCamera).</summary>
		public static GameObject MainCamera(string name = "Main Camera")
		{
			GameObject g = Obj(name);
			g.tag = "MainCamera";
			g.AddComponent<Camera>();
			return g;
		}

		/// <summary>NGUI's root with its UI camera, high above the play area, where the stage's bodies never meet it.</summary>
		public static GameObject UIRoot(string name = "UI Root")
		{
			GameObject root = Obj(name).At(0f, 10000f, 0f);
			root.AddComponent<UIRoot>();
			root.AddComponent<UIPanel>();
			GameObject cam = Obj("Camera", root);
			cam.AddComponent<Camera>().orthographic = true;
			cam.AddComponent<UICamera>();
			cam.AddComponent<joystickMapping>();
			return root;
		}
	}
}
