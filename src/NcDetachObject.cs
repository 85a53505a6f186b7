/*
 * Links this effect object to another GameObject so that runtime effect-speed changes applied here
 * are passed on to the linked object.
 */
using UnityEngine;

public class NcDetachObject : NcEffectBehaviour
{
	public GameObject	m_LinkGameObject = null;

	static public void Create(GameObject parentObj, GameObject linkObject)
	{
		// Create attaches a new component to parentObj and stores linkObject as its link target.
		NcDetachObject thisScript = parentObj.AddComponent<NcDetachObject>();
		thisScript.m_LinkGameObject = linkObject;
	}

	public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
	{
        // Only runtime speed changes are forwarded; non-runtime calls leave the linked object
        // untouched.
        if (bRuntime)
        {
            AdjustSpeedRuntime(m_LinkGameObject, fSpeedRate);
        }
	}
}
