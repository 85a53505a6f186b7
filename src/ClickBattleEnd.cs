/*
 * Clicking this object ends the battle through the anchor's BattleHandle.
 */
using UnityEngine;

public class ClickBattleEnd : MonoBehaviour 
{
	void OnClick()
	{
		MainScript.GetAnchor.GetComponent<BattleHandle>().DoEnd();
	}
}
