// Replaces the NGUI package's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenRotation), from their callers in src/.
using UnityEngine;

// Moves a value from `from` to `to` over `duration` seconds of game time, after `delay`.
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay, duration = 1f;
	// On finishing, callWhenFinished is sent to eventReceiver with this tween.
	public GameObject eventReceiver;
	public string callWhenFinished;
	[System.NonSerialized] bool mStarted;
	[System.NonSerialized] float mStartTime, mDir = 1f, mFactor;
	const float E = 1e-5f;
	float amountPerDelta { get { return mDir * (duration > 0f ? 1f / duration : 1000f); } }

	void Update()
	{
		if (!mStarted) { mStarted = true; mStartTime = Time.time + delay; }
		if (Time.time < mStartTime - E) return;
		mFactor += amountPerDelta * Time.deltaTime;
		if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mDir = -mDir; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mDir = -mDir; }
		}
		if (style == Style.Once && (mDir > 0f ? mFactor >= 1f - E : mFactor <= E))
		{
			mFactor = mDir > 0f ? 1f : 0f;
			Sample(mFactor, true);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		else Sample(mFactor, false);
	}

	// Applies the value at this point (0 = from, 1 = to), shaped by the method.
	public void Sample(float factor, bool isFinished)
	{
		float v = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v)); break;
			case Method.EaseOut: v = Mathf.Sin(0.5f * Mathf.PI * v); break;
			case Method.EaseInOut: v = v - Mathf.Sin(v * 2f * Mathf.PI) / (2f * Mathf.PI); break;
			case Method.BounceIn: v = Bounce(v); break;
			case Method.BounceOut: v = 1f - Bounce(1f - v); break;
		}
		OnUpdate(v, isFinished);
	}
	static float Bounce(float v)
	{
		if (v < 0.363636f) return 7.5685f * v * v;
		if (v < 0.727272f) { v -= 0.545454f; return 7.5625f * v * v + 0.75f; }
		if (v < 0.90909f) { v -= 0.818181f; return 7.5625f * v * v + 0.9375f; }
		v -= 0.9545454f; return 7.5625f * v * v + 0.984375f;
	}
	protected abstract void OnUpdate(float factor, bool isFinished);

	// Plays forward (towards `to`) or back (towards `from`) from where it is.
	public void Play(bool forward)
	{
		mDir = forward ? 1f : -1f;
		enabled = true;
	}
	// Back to the start of the direction it plays in, starting again after the delay.
	public void Reset()
	{
		mStarted = false;
		mFactor = mDir < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	// A tween whose values were left at their defaults starts where the object is, so it leaves the object there.
	void Awake() { if (from == Vector3.zero && to == Vector3.zero) from = to = transform.localPosition; }
	protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	void Awake() { if (from == Vector3.one && to == Vector3.one) from = to = transform.localScale; }
	protected override void OnUpdate(float f, bool isFinished) { transform.localScale = from * (1f - f) + to * f; }
}

public class TweenRotation : UITweener
{
	// Euler angles, turned through as NGUI 2 does: a Slerp of their rotations (the shorter way round).
	public Vector3 from, to;
	void Awake() { if (from == Vector3.zero && to == Vector3.zero) from = to = transform.localEulerAngles; }
	protected override void OnUpdate(float f, bool isFinished) { transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), f); }
}

// The alpha of the object's panel, or else of its widget.
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float alpha
	{
		get { UIPanel[] p = GetComponents<UIPanel>(); if (p.Length > 0) return p[0].alpha; UIWidget w = GetComponentInChildren<UIWidget>(); return w != null ? w.alpha : 1f; }
		set { UIPanel[] p = GetComponents<UIPanel>(); if (p.Length > 0) p[0].alpha = value; else { UIWidget w = GetComponentInChildren<UIWidget>(); if (w != null) w.alpha = value; } }
	}
	void Awake() { if (from == 1f && to == 1f) from = to = alpha; }
	protected override void OnUpdate(float f, bool isFinished) { alpha = Mathf.Lerp(from, to, f); }
}
