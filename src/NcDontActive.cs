/*
 * Removes its own GameObject as soon as the component wakes.
 */
using UnityEngine;

public class NcDontActive : NcEffectBehaviour 
{
	void Awake()
	{
		Object.Destroy (gameObject);
	}

	void OnEnable()
	{

	}
}
