// Replaces the NGUI package's widgets (UIWidget, UISprite and its kin, UITexture, UIAtlas, UIPanel, UIRoot), from their callers in src/.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Color color = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;
	public float alpha { get { return color.a; } set { color.a = value; } }
	// Size in the widget's own units (its transform's scale gives the pixels).
	public virtual Vector2 relativeSize { get { return Vector2.one; } }
	// Where the pivot sits inside the widget's rectangle: (0,0) top-left, (1,-1) bottom-right.
	public Vector2 pivotOffset { get { int p = (int)pivot; return new Vector2(p % 3 * 0.5f, -(p / 3) * 0.5f); } }
}

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite { public string name; public Rect outer = new Rect(0, 0, 1, 1), inner = new Rect(0, 0, 1, 1); }
	// A placeholder atlas (its art is not here) holds any sprite asked for, at the default size.
	public Sprite GetSprite(string name) { return new Sprite { name = name }; }
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;
	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public UIAtlas.Sprite GetAtlasSprite() { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }
	// Scales the sprite to its size in the atlas.
	public void MakePixelPerfect()
	{
		UIAtlas.Sprite s = GetAtlasSprite();
		if (s != null) transform.localScale = new Vector3(Mathf.RoundToInt(s.outer.width), Mathf.RoundToInt(s.outer.height), 1f);
	}
}

public class UISlicedSprite : UISprite { }
public class UIFilledSprite : UISprite { }

public class UITexture : UIWidget
{
	Material mMat;
	// A texture widget draws through its own material, made on first use.
	public Material material { get { if (mMat == null) mMat = new Material(Shader.Find("Unlit/Transparent Colored")); return mMat; } }
	public Texture mainTexture { set { material.mainTexture = value; } }
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	// Clipping rectangle: centre x, y, then width, height.
	public Vector4 clipRange;
	public void SetPanelClipingCenter(Vector2 center) { clipRange.x = center.x; clipRange.y = center.y; }
}

public class UIRoot : MonoBehaviour
{
	public bool automatic = true;
	public int manualHeight = 720;
	// Scales the UI so that the screen (or the manual height) is 2 units tall.
	void Update()
	{
		float s = 2f / (automatic ? Screen.height : manualHeight);
		transform.localScale = new Vector3(s, s, s);
	}
}
