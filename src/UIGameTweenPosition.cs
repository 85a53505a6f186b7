using UnityEngine;

/// <summary>
/// Moves the object's local position from "from" to "to" over duration seconds once Play is
/// called, then disables itself and calls callWhenFinished on eventReceiver. It is the project's
/// own tween, kept apart from the button's TweenPosition so both can sit on one object.
/// </summary>
public class UIGameTweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	private float m_fFactor = 0f;
	private bool m_bForward = true;

	public void Play(bool forward)
	{
		m_bForward = forward;
		m_fFactor = 0f;
		transform.localPosition = forward ? from : to;
		enabled = true;
	}

	void Update()
	{
		m_fFactor += (duration > 0f) ? Time.deltaTime / duration : 1f;
		float t = Mathf.Clamp01(m_fFactor);
		transform.localPosition = m_bForward ? Vector3.Lerp(from, to, t) : Vector3.Lerp(to, from, t);
		if (m_fFactor < 1f)
		{
			return;
		}
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
		{
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		}
	}
}
