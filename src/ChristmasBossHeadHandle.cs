/*
 * Shows, updates and removes a world boss head panel on the main interface. ShowBossHeadWindow
 * loads the panel once under the WorldBossTopRight node and fills in the boss's head sprite, level
 * and name from the monster table. UpdateBossInfo redraws the three blood bars, the HP label and
 * the countdown from the socket's active boss info. ReceiveData routes the ACTIVE_BOSS_INFO and
 * ACTIVE_BOSS_OVER states to these methods and to HideChristmasBossView. m_BossHeadWindow is the
 * shared state: null means no panel, and UpdateBossInfo recreates the panel on demand.
 */
using UnityEngine;
using System.Collections;

public class ChristmasBossHeadHandle : MonoBehaviour 
{
	public GameObject mainPanel;
	private GameObject m_BossHeadWindow;
	public GameSocket m_GameSocket;
	private const int MAX_HP_BAR = 4;
	private const int BLOOD_BAR_NUM = 3;
	public GameObject BOSSHead;
	public GameObject BOSSLevel;
	public GameObject BOSSName;
	public GameObject LastTimeValue;
	GameObject OutTheRaid;
	UILabel BossHpLabel;
	
	public int m_bossLastTime = 9999;	//圣诞boss存在时间

	public bool isChristmasBoss;
	
	void Start()
	{
		m_GameSocket        = MainScript.m_GameSocket;

	}

	public void ShowBossHeadWindow()
	{
		if(MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow != null)
		{
			isChristmasBoss = true;
			if(m_BossHeadWindow == null)//在BossInfoPanel里面做个判断下，如果已经处理，则不需在后面的BossInfoPanel(2)的克隆了
			{
				m_BossHeadWindow = LoadResources.GetResourceObject("Windows/Raid/BossHeadPanel",MainScript.GetAnchor.transform);
				mainPanel = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow;
				m_BossHeadWindow.transform.parent = mainPanel.transform.FindChild("WorldBossTopRight");
				m_BossHeadWindow.transform.localPosition = new Vector3(-730, 0, -1 ) ;
				
			}

			// The child references and labels below are only set when the boss id resolves to a
			// monster; when the lookup gives null, they are left as they were.
			ActiveBossInfo bossInfo = m_GameSocket.m_WorldBossMessage.m_activeBossInfo;
			BaseMonsterTemplate monster = MainScript.GetDataBase.monster[bossInfo.bossId];
			if(monster !=null)
			{
				BOSSHead    	  = m_BossHeadWindow.transform.FindChild("BOSSHead").gameObject;

				BOSSLevel   	  = m_BossHeadWindow.transform.FindChild("BOSSLevel").gameObject;
				BOSSName	      = m_BossHeadWindow.transform.FindChild("BOSSName").gameObject;
				LastTimeValue     = m_BossHeadWindow.transform.FindChild("LastTimeValue").gameObject;
				for(int i = monster.m_nHptier;i<MAX_HP_BAR;i++)
				{
					int index = MAX_HP_BAR - monster.m_nHptier  - 1; 
					Transform bar = m_BossHeadWindow.transform.FindChild("Current_BloodValue"+index.ToString());
					if(bar!=null)
					{
						bar.gameObject.SetActive(false);
					}
				}

				BossHpLabel = m_BossHeadWindow.transform.Find("BossHpLabel").GetComponent<UILabel>();
				m_BossHeadWindow.transform.Find("BossHpLabel").gameObject.SetActive(true);
				BossHpLabel.text = string.Empty;
				
				OutTheRaid		  = m_BossHeadWindow.transform.FindChild("OutTheRaid").gameObject;
				OutTheRaid.SetActive(false);				
				
				//----------------更新boss数据----------------
				BOSSHead.GetComponent<UISprite>().spriteName = monster.m_strHead;
				BOSSHead.GetComponent<UISprite>().MakePixelPerfect();
				BOSSLevel.GetComponent<UILabel>().text = monster.m_nLevel.ToString();
				BOSSName.GetComponent<UILabel>().text  = monster.m_strName;
				
			}
			MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().MoveOutIcon();            
		}
	}

