// Replaces the effect kit's NcEffectBehaviour and NcCurveAnimation and the curve types that src/ names, from their callers and subclasses in src/.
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

// The kit's curve animation: callers only switch it on and off; its curves are editor data that is not here.
public class NcCurveAnimation : NcEffectBehaviour { }

public class MActionCurveAnimaction : NcCurveAnimation { }

// One axis that ActionPlayer moves along.
[System.Serializable]
public class CurveInfo
{
	public enum TYPE { POSITION_X, POSITION_Y }
	public TYPE m_type;
}
