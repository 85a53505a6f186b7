// Replaces the NGUI package's controls and event plumbing (input, button, checkbox, slider, listener, button message, camera, cursor, draggable panel, grid), from their callers in src/.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField] string mText = "";
	// As NGUI: the text shows on the input's label (the first label under it, where there is one).
	public UILabel label;
	public string text { get { return mText; } set { mText = value ?? ""; if (label == null) foreach (UILabel l in GetComponentsInChildren<UILabel>()) { label = l; break; } if (label != null) label.text = mText; } }
}

public class UIButton : MonoBehaviour
{
	// A button takes clicks while its collider is on.
	public bool isEnabled
	{
		set { Collider c = collider; if (c != null) c.enabled = value; }
	}
}

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	// Checking one box of a radio group (the boxes under this root) unchecks the others.
	public Transform radioButtonRoot;
	[System.NonSerialized] bool mChecked = true, mStarted;
	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || !mStarted) Set(value); }
	}
	void Start() { mStarted = true; mChecked = !startsChecked; Set(startsChecked); }
	void OnClick() { if (enabled) isChecked = !isChecked; }
	void Set(bool state)
	{
		if (!mStarted) { mChecked = startsChecked = state; return; }
		if (mChecked == state) return;
		if (state && radioButtonRoot != null)
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		mChecked = state;
	}
}

public class UISlider : MonoBehaviour
{
	// A change of value is sent to eventReceiver's functionName with the new value.
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	[SerializeField] float mValue = 1f;
	public float sliderValue
	{
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;
	void OnClick() { if (onClick != null) onClick(gameObject); }
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

// NGUI's button message: a click sends functionName the clicked object; as the project's own copy GameButtonTwo
// does, to the object named Anchor, where the handles live.
public class UIButtonMessage : MonoBehaviour
{
	public string functionName;
	void OnClick() { GameObject.Find("Anchor").SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); }
}

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	// The camera handling events now, the last hit of its ray and the object under the pointer.
	public static Camera currentCamera;
	public static RaycastHit lastHit;
	public static GameObject hoveredObject;
	public static bool IsHighlighted(GameObject go) { return hoveredObject == go; }
	void Update() { currentCamera = GetComponent<Camera>(); }
}

public class UICursor : MonoBehaviour
{
	static UICursor mInstance;
	public Camera uiCamera;
	UISprite mSprite;
	UIAtlas mAtlas;
	string mSpriteName;
	void Awake() { mInstance = this; }
	void OnDestroy() { if (mInstance == this) mInstance = null; }
	void Start()
	{
		mSprite = GetComponentInChildren<UISprite>();
		if (mSprite != null) { mAtlas = mSprite.atlas; mSpriteName = mSprite.spriteName; }
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
	}
	// The cursor follows the pointer.
	void Update()
	{
		if (uiCamera == null) return;
		float z = transform.localPosition.z;
		transform.position = uiCamera.ScreenToWorldPoint(Input.mousePosition);
		Vector3 p = transform.localPosition; p.z = z; transform.localPosition = p;
	}
	// Puts the cursor's sprite back to the one it started with.
	public static void Clear()
	{
		if (mInstance != null && mInstance.mSprite != null) { mInstance.mSprite.atlas = mInstance.mAtlas; mInstance.mSprite.spriteName = mInstance.mSpriteName; }
	}
}

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();
	public OnDragFinished onDragFinished;
	Vector3 mMoved;
	// Moves the contents by the offset while the clipping window stays put on screen.
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		mMoved += relative;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) { p.clipRange.x -= relative.x; p.clipRange.y -= relative.y; }
	}
	// Back to the start, undoing every move.
	public void ResetPosition() { MoveRelative(-mMoved); }
	// Pressed by the contents; letting go ends the drag.
	public void Press(bool pressed) { if (!pressed && onDragFinished != null) onDragFinished(); }
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
	void Start() { if (draggablePanel == null) draggablePanel = GetComponentInParent<UIDraggablePanel>(); }
	void OnPress(bool pressed) { if (enabled && draggablePanel != null) draggablePanel.Press(pressed); }
}

public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool sorted, hideInactive = true;
	// Lays the children out in cells, row by row, keeping their depth.
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform) if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}
