using UnityEngine;
using System.Collections;

/// <summary>
/// The daily activity window: the activity list with finished counts, the active points and their
/// four reward boxes, the popup for a newly opened activity, entering each activity, and the
/// "not enough ..." tips other windows share.
/// </summary>
public class UIGameDailyHandle : MonoBehaviour
{
	public enum LackType
	{
		BW,		//黑白令
		SLIVER,	//金币
		GOLD,	//钻石
	}

	// Daily table ids of the activities the window starts.
	const int DAY_BLACKANDWHITE = 1;
	const int DAY_WORLDBOSS = 2;
	const int DAY_SHIP = 3;
	const int DAY_KNIFE = 4;
	const int DAY_HUANGJINWU = 5;
	const int DAY_JIANGHU = 6;
	const int DAY_HUNTING = 7;
	const int DAY_MAGIC = 8;
	const int DAY_WANTED = 9;
	const int DAY_HOLE = 10;
	const int DAY_HUASHAN = 11;
	const int DAY_ONLINE = 12;
	const int DAY_SECRET = 13;
	const int WORLDBOSS_ID = 1054001;
	const int REW_BOX_NUM = 4;

	public GameSocket m_GameSocket;
	private GameObject m_DailyWindow = null;		//日常活动界面
	private GameObject m_DayActionWindow = null;	//新玩法开启界面
	private GameObject m_LackTipsWindow = null;		//资源不足提示
	private int m_nChooseId = 0;					//当前选中的活动

	void Start()
	{
		m_GameSocket = MainScript.m_GameSocket;
	}

	/// <summary>
	/// Asks for the daily info; the window is built when it arrives, with activity index chosen
	/// (0 chooses the first in the list).
	/// </summary>
	public void OpenDailyWindow(int index)
	{
		StopMove();
		m_nChooseId = index;
		MainScript.GetAnchor.GetComponent<DailyHandle>().SendOpenDaily();
	}

	private void ShowDailyWindow()
	{
		if (m_DailyWindow == null)
		{
			m_DailyWindow = LoadResources.GetResourceObject("Windows/DayPanel/DayPanel", MainScript.GetAnchor.transform);
			m_DailyWindow.transform.localPosition = new Vector3(0, 0, -10);
			UIGameButtonMessage.Set(m_DailyWindow.transform.FindChild("CloseBt"), 0, "Day_CloseBt_Event");
		}
		MainScript.SetCurOpenUI(m_DailyWindow);
		DailyInfoNode node = m_GameSocket.m_dailyMessage.dailyinfo;
		m_DailyWindow.transform.FindChild("ActivePin").GetComponent<UILabel>().text = node.activePin.ToString();
		Transform list = m_DailyWindow.transform.FindChild("DayList");
		GameObject itemRes = null;
		for (int i = 0; i < node.dailyLen; i++)
		{
			DailyInfoNode.DailyInfo info = node.dailyInfo[i];
			if (!MainScript.GetDataBase.daily.ContainsKey(info.id))
			{
				Debug.LogWarning("daily 表中找不到id ： " + info.id);
				continue;
			}
			BaseDailyTemplate daily = MainScript.GetDataBase.daily[info.id];
			// Rows are kept by name, so a refresh updates them in place.
			Transform row = list.FindChild("Day" + info.id);
			if (row == null)
			{
				if (itemRes == null)
				{
					itemRes = Resources.Load("Windows/DayPanel/DayItem") as GameObject;
				}
				row = (Instantiate(itemRes) as GameObject).transform;
				row.name = "Day" + info.id;
				row.parent = list;
				row.localScale = Vector3.one;
			}
			row.localPosition = new Vector3(0, -90 * i, -1);
			row.FindChild("Icon").GetComponent<UISprite>().spriteName = daily.m_strIcon;
			row.FindChild("Name").GetComponent<UILabel>().text = daily.m_strName;
			row.FindChild("Num").GetComponent<UILabel>().text = info.finishNum + "/" + info.maxNum;
			UIGameButtonMessage.Set(row, info.id, "Day_Choose_Event");
			// Only an open activity (state 1) can be entered.
			Transform enter = row.FindChild("EnterBt");
			UIGameButtonMessage.Set(enter, info.id, "Day_EnterBt_Event");
			enter.GetComponent<BoxCollider>().enabled = (info.state == 1);
			enter.FindChild("Background").GetComponent<UISprite>().spriteName = (info.state == 1) ? "btn_01" : "btn_02";
		}
		ShowRewBox();
		if (m_nChooseId == 0 && node.dailyLen > 0)
		{
			m_nChooseId = node.dailyInfo[0].id;
		}
		Day_Choose_Event(m_nChooseId);
	}

	/// <summary>
	/// Box i can be opened while rewList[i] is 1; its button sends the box number (1 to 4).
	/// </summary>
	private void ShowRewBox()
	{
		if (m_DailyWindow == null)
		{
			return;
		}
		byte[] rewList = m_GameSocket.m_dailyMessage.dailyinfo.rewList;
		for (int i = 0; i < REW_BOX_NUM; i++)
		{
			Transform box = m_DailyWindow.transform.FindChild("RewBox" + i);
			UIGameButtonMessage.Set(box, i + 1, "Day_GetRewBt_Event");
			box.GetComponent<BoxCollider>().enabled = (rewList[i] == 1);
			box.FindChild("Effect").gameObject.SetActive(rewList[i] == 1);
		}
	}

