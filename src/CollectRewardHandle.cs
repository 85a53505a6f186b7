/*
 * Runs a timed collect bar. OpenCollectWindow loads the CollectItemPanel once, picks a duration
 * and label by type, snapshots the player's position and schedules updateCollectWindow, which
 * grows the bar until it is full or the player moves. On completion it sends a reward request for
 * ACTIVE_REWARD or, on a school lesson map, a box request with m_boxID. Moving aborts the collect,
 * and SCHOOL_WEAPON also sends a cancel.
 */
using UnityEngine;

public class CollectRewardHandle : MonoBehaviour 
{
	private GameObject m_CollectWindow;

	public int m_boxID = 0;	//宝箱id--对应于箱子属于哪个怪物boss
	const int DEFAULT_TIME = 5;
	public GameSocket m_GameSocket = MainScript.m_GameSocket;
	private float collectTime = DEFAULT_TIME;
	private Vector3 m_playerPos = Vector3.zero;
	public const int DEFAULT = 0;
	public const int NIANSHOU = 1;
	public const int SCHOOL_WEAPON = 2;
	public const int ATTACK_FLAG = 3;
	public const int ACTIVE_REWARD = 4;
	private int m_type = DEFAULT;

	public void OpenCollectWindow(int type = 0)
	{
			
		GameObject collectPanel = GameObject.Find ("CollectItemPanel(Clone)");
		// Nothing starts while a CollectItemPanel clone is already active, so overlapping collects
		// are refused.
		if(null == collectPanel || !collectPanel.activeSelf)
		{
			if(null == m_CollectWindow)
			{
				m_CollectWindow = LoadResources.GetResourceObject("Windows/QuestPanel/CollectItemPanel", MainScript.GetAnchor.transform);

			}
			m_type = type;
			// Types without a branch here, such as NIANSHOU and ACTIVE_REWARD, keep the label and
			// collectTime left from earlier calls, including SetCollectTime.
			if(type == DEFAULT)
			{
				SetLabelText("采集中。。。");
				collectTime = DEFAULT_TIME;
			}
			else if(type == SCHOOL_WEAPON)
			{
				SetLabelText("采集中。。。");
				collectTime = 3;
			}
			else if(type == ATTACK_FLAG)
			{
				collectTime = 4;
				SetLabelText("攻击旗阵中。。。");
			}
			m_CollectWindow.SetActive(true);
			
			m_CollectWindow.transform.localPosition = new Vector3(0, 0, 20);
			
			// Each tick adds 0.01, so about 100 ticks at collectTime / 100 seconds fill the bar in
			// collectTime seconds; the default 5 gives a tick every 0.05 s.
			InvokeRepeating("updateCollectWindow", 0, collectTime / 100.0f);
			
			
			//这些代码为确保玩家采集过程中不会动
			GameObject player = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine;
			if(player != null)
			{
				m_playerPos.x = player.transform.localPosition.x;
				m_playerPos.y = player.transform.localPosition.y;
				m_playerPos.z = player.transform.localPosition.z;
			}
		}
	}
	
	public void CloseCollectWindow()
	{
		CancelInvoke("updateCollectWindow");
		// Resetting the fill lets the reused window start empty on the next open.
		m_CollectWindow.transform.FindChild("CollectItemPanel_Bar").GetComponent<UIFilledSprite>().fillAmount = 0;
		m_CollectWindow.SetActive (false);
	}
	
	public void updateCollectWindow()
	{
		if(m_CollectWindow == null)
		{
			return;
		}
		GameObject bar = m_CollectWindow.transform.FindChild("CollectItemPanel_Bar").gameObject;
		bar.GetComponent<UIFilledSprite>().fillAmount += 0.01f;

	
		GameObject player = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine;
		// Any exact change from the position snapshot taken at open counts as moving and aborts
		// the collect.
		if(player != null && !m_playerPos.Equals(player.transform.localPosition))
		{
			CloseCollectWindow();
			if(m_type == SCHOOL_WEAPON)
			{
				MainScript.GetAnchor.GetComponent<UISchoolFightHandle>().SendCancelCollect();
			}
			return;
		}

		if(bar.GetComponent<UIFilledSprite>().fillAmount >= 1 )
		{
			CancelInvoke("updateCollectWindow");
			// A later open whose type sets no duration starts from 5 again instead of inheriting a
			// custom time.
			SetTimeDefault();
			CloseCollectWindow();
			if(m_type == ACTIVE_REWARD)
			{
				SendGetReward();
				return;
			}
			//如果是开箱子，还要处理开箱子的逻辑

			bool IsSchoolLession = MainScript.GetAnchor.GetComponent<UISchoolLesson>().IsSchoolLessonMap();
			if(IsSchoolLession)
			{
				MainScript.GetAnchor.GetComponent<SchoolLessonHandle>().SendGetSchoolLenssonBox(m_boxID);
			}
			
			// The box id is cleared after each finished non-reward collect so a later collect does
			// not reuse it.
			m_boxID = 0;
		}
	}
	
	public void SetCollectTime(float time)
	{
		if(time < 0)
		{
			collectTime = 0;
			return;
		}
		collectTime = time;
	}

	void SetTimeDefault()
	{
		collectTime = DEFAULT_TIME;
	}
	
	public void SetLabelText(string text)
	{
		if (m_CollectWindow == null)
		{
			return;
		}
		Transform collectText = m_CollectWindow.transform.FindChild("CollectItemPanel_Label");
		if(collectText != null)
		{
			collectText.GetComponent<UILabel>().text = text;
		}
	}

	public void SendGetReward()
	{
		// Sends a request with no fields between BeginWrite and EndWrite.
		m_GameSocket.m_SendCache.BeginWrite(12, 26, 9);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
}
