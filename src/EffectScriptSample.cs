/*
 * A sample NcEffectBehaviour subclass whose Unity message methods are all empty, so it adds no
 * behaviour.
 */
using UnityEngine;

public class EffectScriptSample : NcEffectBehaviour 
{
	void Awake() 
	{
	}

	void Start () 
	{
	}

	void Update () 
	{
	}

	void FixedUpdate()
	{
	}

	public void LateUpdate () 
	{
	}

	void OnDrawGizmos()
	{
	}
}
