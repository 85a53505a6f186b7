/*
 * When OnClick runs, disables this object's collider and turns it back on after m_time seconds (3
 * when m_time is 0).
 */
using UnityEngine;
using System.Collections;

public class DelayShowBtn : MonoBehaviour
{
	public  float               m_time;
	private BoxCollider         _boxCollider;

	void Awake()
    {
        _boxCollider = GetComponent<BoxCollider>();
	}

	void OnClick()
	{
		_boxCollider.enabled = false;
		StartCoroutine(ShowBox());
	}

	IEnumerator ShowBox()
	{
		if (m_time == 0)
			m_time = 3;

		yield return new WaitForSeconds(m_time);

		_boxCollider.enabled = true;
	}
}
