/*
 * Holds an NPC id on a scene object, with no behaviour.
 */
using UnityEngine;

public class SceneNpc : MonoBehaviour {
	public int m_npcId;
}