	//选中某个活动，显示说明
	public void Day_Choose_Event(int id)
	{
		if (m_DailyWindow == null || !MainScript.GetDataBase.daily.ContainsKey(id))
		{
			return;
		}
		m_nChooseId = id;
		m_DailyWindow.transform.FindChild("Des").GetComponent<UILabel>().text = ConversionState.GetTextWithNewLine(MainScript.GetDataBase.daily[id].m_strDes);
		DailyInfoNode node = m_GameSocket.m_dailyMessage.dailyinfo;
		Transform list = m_DailyWindow.transform.FindChild("DayList");
		for (int i = 0; i < node.dailyLen; i++)
		{
			Transform row = list.FindChild("Day" + node.dailyInfo[i].id);
			if (row != null)
			{
				row.FindChild("Select").gameObject.SetActive(node.dailyInfo[i].id == id);
			}
		}
	}

	//领取活跃度宝箱
	public void Day_GetRewBt_Event(int index)
	{
		MainScript.GetAnchor.GetComponent<DailyHandle>().SendGetRew(index);
	}

	public void Day_CloseBt_Event(int index)
	{
		if (m_DailyWindow != null)
		{
			LoadResources.DestoryObject(m_DailyWindow);
			m_DailyWindow = null;
		}
		m_nChooseId = 0;
	}

	/// <summary>
	/// Enters the activity with this daily id; battles of the JiangHu challenge and the hole
	/// adventure come back here to reopen their window.
	/// </summary>
	public void Day_EnterBt_Event(int index)
	{
		Day_CloseBt_Event(0);
		DayAction_Close_Event(0);
		StopMove();
		GameObject anchor = MainScript.GetAnchor;
		switch (index)
		{
			case DAY_BLACKANDWHITE:
				anchor.GetComponent<UIBlackAndWhite>().LoadBlackAndWhite();
				anchor.GetComponent<BlackAndWhiteHandle>().SendBlackAndWhiteInto();
				break;
			case DAY_WORLDBOSS:
				anchor.GetComponent<WorldBossHandle>().SendWorldBossInto(WORLDBOSS_ID);
				break;
			case DAY_SHIP:
				anchor.GetComponent<UIShipGame>().ShipCarry_OpenHandler();
				break;
			case DAY_KNIFE:
				anchor.GetComponent<UIDailyKnifeHandle>().OpenKnifeWindow();
				break;
			case DAY_HUANGJINWU:
				anchor.GetComponent<UIDailyHuangjinwuHandle>().OpenHuangjinwuWindow();
				break;
			case DAY_JIANGHU:
				// The challenge's handle leaves the anchor with its window (JiangHuChallenge_Close_Event); a new one opens it again.
				if (anchor.GetComponent<JiangHuChallengeHandle>() == null)
					anchor.AddComponent<JiangHuChallengeHandle>();
				anchor.GetComponent<JiangHuChallengeHandle>().JiangHuInitRequest();
				break;
			case DAY_HUNTING:
				anchor.GetComponent<UIHuntingHandle>().SendEnterHunting();
				break;
			case DAY_MAGIC:
				anchor.GetComponent<UIMagic>().Main_Open();
				break;
			case DAY_WANTED:
				anchor.GetComponent<UITask>().OpenWantedWindow();
				break;
			case DAY_HOLE:
				anchor.GetComponent<HoleAdventureHandle>().HoldAdventure_Open_Event();
				break;
			case DAY_HUASHAN:
				anchor.GetComponent<UIHuaShan>().HuaShan_OpenHandler();
				break;
			case DAY_ONLINE:
				anchor.GetComponent<UIOnline>().OpenOnlineWindow();
				break;
			case DAY_SECRET:
				anchor.GetComponent<Secrethandle>().OpenSecretEvent();
				break;
			default:
				Debug.LogWarning("未知的日常活动:" + index);
				break;
		}
	}

	/// <summary>
	/// Popup for the activity the server has just opened (DailyMessage.newDailyID).
	/// </summary>
	public void OpenDayActionWindow()
	{
		int id = m_GameSocket.m_dailyMessage.newDailyID;
		if (!MainScript.GetDataBase.daily.ContainsKey(id))
		{
			Debug.LogWarning("daily 表中找不到id ： " + id);
			return;
		}
		BaseDailyTemplate daily = MainScript.GetDataBase.daily[id];
		if (m_DayActionWindow == null)
		{
			m_DayActionWindow = LoadResources.GetResourceObject("Windows/DayPanel/DayActionPanel", MainScript.GetAnchor.transform);
			m_DayActionWindow.transform.localPosition = new Vector3(0, 0, -50);
		}
		m_DayActionWindow.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = daily.m_strIcon;
		m_DayActionWindow.transform.FindChild("Name").GetComponent<UILabel>().text = daily.m_strName;
		m_DayActionWindow.transform.FindChild("Des").GetComponent<UILabel>().text = ConversionState.GetTextWithNewLine(daily.m_strDes);
		UIGameButtonMessage.Set(m_DayActionWindow.transform.FindChild("EnterBt"), id, "Day_EnterBt_Event");
		UIGameButtonMessage.Set(m_DayActionWindow.transform.FindChild("CloseBt"), 0, "DayAction_Close_Event");
	}

