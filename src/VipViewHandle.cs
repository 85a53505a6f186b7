/*
 * Forwards press events on its object to the UIGameVipHandle on MainScript's anchor for swipe
 * paging.
 */
using UnityEngine;

public class VipViewHandle : MonoBehaviour {

	void OnPress(bool isPress)
	{
		MainScript.GetAnchor.GetComponent<UIGameVipHandle>().UpdateState(isPress);
	}
}
