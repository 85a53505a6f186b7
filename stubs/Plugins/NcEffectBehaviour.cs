// Replaces the effect kit's NcEffectBehaviour and NcCurveAnimation and the curve types that src/ names, from their callers and subclasses in src/.
using System.Collections.Generic;
using UnityEngine;

// The base of the kit's effect scripts: a change of effect speed reaches each of them.
public class NcEffectBehaviour : MonoBehaviour
{
	public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime) { }
	// Passes a speed change to every effect script in the object and under it.
	public static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
	{
		foreach (NcEffectBehaviour c in target.GetComponentsInChildren<NcEffectBehaviour>(true)) c.OnUpdateEffectSpeed(fSpeedRate, true);
	}
}

// While enabled, moves, turns or scales its object by each curve's amount over the duration, after the delay.
public class NcCurveAnimation : NcEffectBehaviour
{
	[System.Serializable]
	public class NcInfoCurve
	{
		public enum APPLY_TYPE { POSITION, ROTATION, SCALE }
		public APPLY_TYPE m_ApplyType;
		public Vector3 m_ToValue;
	}
	public List<NcInfoCurve> m_CurveInfoList = new List<NcInfoCurve>();
	public float m_fDelayTime, m_fDurationTime = 0.6f;
	float m_fElapsed, m_fSpeedRate = 1f;
	Vector3 m_Pos, m_Rot, m_Scale;

	void OnEnable()
	{
		m_fElapsed = 0f;
		m_Pos = transform.localPosition; m_Rot = transform.localEulerAngles; m_Scale = transform.localScale;
	}
	void Update()
	{
		m_fElapsed += Time.deltaTime * m_fSpeedRate;
		if (m_fElapsed < m_fDelayTime) return;
		float t = m_fDurationTime > 0f ? Mathf.Clamp01((m_fElapsed - m_fDelayTime) / m_fDurationTime) : 1f;
		foreach (NcInfoCurve c in m_CurveInfoList)
		{
			Vector3 v = c.m_ToValue * t;
			if (c.m_ApplyType == NcInfoCurve.APPLY_TYPE.POSITION) transform.localPosition = m_Pos + v;
			else if (c.m_ApplyType == NcInfoCurve.APPLY_TYPE.ROTATION) transform.localEulerAngles = m_Rot + v;
			else transform.localScale = m_Scale + v;
		}
	}
	public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime) { m_fSpeedRate = fSpeedRate; }
}

public class MActionCurveAnimaction : NcCurveAnimation { }

// One axis that ActionPlayer moves along.
[System.Serializable]
public class CurveInfo
{
	public enum TYPE { POSITION_X, POSITION_Y, POSITION_Z }
	public TYPE m_type;
}
