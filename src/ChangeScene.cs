/*
 * Opens the InstanceUI window when a collider enters this trigger, ignoring any entry during the
 * first second after Start.
 */
using UnityEngine;
using System.Collections;

public class ChangeScene: MonoBehaviour
{
	private bool used;
	void Start ()
	{
        used = false;
        StartCoroutine(DoStart());
    }

	IEnumerator DoStart ()
	{
		yield return new WaitForSeconds(1f);
		used = true;
    }

    //进入副本的按钮
	void OnTriggerEnter (Collider cl)
	{
		if (!used)
			return;

            MainScript.GetAnchor.GetComponent<InstanceUI>().OpenWnd();
        Debug.Log("数据发送成功");
    }
}
