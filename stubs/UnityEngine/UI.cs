// Stand-in for Unity's uGUI (UnityEngine.UI) and UnityEvents (UnityEngine.Events): widgets keep
// their text, colour and values, a Button runs onClick when it gets the "OnClick" message the
// start sends on a click, and Toggle/Slider fire onValueChanged when their value changes.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : MonoBehaviour
	{
		Color tint = Color.white;
		public virtual Color color { get { return tint; } set { tint = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		/// <summary>
		/// With no texture, this stub gives null here and in Image and RawImage, whereas Unity
		/// falls back to a built-in white texture. Unity's Image and RawImage try the material's
		/// texture first.
		/// </summary>
		public virtual Texture mainTexture { get { return null; } }
	}

	public class Image : Graphic
	{
		Sprite main, overriding;
		public Sprite sprite { get { return main; } set { main = value; } }
		public Sprite overrideSprite { get { return overriding != null ? overriding : sprite; } set { overriding = value; } }
		public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }
	}

	public class RawImage : Graphic
	{
		Texture tex;
		public Texture texture { get { return tex; } set { tex = value; } }
		public override Texture mainTexture { get { return texture; } }
	}

	public class Text : Graphic, IDescribed
	{
		string content = "";
		public virtual string text { get { return content; } set { content = value ?? ""; } }
		public string Describe() { return text; }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
		internal bool Clickable { get { return interactable && isActiveAndEnabled; } }
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		void OnClick() { if (Clickable) onClick.Invoke(); }
	}

	public class Toggle : Selectable, IDescribed
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		bool on = true;
		public bool isOn
		{
			get { return on; }
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
		void OnClick() { if (Clickable) isOn = !isOn; }
		public string Describe() { return isOn ? "on" : "off"; }
	}

	public class Slider : Selectable, IDescribed
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		float low, high = 1f, current;
		public float minValue { get { return low; } set { low = value; this.value = current; } }
		public float maxValue { get { return high; } set { high = value; this.value = current; } }
		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp(value, low, high);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
		public string Describe() { return value.ToString("0.###"); }
	}
}
