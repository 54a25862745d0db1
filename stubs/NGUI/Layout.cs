// Stand-in for NGUI's layout and scrolling (UIGrid, UIScrollView, UICenterOnChild, SpringPanel,
// UIKeyNavigation) and NGUITools: a grid lays its children out in cells, centring on a child
// springs the scroll view's panel until that child sits in the middle of the view, and key
// navigation follows the links set on each item.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Cells per line; 0 puts every child on one line.</summary>
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;

	void Start() { Reposition(); }

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform) list.Add(t);
		return list;
	}

	/// <summary>Puts child i in its cell: along the line, then lines downwards (or across for Vertical).</summary>
	public void Reposition()
	{
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; i++)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i, line = maxPerLine > 0 ? i / maxPerLine : 0;
			float z = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(along * cellWidth, -line * cellHeight, z)
				: new Vector3(line * cellWidth, -along * cellHeight, z);
		}
	}
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public Movement movement = Movement.Horizontal;
	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	/// <summary>The area the widgets below the scroll view cover, in its own space.</summary>
	public Bounds bounds
	{
		get
		{
			Bounds b = new Bounds();
			bool any = false;
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
			{
				Bounds wb = new Bounds(transform.InverseTransformPoint(w.transform.position), new Vector3(w.width, w.height, 0f));
				if (any) b.Encapsulate(wb); else b = wb;
				any = true;
			}
			return b;
		}
	}
}

/// <summary>On a scroll view's grid: keeps one child centred in the view.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	GameObject centered;
	public GameObject centeredObject { get { return centered; } }

	void OnEnable() { Recenter(); }

	/// <summary>Centres on the child nearest to the middle of the view.</summary>
	public void Recenter()
	{
		UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
		Transform best = null;
		float bestDistance = float.MaxValue;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			float d = view != null ? Offset(view, t).sqrMagnitude : 0f;
			if (d < bestDistance) { best = t; bestDistance = d; }
		}
		if (best != null) CenterOn(best);
	}

	public void CenterOn(Transform target)
	{
		centered = target.gameObject;
		UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (view == null) return;
		Transform panel = view.transform;
		SpringPanel.Begin(panel.gameObject, panel.localPosition - Offset(view, target), springStrength);
	}

	/// <summary>How far target is from the middle of the view, along the axes the view scrolls.</summary>
	static Vector3 Offset(UIScrollView view, Transform target)
	{
		Vector3 local = view.transform.InverseTransformPoint(target.position);
		Vector2 middle = view.GetComponent<UIPanel>().clipOffset;
		return new Vector3(view.canMoveHorizontally ? local.x - middle.x : 0f, view.canMoveVertically ? local.y - middle.y : 0f, 0f);
	}
}

/// <summary>Moves a panel to a local position, easing in, and shifts its view back so the view stays put.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 next = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * Time.unscaledDeltaTime));
		bool done = (next - target).sqrMagnitude < 0.01f;
		if (done) next = target;
		transform.localPosition = next;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= new Vector2(next.x - before.x, next.y - before.y);
		if (done) enabled = false;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>Links to the items up, down, left and right of this one, and the object to go to on submit.</summary>
public class UIKeyNavigation : MonoBehaviour
{
	public GameObject onUp, onDown, onLeft, onRight, onClick;
	/// <summary>Selects this object when it is enabled.</summary>
	public bool startsSelected;

	void OnEnable() { if (startsSelected) UICamera.selectedObject = gameObject; }

	public GameObject GetUp() { return Get(onUp, Vector3.up); }
	public GameObject GetDown() { return Get(onDown, Vector3.down); }
	public GameObject GetLeft() { return Get(onLeft, Vector3.left); }
	public GameObject GetRight() { return Get(onRight, Vector3.right); }

	/// <summary>The first active one that starts selected, where a push goes when the selection has no navigation.</summary>
	public static GameObject StartingSelected()
	{
		foreach (UIKeyNavigation nav in FindObjectsOfType<UIKeyNavigation>()) if (nav.startsSelected) return nav.gameObject;
		return null;
	}

	/// <summary>The link when it is set and active, else the nearest navigable sibling that way.</summary>
	GameObject Get(GameObject link, Vector3 direction)
	{
		if (link != null && link.activeInHierarchy) return link;
		if (transform.parent == null) return null;
		GameObject best = null;
		float bestDistance = float.MaxValue;
		foreach (Transform t in transform.parent)
		{
			float d = Vector3.Dot(t.position - transform.position, direction);
			if (d > 0f && d < bestDistance && t.gameObject.activeInHierarchy && t.GetComponent<UIKeyNavigation>() != null)
			{
				best = t.gameObject;
				bestDistance = d;
			}
		}
		return best;
	}
}

public static class NGUITools
{
	static readonly System.Random random = new System.Random();

	/// <summary>Plays nothing: there is no audio here.</summary>
	public static void PlaySound(AudioClip clip) { }
	public static T FindInParents<T>(GameObject go) where T : Component { return go != null ? go.GetComponentInParent<T>() : null; }
	/// <summary>A whole number from min to max, both included.</summary>
	public static int RandomRange(int min, int max) { return min >= max ? min : random.Next(min, max + 1); }
}
