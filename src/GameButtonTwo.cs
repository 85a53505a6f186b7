/*
 * Forwards UI input events to a target object: the event matching the chosen Trigger calls
 * functionName through SendMessage with index as its argument, either on the target alone or on
 * the target and every descendant.
 */
using UnityEngine;

public class GameButtonTwo : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public GameObject target; // 点击时发送到的目标
	public string functionName; // 调用函数名
	public Trigger trigger = Trigger.OnClick; 
	public bool includeChildren = false; // 是否包含子节点
	public int index = 0; // 隐藏参数

	bool mStarted = false;
	bool mHighlighted = false;

	void Start ()
	{
		mStarted = true;

		// With no target assigned, falls back to the scene object named Anchor; Send later falls
		// back to this object if that is null too.
		if (target == null) 
			target = GameObject.Find("Anchor");
	}

	void OnEnable ()
	{
		// On re-enable, only after Start has run and if the last hover state was over, the current
		// hover state is re-sent so a pending mouse-out can fire.
		if (mStarted && mHighlighted) 
			OnHover(UICamera.IsHighlighted(gameObject));
	}

	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if (isOver && trigger == Trigger.OnMouseOver || !isOver && trigger == Trigger.OnMouseOut) Send();
			mHighlighted = isOver;
		}
	}

	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease) Send();
		}
	}

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick) Send(); 
	}

	void OnDoubleClick ()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;

		if (target == null) 
			target = gameObject;

		if (includeChildren)
		{
			Transform[] list = target.GetComponentsInChildren<Transform>();

			for (int i = 0, imax = list.Length; i < imax; ++i)
			{
				Transform t = list[i];
				// DontRequireReceiver lets objects without the method be skipped without an error.
				t.gameObject.SendMessage(functionName, index, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			target.SendMessage(functionName, index, SendMessageOptions.DontRequireReceiver);
		}
	}
}
