/*
 * When clicked, asks the anchor's GameSceneHandle to switch to scene m_sceneId; an id of zero does
 * nothing.
 */
using UnityEngine;

public class ClickChangeScene :MonoBehaviour {

	public int m_sceneId;
	
	void OnClick()
	{
		ClickBtn ();
	}
	
	public void ClickBtn()
	{
		if (m_sceneId == 0) {
			return;
		}
		
		MainScript.GetAnchor.GetComponent<GameSceneHandle>().SendSwitchScene(m_sceneId);
	}

}
