/*
 * Finds the sibling NPCTalkPanel at start; each trigger entry has about a 29% chance to show the
 * panel, if it is hidden, and then call its AutoHide.Hide.
 */
using UnityEngine;

public class NPCTalk : MonoBehaviour {

	Transform tf;
	void Start()
	{
		tf = this.gameObject.transform.parent.FindChild("NPCTalkPanel");
		if (tf == null)
		{
			Debug.LogError("找不到NPCTalkPanel");
		}
	}
	void OnTriggerEnter (Collider cl)
	{
		float th = Random.Range(0.1f,10f);
		if (th > 3f)
		{
			return;
		}
		if (!tf.gameObject.activeSelf)
		{
			tf.gameObject.SetActive(true);
			tf.gameObject.GetComponent<AutoHide>().Hide();
		}
	}
}
