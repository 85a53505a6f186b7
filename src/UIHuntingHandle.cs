/*
 * Drives the hunting map's panel from HuntingMessage data. ReceiveData handles each server reply:
 * it stores countdowns in fields and redraws the parts of the panel that changed. The two Send
 * overloads write a request with either no payload or one int id. While the panel exists, Update
 * lowers every countdown once per second, stops them at zero and redraws the timers. m_bInHunting
 * is set by the enter reply, cleared by the end reply or by exiting, and read through
 * IsHuntingMap. Messages that add or delete boxes are passed on to GameRoleInfoHandle.
 */
using UnityEngine;
using GAMEMESSAGE;

/// <summary>
/// The hunting activity (treasure of the immortals): entering, the in-map panel with its timers,
/// counts and the players to challenge, collecting boxes, health, revival and the end result.
/// Its data comes from HuntingMessage; the boxes on the map come from the scene message.
/// </summary>
public class UIHuntingHandle : MonoBehaviour
{
	private GameSocket m_GameSocket;
	private GameObject m_HuntingWindow = null;	//仙人遗宝界面
	private bool m_bInHunting = false;			//是否在仙人遗宝地图
	private int m_nReadyTime = 0;				//准备倒计时
	private int m_nLeftTime = 0;				//剩余时间
	private int m_nBoxLeftTime = 0;				//宝箱剩余时间
	private int m_nCollectTime = 0;				//收集仙魄剩余时间
	/// <summary>
	/// Most Player rows built so far. ShowPlayers uses it to hide leftover rows, and closing zeroes
	/// it because the rows are destroyed with the window.
	/// </summary>
	private int m_nPlayerRows = 0;
	/// <summary>
	/// Adds up frame time until a full second has passed.
	/// </summary>
	private float m_fTimeCount = 0f;

	void Start()
	{
		m_GameSocket = MainScript.m_GameSocket;
	}

	void Update()
	{
		// Nothing ticks while the panel is closed, so the countdowns freeze until it reopens.
		if (m_HuntingWindow == null)
		{
			return;
		}
		// The counters are in seconds and tick down once per second of frame time.
		m_fTimeCount += Time.deltaTime;
		if (m_fTimeCount < 1f)
		{
			return;
		}
		// Reset to zero rather than reduced by one, so any time over a second is dropped; 1.03 s
		// of frames ticks once and the 0.03 s is lost.
		m_fTimeCount = 0f;
		// Stopping at zero keeps the labels from going negative and lets ShowTime hide the ready
		// and collect overlays.
		m_nReadyTime = Mathf.Max(0, m_nReadyTime - 1);
		m_nLeftTime = Mathf.Max(0, m_nLeftTime - 1);
		m_nBoxLeftTime = Mathf.Max(0, m_nBoxLeftTime - 1);
		m_nCollectTime = Mathf.Max(0, m_nCollectTime - 1);
		ShowTime();
	}

	public bool IsHuntingMap()
	{
		return m_bInHunting;
	}

	//进入仙人遗宝请求
	public void SendEnterHunting()
	{
		Send(HUNTING_MSG.ENTER);
	}

	//点击地图上的宝箱，收集仙魄
	public void CollectBox(int npcId)
	{
		Debug.Log("仙人遗宝收集宝箱:" + npcId);
		Send(HUNTING_MSG.COLLECT, npcId);
	}

	//挑战玩家
	public void Hunting_Challenge_Event(int playerId)
	{
		// The battle is marked as coming from hunting before the request is sent; a refused
		// challenge resets it to NONE in ReceiveData.
		MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.HUNTING;
		BattleHandle.m_targetId = playerId;
		Send(HUNTING_MSG.CHALLENGE, playerId);
	}

	//使用血瓶
	public void Hunting_AddHealth_Event(int index)
	{
		Send(HUNTING_MSG.ADD_HEALTH);
	}

	//原地复活（死亡提示确认）
	public void Hunting_Reborn_Event()
	{
		Send(HUNTING_MSG.REBORN);
	}

	//退出仙人遗宝
	public void Hunting_Exit_Event(int index)
	{
		Send(HUNTING_MSG.EXIT);
		// Reset on leaving: the counters sent with the enter reply are read before it is handled.
		m_GameSocket.m_huntingMessage.Clear();
		m_bInHunting = false;
		Hunting_Close_Event(0);
	}

	public void Hunting_Close_Event(int index)
	{
		if (m_HuntingWindow != null)
		{
			LoadResources.DestoryObject(m_HuntingWindow);
			m_HuntingWindow = null;
		}
		m_nPlayerRows = 0;
	}

