/*
 * On screens narrower than 3:2, raises the UIRoot's manual height above 640; for example, 4:3
 * gives 720.
 */
using UnityEngine;

public class ChangeUIRoot : MonoBehaviour {
	void Awake()
	{
		UIRoot ur = gameObject.GetComponent<UIRoot>();
		float fScaleWH = (float)Screen.width / (float)Screen.height;
		float scale = 1.5f / fScaleWH;	
		if(fScaleWH < 1.5f)	//比例小于3/2时改变manualHeight
			ur.manualHeight = (int)(scale*640.0f);
	}
}
