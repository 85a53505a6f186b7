using UnityEngine;

/// <summary>
/// Button script of the project: on click it calls functionName with index as the argument on the
/// anchor, where the handles live.
/// </summary>
public class UIGameButtonMessage : MonoBehaviour
{
	public string functionName;
	public int index;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName))
		{
			return;
		}
		MainScript.GetAnchor.SendMessage(functionName, index, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Points the button btn (given this script if it has none) at functionName with index.
	/// </summary>
	public static void Set(Transform btn, int index, string functionName)
	{
		UIGameButtonMessage msg = btn.GetComponent<UIGameButtonMessage>();
		if (msg == null)
		{
			msg = btn.gameObject.AddComponent<UIGameButtonMessage>();
		}
		msg.index = index;
		msg.functionName = functionName;
	}
}
