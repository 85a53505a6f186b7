using UnityEngine;

/// <summary>
/// Plays the effect made of this object's children: enabling shows them afresh (so their
/// particles and animations start over), disabling hides them.
/// </summary>
public class EffectHandler : MonoBehaviour
{
	void OnEnable()
	{
		SetChildren(false);
		SetChildren(true);
	}

	void OnDisable()
	{
		SetChildren(false);
	}

	private void SetChildren(bool active)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(active);
		}
	}
}
