/*
 * Slides the attached object's local position over a set duration with a coroutine that restarts
 * itself after each frame. PlayAction takes elapsed time from startTime and writes a linear offset
 * from tempPosition into targetPosition for each POSITION_X or POSITION_Y entry in m_curveInfos.
 * It then applies that position and stops once elapsed time reaches m_actionTimeLength.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActionPlayer : MonoBehaviour
{
    // 策划设置的动画曲线集合
    public List<CurveInfo> m_curveInfos;
	// 动作名称
	public string m_action = "BSHOW1";
	
	public MActionCurveAnimaction m_aCurve = null;
	
	float currentTime = 0;      // 已经播放的时间
    float m_actionTimeLength = 0;  // 动作动画总时长
	
	private float  startTime  = -100.0f;   //特效开启时间

    public Camera m_camaera;

    // 目标物体应当移动到的位置
    public Vector3 targetPosition = new Vector3(0, 0, 0);
    public Vector3 tempPosition = Vector3.zero;

    private float m_scalex = 1.0f;
    private float m_scaley = 1.0f;

    private float m_timeScale = 1.0f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// 应该在这里播放动画
	IEnumerator PlayAction()
	{
		// 首先获得已经播放了多长时间
		currentTime = GetEngineTime() - startTime;
		
		// 检查是否应当结束动画
		if (currentTime >= m_actionTimeLength)
		{
            yield break;		
		}
		else if (currentTime < m_actionTimeLength)
		{			
			// 遍历动画曲线集合，计算当前应当在什么位置	
			foreach (CurveInfo curve in m_curveInfos)
			{
                switch (curve.m_type)
                {
                    case CurveInfo.TYPE.POSITION_X:
                        // The offset is the elapsed fraction times the axis scale; for example,
                        // elapsed 0.5, length 2, m_scalex 1 and tempPosition.x 3 give x = 3.25.
                        targetPosition.x = currentTime / m_actionTimeLength * m_scalex + tempPosition.x;
                        break;
                    case CurveInfo.TYPE.POSITION_Y:
                        targetPosition.y = currentTime / m_actionTimeLength * m_scaley + tempPosition.y;
                        break;
                }
			}
		}
		
		// 移动物体到目标位置			
        transform.localPosition = targetPosition;
		
		yield return new WaitForEndOfFrame();
		
		// A new PlayAction is started instead of looping, so the chain runs until the elapsed
		// check reaches yield break.
		StartCoroutine(PlayAction());
	}

    /// <summary>
    /// 获取引擎运行时间
    /// </summary>
    public static float GetEngineTime()
    {
        return Time.time;
    }

    /// <summary>
    /// 获取每帧间隙时间
    /// </summary>
    public static float GetEngineDeltaTime()
    {
        return Time.deltaTime;
    }
}
