/*
 * Entering the trigger requests raid 2002, marks the battle source as WORLDBOSS and sets
 * BattleHandle's static target id.
 */
using UnityEngine;

public class IntoWorldBoss : MonoBehaviour {

	void OnTriggerEnter (Collider cl)  
	{    
		MainScript.GetAnchor.GetComponent<BattleHandle>().SendEnterRaid(2002);
		MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.WORLDBOSS;
		BattleHandle.m_targetId = 1054001;
    }
}
