// Stand-in for iTween (the tween asset): each tween is an iTween component on its target that
// runs over game time and removes itself at the end.
// ValueTo: moves a float from "from" to "to" over "time" seconds ("easetype" linear) and sends
// the "onupdate" method by name to the target each frame with the value, then "oncomplete".
// PunchPosition / ShakePosition: add a moving offset (a decaying swing, or a decaying random
// jitter) of up to `amount` to the target's position, gone again when the time is over; the
// offset is added to whatever else moves the object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	enum Kind { Value, Punch, Shake }

	static readonly System.Random jitter = new System.Random(1);
	Kind kind;
	float from, to, duration, elapsed;
	string onUpdate, onComplete;
	Vector3 amount, offset;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Add(target, Kind.Value, args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f);
		t.from = System.Convert.ToSingle(args["from"]);
		t.to = System.Convert.ToSingle(args["to"]);
		t.onUpdate = args["onupdate"] as string;
		t.onComplete = args["oncomplete"] as string;
	}

	public static void PunchPosition(GameObject target, Vector3 amount, float time) { Add(target, Kind.Punch, time).amount = amount; }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Add(target, Kind.Shake, time).amount = amount; }

	static iTween Add(GameObject target, Kind kind, float time)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.duration = time;
		return t;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		if (kind == Kind.Value)
		{
			if (onUpdate != null) gameObject.SendMessage(onUpdate, Mathf.Lerp(from, to, p), SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			Vector3 next;
			if (p >= 1f) next = Vector3.zero;
			else if (kind == Kind.Punch) next = amount * (Mathf.Sin(p * Mathf.PI * 3f) * (1f - p));
			else next = Vector3.Scale(amount, new Vector3(Jitter(), Jitter(), Jitter())) * (1f - p);
			transform.position += next - offset;
			offset = next;
		}
		if (p < 1f) return;
		if (onComplete != null) gameObject.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
		Destroy(this);
	}

	static float Jitter() { return (float)(jitter.NextDouble() * 2.0 - 1.0); }
}