	public void UpdateBossInfo()
	{
		ActiveBossInfo bossInfo = m_GameSocket.m_WorldBossMessage.m_activeBossInfo;
		// A boss id of 0 in the latest info is treated as no active boss, so the panel is torn
		// down instead of drawn.
		if (bossInfo.bossId == 0)
		{
			HideChristmasBossView();
			return;
		}
		if (m_BossHeadWindow == null)
		{
			ShowBossHeadWindow();
		}
		if(m_BossHeadWindow != null && m_GameSocket != null && m_GameSocket.m_WorldBossMessage.m_activeBossInfo != null)
		{
			MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().MoveOutIcon();
			m_BossHeadWindow.transform.localPosition = new Vector3(-730, 0, -1 ) ;
			
			int total 	 = bossInfo.totalHealth;
			int current  = bossInfo.curHealth;
			m_bossLastTime = bossInfo.leftTime;//剩余的存在时间
			
			// Stopping by name before starting keeps a single countdown chain. Without it, each
			// info message would add another chain and the timer would drop several seconds per
			// real second.
			StopCoroutine("SetBossLastTime");
			StartCoroutine("SetBossLastTime");
			
			UIFilledSprite Spr = null;
			// Each of the three bars covers a third of total HP, filled from bar 0 upward. With
			// total 300 and current 150, bar 0 is full because 150 > 100, and bar 1 gets (150 -
			// 100) / 100 = 0.5.
			float value = 1.0f / 3;
			for(int i =0;i<3;i++)
			{
				Spr = m_BossHeadWindow.transform.FindChild("Current_BloodValue"+i.ToString()).GetComponent<UIFilledSprite>();
				if(current > value * (i + 1) * total)
				{
					Spr.fillAmount = 1;
				}
				else
				{
					Spr.fillAmount = (current - value * i * total) / (total * value);
				}
			}
			BossHpLabel.text = current + "/" + total;
			Debug.Log("current:" + current);
		}
	}
	/// <summary>
	/// Counts m_bossLastTime down by one and shows it as minutes:seconds, dropping whole hours
	/// through % 3600. It then waits a second and starts a fresh copy of itself by name. With 125
	/// left, the label reads 02:04. The chain ends once the value reaches 0 or the panel is gone.
	/// </summary>
	IEnumerator SetBossLastTime()
	{
		if(m_BossHeadWindow !=null)  
		{
			m_bossLastTime--;

			if(m_bossLastTime <= 0)//一到0秒时，关闭BossInfoHaedPanel窗口
			{
				m_bossLastTime =  0;
				yield break;
			}
			LastTimeValue.GetComponent<UILabel>().text = string.Format("{0:00}:{1:00}", (m_bossLastTime % 3600) / 60, m_bossLastTime % 3600 % 60);
			yield return new WaitForSeconds(1);
			StartCoroutine("SetBossLastTime");
		}
	}
	
	public void HideChristmasBossView()
	{
		if(m_BossHeadWindow != null)  
		{
			isChristmasBoss = false;
			StopCoroutine("SetBossLastTime");
			// Destroy takes effect at the end of the frame, so the field is cleared at once to
			// make IsBossHeadShow and UpdateBossInfo see no panel straight away.
			Destroy(m_BossHeadWindow);

			//如果有destroy掉了窗口对象，那么某些静态对象就必须设为null，否则会报错
			m_BossHeadWindow = null;
			
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			StaticTool.SetMainUI(1);
		}          
	}

	public bool IsBossHeadShow()
	{
		return (m_BossHeadWindow != null);
	}

	public void ReceiveData(ReceiveState state)
	{
		switch (state)
		{
		case ReceiveState.ACTIVE_BOSS_INFO:
			UpdateBossInfo();
			break;
			
		case ReceiveState.ACTIVE_BOSS_OVER:
			HideChristmasBossView();
			break;
		}
	}
}