	public void DayAction_Close_Event(int index)
	{
		if (m_DayActionWindow != null)
		{
			LoadResources.DestoryObject(m_DayActionWindow);
			m_DayActionWindow = null;
		}
	}

	/// <summary>
	/// A limited-time activity was switched on or off (BlackAndWhiteMessage.m_DailyOn): its main
	/// interface button DailyOn&lt;type&gt; shows while it is on and opens the daily window at it.
	/// </summary>
	public IEnumerator DailyOn_Event()
	{
		DailyOnNode node = m_GameSocket.m_BlackAndWhiteMessage.m_DailyOn;
		int type = node.type;
		bool isOn = (node.state == 1);
		UIGameMainInterfaceHandle main = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>();
		// Waits for the main window, which may not be built yet after a scene change.
		while (main != null && main.m_MainWindow == null)
		{
			yield return new WaitForSeconds(0.2f);
		}
		if (main == null)
		{
			yield break;
		}
		Transform btn = main.m_MainWindow.transform.FindChild("M_TopRight/DailyOn" + type);
		if (btn == null)
		{
			yield break;
		}
		btn.gameObject.SetActive(isOn);
		UIGameButtonMessage.Set(btn, type, "Main_DayBt_Event");
	}

	/// <summary>
	/// Tells the player something is lacking, on top of the window parent; the go button leads to
	/// where it is got: top-up for diamonds, the gold house for silver, the arena for BW tokens.
	/// </summary>
	public void LackTips(string strInfo, LackType type, Transform parent)
	{
		if (m_LackTipsWindow == null)
		{
			m_LackTipsWindow = LoadResources.GetResourceObject("Windows/TipPanel/LackTipPanel", parent);
		}
		m_LackTipsWindow.transform.localPosition = new Vector3(0, 0, -50);
		m_LackTipsWindow.transform.FindChild("Label").GetComponent<UILabel>().text = strInfo;
		UIGameButtonMessage.Set(m_LackTipsWindow.transform.FindChild("GoBt"), (int)type, "LackTips_Go_Event");
		UIGameButtonMessage.Set(m_LackTipsWindow.transform.FindChild("CloseBt"), 0, "LackTips_Close_Event");
	}

	public void LackTips_Go_Event(int type)
	{
		LackTips_Close_Event(0);
		switch ((LackType)type)
		{
			case LackType.GOLD:
				MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
				break;
			case LackType.SLIVER:
				Day_EnterBt_Event(DAY_HUANGJINWU);
				break;
			case LackType.BW:
				Day_EnterBt_Event(DAY_BLACKANDWHITE);
				break;
		}
	}

	public void LackTips_Close_Event(int index)
	{
		if (m_LackTipsWindow != null)
		{
			LoadResources.DestoryObject(m_LackTipsWindow);
			m_LackTipsWindow = null;
		}
	}

	/// <summary>
	/// Shows the tip a message left in DailyMessage.tips.
	/// </summary>
	public void TipsHandle()
	{
		Tips tips = m_GameSocket.m_dailyMessage.tips;
		if (tips.tipsType == Tips.TipsType.GoldLack)
		{
			LackTips(tips.tipsStr, LackType.GOLD, MainScript.GetAnchor.transform);
		}
		else
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(tips.tipsStr, new Vector3(0, 0, -0.1f));
		}
	}

	/// <summary>
	/// Stops the player's own role where it stands and tells the server.
	/// </summary>
	public void StopMove()
	{
		Role play = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().play;
		if (play == null)
		{
			return;
		}
		Vector3 pos = play.transform.position;
		play.StartMove(pos);
		MainScript.GetAnchor.GetComponent<GameSceneHandle>().SendRoleMove(pos, play.m_nscencID);
	}

	public void ReceiveData(ReceiveState state)
	{
		switch (state)
		{
			case ReceiveState.DailyInfo:
				ShowDailyWindow();
				break;
			case ReceiveState.DailyGetRew:
				ShowRewBox();
				break;
			case ReceiveState.DailyUp:
				// A finished count changed: an open window asks for the list again.
				if (m_DailyWindow != null)
				{
					MainScript.GetAnchor.GetComponent<DailyHandle>().SendOpenDaily();
				}
				break;
			case ReceiveState.HuangjinwuData:
				MainScript.GetAnchor.GetComponent<UIDailyHuangjinwuHandle>().ShowHuangjinwuData();
				break;
			case ReceiveState.HuangjinwuUse:
				MainScript.GetAnchor.GetComponent<UIDailyHuangjinwuHandle>().ShowUseData();
				break;
		}
	}
}
