// Replaces the NGUI package's helpers NGUITools and NGUIMath, from their callers in src/.
using UnityEngine;

public static class NGUITools
{
	// Both bounds included.
	public static int RandomRange(int min, int max) { return min == max ? min : Random.Range(min, max + 1); }

	// The active camera that draws the layer.
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (Camera c in Object.FindObjectsOfType<Camera>()) if ((c.cullingMask & (1 << layer)) != 0) return c;
		return null;
	}

	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero; t.localRotation = Quaternion.identity; t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// A new sprite of the atlas under the parent, drawn above the parent's other widgets.
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth);
		GameObject child = AddChild(go);
		child.name = "Sprite";
		UISprite s = child.AddComponent<UISprite>();
		s.depth = depth + 1;
		s.atlas = atlas;
		s.spriteName = spriteName;
		return s;
	}
}

public static class NGUIMath
{
	// The bounds of the widgets in and under the transform, in its local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		bool first = true; Bounds b = new Bounds();
		foreach (UIWidget w in widgets)
		{
			Vector2 size = w.relativeSize, off = w.pivotOffset;
			float x0 = -off.x * size.x, y0 = -off.y * size.y;
			foreach (Vector3 c in new[] { new Vector3(x0, y0), new Vector3(x0 + size.x, y0), new Vector3(x0, y0 - size.y), new Vector3(x0 + size.x, y0 - size.y) })
			{
				Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(c));
				if (first) { b = new Bounds(p, Vector3.zero); first = false; } else b.Encapsulate(p);
			}
		}
		return b;
	}
}
