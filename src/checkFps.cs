/*
 * Counts frames over each real-time second and draws the latest count as a label near the top
 * centre.
 */
using UnityEngine;

public class checkFps : MonoBehaviour
{
	float  m_nLastm_nFpsTime;					//系统时间

	int m_nFps;									//当前FPS

	int m_nFrame;

	void Start(){}

	void Update()
	{
		m_nFrame++;

		float cur = Time.realtimeSinceStartup;

		// Once a second has passed since the last sample, the count becomes the FPS and counting
		// restarts; 58 frames in 1.02 seconds shows 58.
		if(cur >= m_nLastm_nFpsTime+1.0f)
		{
			m_nFps = m_nFrame;
			m_nFrame = 0;
			m_nLastm_nFpsTime = cur;
			
		}

	}

	void OnGUI()
	{
		GUI.Label(new Rect(Screen.width / 2, 15, 100, 500), "当前FPS "+m_nFps);

	}
}
