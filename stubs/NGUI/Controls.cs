// Stand-in for NGUI's controls and events (EventDelegate, UIEventListener, UIButton, UIToggle,
// UISlider, UIPopupList, UIInput, UIPlaySound, UICamera). A click reaches them as the "OnClick"
// message; buttons run their onClick list, toggles flip, popups open a list of their items.
// Value changes run the onChange lists. Toggles, sliders, popups and inputs show their value in
// the start's `dump`.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.StandIn;
using Object = UnityEngine.Object;

/// <summary>A call kept in a list: a callback, or a method named on a target (re-pointed at the copy by Instantiate).</summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();
	public MonoBehaviour target;
	public string methodName;
	/// <summary>Passed to a method that takes one argument.</summary>
	public Object parameter;
	Callback callback;

	public EventDelegate(Callback call) { callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName, Object parameter = null)
	{
		this.target = target;
		this.methodName = methodName;
		this.parameter = parameter;
	}

	public void Execute()
	{
		if (callback != null) callback();
		else if (target != null && !string.IsNullOrEmpty(methodName) && !Engine.Send(target, methodName, parameter, parameter != null))
			Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		return Add(list, callback);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public VoidDelegate onClick;
	public BoolDelegate onHover;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled { get { return enabled; } set { enabled = value; } }
	void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

public class UIToggle : MonoBehaviour, IDescribed
{
	/// <summary>Toggles sharing a non-zero group are radio buttons: one on turns the others off.</summary>
	public int group;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool state;

	public bool value
	{
		get { return state; }
		set
		{
			if (value == state || (!value && group != 0 && !optionCanBeNone)) return;
			if (value && group != 0)
				foreach (UIToggle other in FindObjectsOfType<UIToggle>())
					if (other != this && other.group == group && other.state) { other.state = false; EventDelegate.Execute(other.onChange); }
			state = value;
			EventDelegate.Execute(onChange);
		}
	}

	void OnClick() { if (enabled) value = !value; }
	public string Describe() { return state ? "on" : "off"; }
}

public class UISlider : MonoBehaviour, IDescribed, ISettable
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float current = 1f;

	public float value
	{
		get { return current; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == current) return;
			current = v;
			EventDelegate.Execute(onChange);
		}
	}

	public string Describe() { return current.ToString("0.###", CultureInfo.InvariantCulture); }
	/// <summary>A player dragging the thumb to a value.</summary>
	public void Set(string v) { value = float.Parse(v, CultureInfo.InvariantCulture); }
}

public class UIPopupList : MonoBehaviour, IDescribed
{
	public List<string> items = new List<string>();
	public List<object> itemData = new List<object>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string selection;

	public string value
	{
		get { return selection; }
		set
		{
			if (value == selection) return;
			selection = value;
			EventDelegate.Execute(onChange);
		}
	}

	public void Clear() { items.Clear(); itemData.Clear(); }
	public void AddItem(string text) { AddItem(text, null); }
	public void AddItem(string text, object data) { items.Add(text); itemData.Add(data); }

	/// <summary>Opens the list as a child "List" holding one object per item, named after it; a
	/// click on one picks it. A second click on the popup closes the list.</summary>
	void OnClick()
	{
		if (!enabled) return;
		Transform open = transform.Find("List");
		if (open != null) { Destroy(open.gameObject); return; }
		GameObject list = new GameObject("List");
		list.transform.SetParent(transform, false);
		foreach (string item in items)
		{
			GameObject row = new GameObject(item);
			row.transform.SetParent(list.transform, false);
			UIEventListener.Get(row).onClick = Pick;
		}
	}

	void Pick(GameObject row)
	{
		Destroy(row.transform.parent.gameObject);
		value = row.name;
	}

	public string Describe() { return selection; }
}

public class UIInput : MonoBehaviour, IDescribed, ISettable
{
	public string value = "";
	public string Describe() { return value; }
	/// <summary>A player typing the text in.</summary>
	public void Set(string v) { value = v; }
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public void Play() { NGUITools.PlaySound(audioClip); }
}

/// <summary>
/// The UI's camera and its input hooks; the start's clicks stand in for its mouse and touch handling.
/// Each frame the first one to update reads keys and axes through the hooks only: a submit key sends
/// the selected object "OnClick" (or selects its UIKeyNavigation's onClick where set instead), the
/// arrow keys and the Horizontal/Vertical axes move the selection along its UIKeyNavigation (an
/// axis steps once per push, again every 0.25 s while held).
/// </summary>
public class UICamera : MonoBehaviour
{
	public delegate bool GetKeyStateFunc(KeyCode key);
	public delegate float GetAxisFunc(string name);
	public static GetKeyStateFunc GetKey = Input.GetKey, GetKeyDown = Input.GetKeyDown, GetKeyUp = Input.GetKeyUp;
	public static GetAxisFunc GetAxis = Input.GetAxis;
	/// <summary>The object that has the keyboard or controller focus.</summary>
	public static GameObject selectedObject;
	public KeyCode submitKey0 = KeyCode.Return, submitKey1 = KeyCode.JoystickButton0;
	public KeyCode cancelKey0 = KeyCode.Escape, cancelKey1 = KeyCode.JoystickButton0 + 1;
	static float nextAxisStep;
	static int actedFrame = -1;

	void Update()
	{
		if (Time.frameCount == actedFrame) return;
		actedFrame = Time.frameCount;
		if (selectedObject != null && (GetKeyDown(submitKey0) || GetKeyDown(submitKey1)))
		{
			UIKeyNavigation link = selectedObject.GetComponent<UIKeyNavigation>();
			if (link != null && link.onClick != null && link.onClick.activeInHierarchy) selectedObject = link.onClick;
			else selectedObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		int x = (GetKeyDown(KeyCode.RightArrow) ? 1 : 0) - (GetKeyDown(KeyCode.LeftArrow) ? 1 : 0);
		int y = (GetKeyDown(KeyCode.UpArrow) ? 1 : 0) - (GetKeyDown(KeyCode.DownArrow) ? 1 : 0);
		if (x == 0 && y == 0 && Time.unscaledTime >= nextAxisStep)
		{
			x = Push(GetAxis("Horizontal"));
			y = Push(GetAxis("Vertical"));
			if (x != 0 || y != 0) nextAxisStep = Time.unscaledTime + 0.25f;
		}
		if (x == 0 && y == 0) return;
		UIKeyNavigation nav = selectedObject != null ? selectedObject.GetComponent<UIKeyNavigation>() : null;
		GameObject next = nav == null ? UIKeyNavigation.StartingSelected() : y > 0 ? nav.GetUp() : y < 0 ? nav.GetDown() : x > 0 ? nav.GetRight() : nav.GetLeft();
		if (next != null) selectedObject = next;
	}

	static int Push(float value) { return value > 0.75f ? 1 : value < -0.75f ? -1 : 0; }

	/// <summary>The Camera beside the first active UICamera.</summary>
	public static Camera mainCamera
	{
		get
		{
			UICamera ui = FindObjectOfType<UICamera>();
			return ui != null ? ui.GetComponent<Camera>() : null;
		}
	}
}