	private void Send(HUNTING_MSG sub)
	{
		// Header only: the sub-command alone picks the request.
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)GAMEMAINCMD.HUNTING_MSG, (int)sub);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	private void Send(HUNTING_MSG sub, int id)
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)GAMEMAINCMD.HUNTING_MSG, (int)sub);
		// The id is the int payload: a box npc id for COLLECT, a player id for CHALLENGE.
		m_GameSocket.m_SendCache.WriteInt(id);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	private void OpenHuntingWindow()
	{
		// Both the enter and the ready reply call this, and only the first call builds the panel.
		if (m_HuntingWindow != null)
		{
			return;
		}
		m_HuntingWindow = LoadResources.GetResourceObject("Windows/HuntingPanel", MainScript.GetAnchor.transform);
		m_HuntingWindow.transform.localPosition = new Vector3(0, 0, -1);
		// The end panel starts hidden; ShowEnd reveals it, and its close button removes the whole
		// window.
		m_HuntingWindow.transform.FindChild("EndPanel").gameObject.SetActive(false);
		UIGameButtonMessage.Set(m_HuntingWindow.transform.FindChild("ExitBt"), 0, "Hunting_Exit_Event");
		UIGameButtonMessage.Set(m_HuntingWindow.transform.FindChild("AddHealthBt"), 0, "Hunting_AddHealth_Event");
		UIGameButtonMessage.Set(m_HuntingWindow.transform.FindChild("EndPanel/CloseBt"), 0, "Hunting_Close_Event");
		ShowPeople();
		ShowReward();
		ShowTime();
	}

	private void ShowTime()
	{
		if (m_HuntingWindow == null)
		{
			return;
		}
		Transform t = m_HuntingWindow.transform;
		// The ready and collect overlays show only while their countdown is above zero.
		t.FindChild("Ready").gameObject.SetActive(m_nReadyTime > 0);
		t.FindChild("Ready/Time").GetComponent<UILabel>().text = m_nReadyTime.ToString();
		t.FindChild("LeftTime").GetComponent<UILabel>().text = TimeText(m_nLeftTime);
		t.FindChild("BoxLeftTime").GetComponent<UILabel>().text = TimeText(m_nBoxLeftTime);
		t.FindChild("Collect").gameObject.SetActive(m_nCollectTime > 0);
		t.FindChild("Collect/Time").GetComponent<UILabel>().text = m_nCollectTime.ToString();
	}

	// 125 seconds shows as "02:05".
	private string TimeText(int seconds)
	{
		// Minutes are not capped at 59; 3725 seconds shows as "62:05".
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}

	private void ShowPeople()
	{
		HuntingRefreshPeople node = m_GameSocket.m_huntingMessage.m_refreshPeople;
		m_HuntingWindow.transform.FindChild("BWNum").GetComponent<UILabel>().text = node.nBWNum.ToString();
		m_HuntingWindow.transform.FindChild("LiveNum").GetComponent<UILabel>().text = node.sLiveNum.ToString();
	}

	private void ShowReward()
	{
		HuntingRefreshReward node = m_GameSocket.m_huntingMessage.m_refreshReward;
		m_HuntingWindow.transform.FindChild("Score").GetComponent<UILabel>().text = node.nScore.ToString();
		m_HuntingWindow.transform.FindChild("BoxNum").GetComponent<UILabel>().text = node.nBoxNum.ToString();
	}

	/// <summary>
	/// One row per player in the map, copied from the hidden row PlayerList/Item; a player in
	/// battle (state 1) cannot be challenged.
	/// </summary>
	private void ShowPlayers()
	{
		HuntingRefreshPlayer node = m_GameSocket.m_huntingMessage.m_refreshPlayer;
		Transform list = m_HuntingWindow.transform.FindChild("PlayerList");
		Transform item = list.FindChild("Item");
		for (int i = 0; i < node.playerList.Count; i++)
		{
			HuntingRefreshPlayer.ChallengePlayer player = node.playerList[i];
			// Rows are matched by position, so row i is refilled with whoever is i-th in the
			// latest list.
			Transform row = list.FindChild("Player" + i);
			if (row == null)
			{
				row = (Instantiate(item.gameObject) as GameObject).transform;
				row.name = "Player" + i;
				row.parent = list;
				row.localScale = Vector3.one;
				// The position is set only on creation because a row's index never changes.
				row.localPosition = new Vector3(0, -40 * i, -1);
			}
			row.gameObject.SetActive(true);
			// sJob is shifted down by one before it is looked up, so job 1 uses head index 0.
			row.FindChild("Head").GetComponent<UISprite>().spriteName = StaticTool.JobToHeadName(player.sJob - 1);
			row.FindChild("Name").GetComponent<UILabel>().text = player.strName;
			row.FindChild("Level").GetComponent<UILabel>().text = "Lv." + player.sLevel;
			Transform btn = row.FindChild("ChallengeBt");
			UIGameButtonMessage.Set(btn, player.nID, "Hunting_Challenge_Event");
			// Any state other than 0 disables the challenge button.
			btn.GetComponent<BoxCollider>().enabled = (player.bState == 0);
		}
		// Rows of players who have left are hidden.
		for (int i = node.playerList.Count; i < m_nPlayerRows; i++)
		{
			list.FindChild("Player" + i).gameObject.SetActive(false);
		}
		// For example, with 5 rows built and 3 players listed, rows 3 and 4 are hidden and the
		// count stays 5; a later list of 5 turns them back on in the first loop.
		m_nPlayerRows = Mathf.Max(m_nPlayerRows, node.playerList.Count);
	}

	private void ShowEnd()
	{
		HuntingEnd node = m_GameSocket.m_huntingMessage.m_endNode;
		Transform end = m_HuntingWindow.transform.FindChild("EndPanel");
		end.gameObject.SetActive(true);
		end.FindChild("Reward").GetComponent<UILabel>().text = node.nRewardAll.ToString();
		end.FindChild("PeopleNum").GetComponent<UILabel>().text = node.nPeopleNum.ToString();
		end.FindChild("Score").GetComponent<UILabel>().text = node.nScore.ToString();
		end.FindChild("BoxNum").GetComponent<UILabel>().text = node.nBoxNum.ToString();
	}

	private void ShowTip(string str)
	{
		MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(str, new Vector3(0, 0, -0.1f));
	}

	/// <summary>
	/// Results follow the enter reply: 1 is success.
	/// </summary>
	public void ReceiveData(ReceiveState state)
	{
		HuntingMessage msg = m_GameSocket.m_huntingMessage;
		GameRoleInfoHandle roleHandle = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>();
		switch (state)
		{
			case ReceiveState.HuntingEnter:
				m_bInHunting = true;
				OpenHuntingWindow();
				break;
			case ReceiveState.HuntingReady:
				m_nReadyTime = msg.m_readyNode.sCountDownTime;
				// If the panel already exists, this returns without redrawing, so ShowTime follows
				// to show the new countdown.
				OpenHuntingWindow();
				ShowTime();
				break;
			case ReceiveState.HuntingRefreshTime:
				// The ready countdown is read from the ready node again, so it holds the value of
				// the last ready reply.
				m_nReadyTime = msg.m_readyNode.sCountDownTime;
				m_nLeftTime = msg.m_refreshTime.sLeftTime;
				m_nBoxLeftTime = msg.m_refreshTime.sBoxLeftTime;
				ShowTime();
				break;
			case ReceiveState.HuntingRefreshPeople:
				// Before the panel exists, these refreshes are only stored; OpenHuntingWindow
				// draws the people and reward nodes when it builds, but not the player list.
				if (m_HuntingWindow != null) ShowPeople();
				break;
			case ReceiveState.HuntingRefreshReward:
				if (m_HuntingWindow != null) ShowReward();
				break;
			case ReceiveState.HuntingRefreshPlayer:
				if (m_HuntingWindow != null) ShowPlayers();
				break;
			case ReceiveState.HuntingCollect:
				m_nCollectTime = msg.m_collectNode.sLeftTime;
				ShowTime();
				break;
			case ReceiveState.HuntingPickBox:
				// Picking a box ends the collect countdown; sResult 1 means this player got the
				// box.
				m_nCollectTime = 0;
				m_nBoxLeftTime = msg.m_pickBoxNode.sLeftTime;
				ShowTip(msg.m_pickBoxNode.sResult == 1 ? "获得宝箱" : "宝箱已被他人拾取");
				ShowTime();
				break;
			case ReceiveState.HuntingAddHealth:
				ShowTip(msg.m_addHealthNode.sResult == 1 ? "血量已恢复" : "血瓶不足");
				break;
			case ReceiveState.HuntingChallenge:
				// Any result other than 1 means the challenge was refused.
				if (msg.m_challengeNode.sResult != 1)
				{
					MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.NONE;
					ShowTip("对方暂时无法挑战");
				}
				break;
			case ReceiveState.HuntingDeadTips:
				// Choosing yes calls Hunting_Reborn_Event by its name.
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("你已阵亡，是否使用替身娃娃原地复活？（剩余" + msg.m_deadTips.sToyNum + "个）", "Hunting_Reborn_Event", false);
				break;
			case ReceiveState.HuntingEnd:
				// The flag is cleared, but the panel stays open so the end result can be shown.
				m_bInHunting = false;
				if (m_HuntingWindow != null) ShowEnd();
				break;
			case ReceiveState.HuntingAddBox:
				roleHandle.HuntingAddBox();
				break;
			case ReceiveState.HuntingDeleteBox:
				roleHandle.HuntingDeleteBox();
				break;
		}
	}
}
