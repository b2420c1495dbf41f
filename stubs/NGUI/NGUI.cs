// Stand-in for NGUI 2.x: widgets, buttons, event listener, UICamera click/drag delivery, grid, panels, tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;
	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	string mText = "";
	public string text { get { return mText; } set { mText = value; } }
}

public class UISprite : UIWidget
{
	string mSpriteName;
	float mFill = 1;
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFill; } set { mFill = value; } }
}

public class UIButton : MonoBehaviour
{
	bool mEnabled = true;
	public bool isEnabled { get { return mEnabled; } set { mEnabled = value; } }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch { public Vector2 pos; }

	public bool useMouse = true;
	public bool useTouch = true;
	public static MouseOrTouch currentTouch = new MouseOrTouch();

	// The Camera beside the first active UICamera in the scene.
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera c in Active()) { Camera cam = c.GetComponent<Camera>(); if (cam != null) return cam; }
			return null;
		}
	}
	public static Camera currentCamera { get { return mainCamera; } }

	static List<UICamera> Active()
	{
		List<UICamera> list = new List<UICamera>();
		foreach (GameObject g in Engine.Roots.ToArray()) list.AddRange(g.GetComponentsInChildren<UICamera>());
		return list;
	}

	static bool Accepts(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		foreach (UICamera c in Active()) if (!c.useMouse && !c.useTouch) return false;
		UIButton b = go.GetComponent<UIButton>();
		return b == null || b.isEnabled;
	}

	// Stand-in: a click as NGUI delivers it: onPress(true), onPress(false), onClick. False when refused.
	public static bool Click(GameObject go)
	{
		if (!Accepts(go)) return false;
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l != null && l.onPress != null) l.onPress(go, true);
		if (l != null && l.onPress != null) l.onPress(go, false);
		if (l != null && l.onClick != null) l.onClick(go);
		return true;
	}

	// Stand-in: a drag from `from` to `to` (screen) in `steps` onDrag calls, with currentTouch.pos following. False when refused.
	public static bool Drag(GameObject go, Vector2 from, Vector2 to, int steps)
	{
		if (!Accepts(go)) return false;
		UIEventListener l = go.GetComponent<UIEventListener>();
		currentTouch.pos = from;
		if (l != null && l.onPress != null) l.onPress(go, true);
		for (int i = 1; i <= steps; i++)
		{
			Vector2 prev = currentTouch.pos;
			currentTouch.pos = from + (to - from) * ((float)i / steps);
			if (l != null && l.onDrag != null) l.onDrag(go, currentTouch.pos - prev);
		}
		if (l != null && l.onPress != null) l.onPress(go, false);
		return true;
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	// Default Vertical: with maxPerLine 0 the children form one column (row i at y = -i * cellHeight).
	public Arrangement arrangement = Arrangement.Vertical;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = false;
	public bool repositionNow = false;

	void Start() { Reposition(); }

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void LazyReposition() { repositionNow = true; }

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) if (transform.GetChild(i).gameObject.activeSelf) list.Add(transform.GetChild(i));
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public void Refresh() { }
}

public class UIDraggablePanel : MonoBehaviour
{
	bool mInit;
	Vector3 mStartPos;
	Vector4 mStartClip;

	public UIPanel panel { get { UIPanel p = GetComponent<UIPanel>(); return p != null ? p : gameObject.AddComponent<UIPanel>(); } }

	void Init()
	{
		if (mInit) return;
		mInit = true;
		mStartPos = transform.localPosition;
		mStartClip = panel.clipRange;
	}

	void Awake() { Init(); }

	// Scrolls back to where the content started.
	public void ResetPosition()
	{
		Init();
		transform.localPosition = mStartPos;
		panel.clipRange = mStartClip;
	}

	// Moves the content by `relative`; the clip rectangle stays where it is on screen.
	public void MoveRelative(Vector3 relative)
	{
		Init();
		transform.localPosition += relative;
		UIPanel p = panel;
		p.clipRange = new Vector4(p.clipRange.x - relative.x, p.clipRange.y - relative.y, p.clipRange.z, p.clipRange.w);
	}
}

public class UIDragPanelContents : MonoBehaviour { }

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float mFactor;
	int mDir = 1;

	public void Play(bool forward)
	{
		mDir = forward ? 1 : -1;
		enabled = true;
	}

	public void Reset() { mFactor = mDir > 0 ? 0 : 1; Apply(mFactor); }

	void Update()
	{
		mFactor = Math.Clamp(mFactor + mDir * Time.deltaTime / Math.Max(duration, 0.0001f), 0f, 1f);
		Apply(mFactor);
		if (mFactor == (mDir > 0 ? 1 : 0)) enabled = false;
	}

	protected abstract void Apply(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	void Awake() { if (from == to) from = to = transform.localPosition; }
	protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	void Awake() { if (from == to) from = to = transform.localScale; }
	protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}
