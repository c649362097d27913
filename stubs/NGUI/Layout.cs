// Stand-in for NGUI's layout helpers (UIGrid, UICenterOnChild, UIStretch, SpringPanel): they move and
// scale transforms as NGUI does, without any drawing or dragging.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out its active children on a grid of cellWidth x cellHeight cells: left to right, then a new
/// row downwards every maxPerLine children (0: one row), keeping each child's z.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;
	public bool sorted = false;
	public bool repositionNow = false;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; i++)
		{
			Transform t = myTrans.GetChild(i);
			if (t != null && t.gameObject.activeSelf) list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				y++;
			}
		}
	}
}

/// <summary>centeredObject is the active child nearest to the centre of the enclosing panel's view.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject
	{
		get
		{
			Vector3 center = ViewCenter();
			GameObject best = null;
			float bestDist = float.MaxValue;
			Transform myTrans = transform;
			for (int i = 0; i < myTrans.childCount; i++)
			{
				Transform t = myTrans.GetChild(i);
				if (t == null || !t.gameObject.activeSelf) continue;
				Vector3 d = t.position - center;
				float dist = d.x * d.x + d.y * d.y;
				if (dist < bestDist)
				{
					bestDist = dist;
					best = t.gameObject;
				}
			}
			return best;
		}
	}

	Vector3 ViewCenter()
	{
		for (Transform t = transform.parent; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel == null) continue;
			Vector4 clip = panel.clipRange;
			Vector3 scale = WorldScale(t);
			return t.position + new Vector3(clip.x * scale.x, clip.y * scale.y, 0f);
		}
		return transform.parent != null ? transform.parent.position : Vector3.zero;
	}

	static Vector3 WorldScale(Transform t)
	{
		Vector3 s = Vector3.one;
		for (; t != null; t = t.parent)
		{
			Vector3 l = t.localScale;
			s = new Vector3(s.x * l.x, s.y * l.y, s.z * l.z);
		}
		return s;
	}
}

/// <summary>Scales its transform to relativeSize times the screen size, along the axes style names.</summary>
public class UIStretch : MonoBehaviour
{
	public enum Style
	{
		None,
		Horizontal,
		Vertical,
		Both,
		BasedOnHeight,
	}

	public Camera uiCamera;
	public Style style = Style.None;
	public Vector2 relativeSize = new Vector2(1f, 1f);

	void Update()
	{
		if (style == Style.None) return;
		float w = Screen.width, h = Screen.height;
		Vector3 s = transform.localScale;
		if (style == Style.BasedOnHeight)
		{
			s.x = relativeSize.x * h;
			s.y = relativeSize.y * h;
		}
		else
		{
			if (style == Style.Horizontal || style == Style.Both) s.x = relativeSize.x * w;
			if (style == Style.Vertical || style == Style.Both) s.y = relativeSize.y * h;
		}
		transform.localScale = s;
	}
}

/// <summary>Springs its transform's localPosition towards target, faster for a higher strength, then turns itself off.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		float f = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		Vector3 after = Vector3.Lerp(before, target, f);
		Vector3 left = target - after;
		if (left.x * left.x + left.y * left.y + left.z * left.z < 0.0001f)
		{
			after = target;
			enabled = false;
		}
		t.localPosition = after;
	}
}
