/*
 * Runs a timed knife-throwing minigame and its window on top of a socket request/reply protocol.
 * Outgoing requests are sent to the server, and replies come back through ReceiveData, which reads
 * the matching node on m_GameSocket.m_knifeMessage and updates cached counters and which controls
 * are visible. While a round runs, two coroutine chains restart themselves: UpdateTime counts down
 * once a second and sends a save packet each tick, and MonsterLaw spawns a monster head every 1.2
 * s into a ring of ten reused slots. Each click throws the knife toward the raycast hit through
 * rotation and position tweens, and the knife count is mirrored into the static
 * KnifeDamageSystem.m_knifeReward that SendSaveData serialises. When time or knives run out,
 * GameOver stops every coroutine and shows the claim button, and claiming blocks a new start for
 * one second.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Client;

//小李飞刀
public class UIDailyKnifeHandle : MonoBehaviour {
	/// <summary>
	/// Sound keys passed to MusicManager: the shot is played as a one-off effect on each launch,
	/// and the background track loops while a round is running.
	/// </summary>
	private static string MUSIC_KNIFE_SHOT = "sound_50003";
	private static string MUSIC_KNIFE_BG = "music_10013";

	/// <summary>
	/// Taken from MainScript in Start and used for both sides of the protocol: reading the last
	/// reply nodes and building outgoing packets in m_SendCache.
	/// </summary>
	public GameSocket m_GameSocket = null;
	public Camera m_UICamera = null;
	/// <summary>
	/// Ten slot objects HeadInfo0..HeadInfo9, bound by SetUIpreInfo and reused in turn by
	/// InitMonster.
	/// </summary>
	private GameObject[] m_gMonsterList = null;			//怪物预设
	/// <summary>
	/// Template table of eleven monster kinds built in Start. RandomMonsterID picks indices 0-6 for
	/// normal spawns, and the boss table m_dRandom picks 7-10.
	/// </summary>
	private MonsterProperties[] m_mTotalMonster = null;	//怪物队列总表
    /// <summary>
    /// Live records for the ten slots, indexed in parallel with m_gMonsterList. Each spawn replaces
    /// its slot's record with a copy of a template. Because the array is static, other classes can
    /// read it without a reference to this component.
    /// </summary>
    public static  MonsterProperties[] m_mInitMonster = new MonsterProperties[10];	//初始化怪物队列
	private UILabel m_uSilver = null;					//银币
	private UILabel m_uExperience = null;				//经验
	private UILabel m_uSiamSpoonCount = null;			//暹罗汤匙
	private UILabel m_uWankedCount = null;				//通缉令数量
	private UILabel m_uTime = null;						//倒计时显示
	private UILabel m_uCount = null;					//增加次数显示
	private UILabel m_uKnifeNum = null;					//发射小李飞刀剩余数量
	private UISprite m_uSpriteKnife = null;
	/// <summary>
	/// Overwritten from the server on open and on start. Setting it to 0 makes the next UpdateTime
	/// tick end the round.
	/// </summary>
	private int m_nCountdownTime = 180;					//倒计时剩余时间
	private int nSpeed = 0;								//刀的移动速度
	private int nFrequency = 0;							//怪物出现频率
	/// <summary>
	/// Rounds the server still allows. It decides whether the start button or the add-count
	/// controls are shown.
	/// </summary>
	private int m_nUseCount = 0;						//剩余使用次数
	private int m_nSilver = 0;							//银币数量
	private int m_nExperience = 0;						//经验
	private int m_nSiamSpoonCount = 0;					//暹罗汤匙数量
	private int m_nWantedCount = 0;						//通缉令数量
	private int m_nKnifeNum = 0;						//小李飞刀个数
	private int m_nAddCount = 0;

	/// <summary>
	/// Gates StartKnife_Request. It turns false when a round ends and when a reward claim is sent,
	/// and SetStartGame turns it back on one second after a claim.
	/// </summary>
	private bool m_bCanStart = true;					//小李飞刀开始

	/// <summary>
	/// Read by ClickTipButton to decide what its yes button does.
	/// </summary>
	public enum M_ETIPTYPE {
		NONE = 0,
		NOT_ENOUGH,
		ENOUGH,
	}
	public M_ETIPTYPE m_eTipType = M_ETIPTYPE.NONE;
	
	private GameObject m_gKnifeWindow = null;				//小李飞刀UI

	/// <summary>
	/// Boss table from a roll of 0-9 to a template index. Template 7 gets three keys in ten, 8 gets
	/// two, 9 gets three and 10 gets two.
	/// </summary>
	private Dictionary<int,int> m_dRandom = new Dictionary<int, int>();
	/// <summary>
	/// Four spawn rows, picked by Random.Range(0,4). Even indices start at x=600 and odd ones at
	/// x=-600, and each monster travels to the mirrored x.
	/// </summary>
	private Vector3[] m_vMonsterPos = new Vector3[]{
		new Vector3(600.0f, 230.0f, -2.0f),
		new Vector3(-600.0f, 118.0f, -2.0f),
		new Vector3(600.0f, 8.0f, -2.0f),
		new Vector3(-600.0f, -100.0f, -2.0f),
	};

	void Start () {
		m_GameSocket = MainScript.m_GameSocket;
		
		//寻找UI根结点
		m_UICamera = GameObject.Find("System/UICamera").GetComponent<Camera>();
		
		//初始化怪物队列
		m_mTotalMonster = new MonsterProperties[11];
		// In every template nHP equals nCurHp, so each spawn starts at full health. nElapsedTime
		// becomes the crossing tween's duration in seconds, and nRewardsNum rises with the index
		// from 1 to 11.
		m_mTotalMonster[0] = new MonsterProperties();
		m_mTotalMonster[0].nHP = 1;
		m_mTotalMonster[0].nCurHp = 1;
		m_mTotalMonster[0].sIconName = "mst_00";
		m_mTotalMonster[0].nElapsedTime = 5;
		m_mTotalMonster[0].nRewardsNum = 1;
		
		m_mTotalMonster[1] = new MonsterProperties();
		m_mTotalMonster[1].nHP = 1;
		m_mTotalMonster[1].nCurHp = 1;
		m_mTotalMonster[1].sIconName = "mst_03_he_bai";
		m_mTotalMonster[1].nRewardsNum = 2;
		m_mTotalMonster[1].nElapsedTime = 7;
		
		m_mTotalMonster[2] = new MonsterProperties();
		m_mTotalMonster[2].nHP = 2;
		m_mTotalMonster[2].nCurHp = 2;
		m_mTotalMonster[2].sIconName = "mst_04_he_lan";
		m_mTotalMonster[2].nRewardsNum = 3;
		m_mTotalMonster[2].nElapsedTime = 5;
		
		m_mTotalMonster[3] = new MonsterProperties();
		m_mTotalMonster[3].nHP = 1;
		m_mTotalMonster[3].nCurHp = 1;
		m_mTotalMonster[3].sIconName = "mst_08_Head";
		m_mTotalMonster[3].nRewardsNum = 4;
		m_mTotalMonster[3].nElapsedTime = 7;
		
		m_mTotalMonster[4] = new MonsterProperties();
		m_mTotalMonster[4].nHP = 2;
		m_mTotalMonster[4].nCurHp = 2;
		m_mTotalMonster[4].sIconName = "mst_07_Head";
		m_mTotalMonster[4].nRewardsNum = 5;
		m_mTotalMonster[4].nElapsedTime = 5;
		
		m_mTotalMonster[5] = new MonsterProperties();
		m_mTotalMonster[5].nHP = 3;
		m_mTotalMonster[5].nCurHp = 3;
		m_mTotalMonster[5].sIconName = "mst_10_head";
		m_mTotalMonster[5].nRewardsNum = 6;
		m_mTotalMonster[5].nElapsedTime = 7;
		
		m_mTotalMonster[6] = new MonsterProperties();
		m_mTotalMonster[6].nHP = 3;
		m_mTotalMonster[6].nCurHp = 3;
		m_mTotalMonster[6].sIconName = "mst_09_Head";
		m_mTotalMonster[6].nRewardsNum = 7;
		m_mTotalMonster[6].nElapsedTime = 5;
		
		m_mTotalMonster[7] = new MonsterProperties();
		m_mTotalMonster[7].nHP = 3;
		m_mTotalMonster[7].nCurHp = 3;
		m_mTotalMonster[7].sIconName = "mst_01_Head";
		m_mTotalMonster[7].nRewardsNum = 8;
		m_mTotalMonster[7].nElapsedTime = 9;
		
		m_mTotalMonster[8] = new MonsterProperties();
		m_mTotalMonster[8].nHP = 3;
		m_mTotalMonster[8].nCurHp = 3;
		m_mTotalMonster[8].sIconName = "mst_01_Head";
		m_mTotalMonster[8].nRewardsNum = 9;
		m_mTotalMonster[8].nElapsedTime = 9;
		
		m_mTotalMonster[9] = new MonsterProperties();
		m_mTotalMonster[9].nHP = 3;
		m_mTotalMonster[9].nCurHp = 3;
		m_mTotalMonster[9].nElapsedTime = 9;
		m_mTotalMonster[9].sIconName = "mst_02_Head";
		m_mTotalMonster[9].nRewardsNum = 10;
		
		m_mTotalMonster[10] = new MonsterProperties();
		m_mTotalMonster[10].nHP = 3;
		m_mTotalMonster[10].nCurHp = 3;
		m_mTotalMonster[10].sIconName = "mst_02_Head";
		m_mTotalMonster[10].nRewardsNum = 11;
		m_mTotalMonster[10].nElapsedTime = 9;



		// Keys 0-9 must all be present, because InitMonster looks up Random.Range(0,10) directly
		// and a missing key would throw KeyNotFoundException.
		m_dRandom.Add(0, 7);
		m_dRandom.Add(1, 7);
		m_dRandom.Add(2, 7);
		m_dRandom.Add(3, 8);
		m_dRandom.Add(4, 8);
		m_dRandom.Add(5, 9);
		m_dRandom.Add(6, 9);
		m_dRandom.Add(7, 9);
		m_dRandom.Add(8, 10);
		m_dRandom.Add(9, 10);
	}

	private int[] m_nVipAddCount = new int[]{0, 0, 0, 0, 0, 1, 2, 3, 4, 5, 6};

	private Vector3 dir = Vector3.zero, m_vKnifeDir = Vector3.zero;

	private float speed;
	/// <summary>
	/// Spawn tick counter for MonsterLaw. Every 30th tick spawns a boss, and the counter wraps to 0
	/// once it reaches nTotalTime.
	/// </summary>
	private int nCurTime = 0;
	private int nMonsterCount = 0;
	private int nTotalTime = 180;
	
	/// <summary>
	/// Set by CloseKnifeUI_Event. Both coroutine chains check it and stop rescheduling themselves,
	/// and OpenKnifeUI_Event clears it.
	/// </summary>
	private bool m_bClose = false;
	
	/// <summary>
	/// Ensures only one UpdateTime chain runs. It is cleared when the countdown ends and on every
	/// open.
	/// </summary>
	private bool m_bTime = false;

	public bool m_IsOpen = false;

	/// <summary>
	/// Keeps m_IsOpen in step with the window: once CloseKnifeUI_Event destroys it, the flag drops
	/// to false on the next frame.
	/// </summary>
	void Update()
	{
		if(m_gKnifeWindow == null)
		{
			m_IsOpen = false;
		}
	}

	/// <summary>
	/// Becomes false once the user ticks the purchase prompt's checkbox, after which
	/// AddCountKnife_Request buys without asking.
	/// </summary>
	private bool showBuyKnifeTip = true;

	// 是否显示了购买小李飞刀的提示框

	public void OpenKnifeWindow(){
		// Only sends the open request. The window is built when the reply arrives, through
		// ReceiveData and OpenKnifeUI_Event.
		Debug.Log("打开小李飞刀界面");
		SendOpenWindow();
	}


	//设置初始值
	private void SetUIpreInfo()
	{
		// Requires m_gKnifeWindow to be loaded. It runs on every open, so the references point at
		// the current window instance after a destroy and reload.
		m_uSilver = GetGameUILabel("BottomPanel/KnifeSilver");
		m_uExperience = GetGameUILabel("BottomPanel/KnifeExp");
		m_uSiamSpoonCount = GetGameUILabel("BottomPanel/KnifeSub");
		m_uWankedCount = GetGameUILabel("BottomPanel/KnifeWarrant");
		m_uCount = GetGameUILabel("KnifeAddNm");
		m_uTime = GetGameUILabel("KnifeTime");
		
		m_uKnifeNum = GetGameUILabel("BottomPanel/KnifeStartLaunchButton/KnifeNum");
		m_uSpriteKnife = GetGameUISprite("Knife");

		// Expects exactly ten children named HeadInfo0..HeadInfo9. A missing child makes the
		// .gameObject access throw NullReferenceException.
		Transform trans = m_gKnifeWindow.transform.FindChild("KnifeHeadList");
		m_gMonsterList = new GameObject[10];
		for(int i=0; i<10; i++)
		{
			m_gMonsterList[i] = trans.FindChild("HeadInfo" + (i)).gameObject;
		}
	}

	//获取ui标签
	private UILabel GetGameUILabel(string sPath)
	{
		// A missing path only logs a warning and returns null, so the label calls in UpdateInfo
		// would then throw.
		Transform trans = m_gKnifeWindow.transform.FindChild(sPath);
		if(trans == null)
		{
			Debug.LogWarning("spath:"+sPath);
			return null;
		}
		UILabel uLabel = m_gKnifeWindow.transform.FindChild(sPath).GetComponent<UILabel>();
		if(uLabel == null)
		{
			Debug.LogError("find Game uilabel error path ==" + sPath);
		}
		return uLabel;
	}
	//获取Ui精灵
	private UISprite GetGameUISprite(string sPath)
	{
		// Unlike GetGameUILabel, a missing path is not checked here, and the GetComponent call
		// throws NullReferenceException.
		UISprite uSprite = m_gKnifeWindow.transform.FindChild(sPath).GetComponent<UISprite>();
		if(uSprite == null)
		{
			Debug.LogError("find uisprite is null path ==" + sPath);
		}
		return uSprite;
	}

	//事件 打开小李飞刀
	public void OpenKnifeUI_Event()
	{
		// The panel is loaded once under MainScript's anchor and reused until CloseKnifeUI_Event
		// destroys it.
		if(m_gKnifeWindow == null)
		{
			m_gKnifeWindow = LoadResources.GetResourceObject("Windows/DayPanel/KnifePanel",MainScript.GetAnchor.transform);
			m_gKnifeWindow.transform.localPosition = new  Vector3(0.0f, 0.0f, -10.0f);
		}
		m_IsOpen = true;

		//记录该UI为当前打开
		MainScript.SetCurOpenUI(m_gKnifeWindow);

		//重置状态，小李飞刀允许开始
		m_bCanStart = true;
		// These flags are cleared because a previous close set m_bClose, which would otherwise
		// stop the new coroutines on their first check.
		m_bClose = false;
		m_bTime = false;
		//初始化UI控件
		SetUIpreInfo();
		m_gKnifeWindow.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
		m_gKnifeWindow.gameObject.SetActive(true);
		// Reads the last open reply. sType 1 aborts. sGameState is handled as 0 for not started
		// (start button shown), 1 for a round in progress (resumed below) and 2 for finished
		// (GameOver shows the claim button).
		KnifeManNode node = m_GameSocket.m_knifeMessage.m_knifeManNode;
		Debug.Log("type:" + node.sType + "time:" + node.sTimeLength + "num:" + node.sKnivesCount + " 可使用次数:" + node.sUseCount + " state:" + node.sGameState + " addcount:"+node.sAddCount);
		if(node.sType == 1)
		{
			Debug.LogError("游戏出错");
			return;
		}
		
		m_nExperience = node.nExpReward;
		m_nUseCount = node.sUseCount;
		m_nSiamSpoonCount = node.sSiamSpoonCount;
		m_nSilver = node.nSilverReward;
		m_nWantedCount = node.sWantedCount;
		m_nKnifeNum= node.sKnivesCount;
		m_nCountdownTime = node.sTimeLength;
		
		// For a finished round, the knife count and time are zeroed, so the launch button refuses
		// throws and GameOver shows zeros.
		if(node.sGameState == 2)
		{
			m_nKnifeNum = 0;
			m_nCountdownTime = 0;
		}

		UpdateInfo();
		UpdateRestNumber();
		m_gKnifeWindow.transform.FindChild("KnifeAdd").gameObject.SetActive(true);
		
		// The add-count controls are hidden while rounds remain. ReceiveKnife_Event shows them
		// again once the rounds reach zero.
		if(m_nUseCount > 0)
		{
			m_gKnifeWindow.transform.FindChild("KnifeAdd").GetComponent<BoxCollider>().enabled = false;
			m_gKnifeWindow.transform.FindChild("KnifeAdd/KnifeAddButton").gameObject.SetActive(false);
			m_gKnifeWindow.transform.FindChild("KnifeAdd/KnifeAddword").gameObject.SetActive(false);
		}
		// Knife_Bg_1's collider stays off unless a round is running. The resume branch and
		// StartKnife_Event turn it back on.
		m_gKnifeWindow.transform.FindChild("Knife_Bg_1").GetComponent<BoxCollider>().enabled = false;
		m_gKnifeWindow.transform.FindChild("KnifeReceiveReward").gameObject.SetActive(false);
		m_gKnifeWindow.transform.FindChild("TipInfo").gameObject.SetActive(false);
		m_gKnifeWindow.transform.FindChild("word").gameObject.SetActive(false);

		// KnifeDamageSystem is attached to the knife sprite once, but its static reward record is
		// cleared on every open.
		if(m_uSpriteKnife.GetComponent<KnifeDamageSystem>()==null)
		{
			m_uSpriteKnife.gameObject.AddComponent <KnifeDamageSystem>();
		}
		KnifeDamageSystem.m_knifeReward.Clear();
		// On resume, the server's running totals are copied into the shared reward record, so the
		// per-second SendSaveData continues from them instead of from zero.
		if(node.sGameState == 1)
		{
			MainScript.GetAnchor.GetComponent<MusicManager>().Play(MUSIC_KNIFE_BG,true);
			m_gKnifeWindow.transform.FindChild("KnifeAdd").gameObject.SetActive(false);
			m_uTime.text = m_nCountdownTime.ToString();
			StartUpdateTime();
			m_uCount.text = m_nUseCount.ToString();
			m_uKnifeNum.text = m_nKnifeNum.ToString();
			KnifeDamageSystem.m_knifeReward.nKnivesCount = m_nKnifeNum;
			KnifeDamageSystem.m_knifeReward.nExpReward = m_nExperience;
			KnifeDamageSystem.m_knifeReward.nSiamSpoonCount = m_nSiamSpoonCount;
			KnifeDamageSystem.m_knifeReward.nSilverReward = m_nSilver;
			KnifeDamageSystem.m_knifeReward.nWantedCount = m_nWantedCount;
			KnifeDamageSystem.m_knifeReward.nBossNum = node.sBossNum;
			StartCoroutine(MonsterLaw());
			m_gKnifeWindow.transform.FindChild("Knife_Bg_1").GetComponent<BoxCollider>().enabled =true;
			m_uSpriteKnife.enabled = true;
		}
		else if(node.sGameState == 2)
		{
			GameOver();
		}

		// The start button appears only for state 0, and only when rounds remain. Otherwise the
		// "word" label is shown in its place.
		bool IsStart = node.sGameState == 0 ? true : false;
		m_gKnifeWindow.transform.FindChild("KnifeStartGame").gameObject.SetActive(IsStart);
		if(m_nUseCount > 0)
		{
			m_gKnifeWindow.transform.FindChild("word").gameObject.SetActive(false);
		}
		else
		{
			m_gKnifeWindow.transform.FindChild("KnifeStartGame").gameObject.SetActive(false);
			m_gKnifeWindow.transform.FindChild("word").gameObject.SetActive(true);
		}
	}

	//打开小李飞刀
	public void StartKnife_Request()
	{
		// Requests are dropped while m_bCanStart is false. That covers the time after a round ends
		// until one second after a claim is sent.
		if(m_bCanStart)
		{
			SendStartGame();
		}
	}

	//事件 增加小李飞刀使用次数
	public void AddCountKnife_Request()
	{
		// These VIP and cap checks run on the client before anything is sent. The server's own
		// refusal codes are handled in AddKnife_Event.
		int VipLevel = m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
		if(VipLevel < 5)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("VIP5才能增加次数",new Vector3(0.0f,0.0f,-0.5f));
			return ;
		}
		// Purchases already made, capped at 6. The first three cost 20 and the next three cost 30:
		// for example, a count of 2 shows 20 and a count of 3 shows 30.
		short nCount = m_GameSocket.m_knifeMessage.m_knifeManNode.sAddCount ;
		if(nCount == 6)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("增加次数已达上限",new Vector3(0.0f,0.0f,-0.5f));
			return ;
		}
		string tips = string.Empty;
		if(nCount >= 0 && nCount < 3)
		{
			tips = "是否花费[ffe600]20[-]钻石增加一次小李飞刀?";
		}
		else if(nCount >= 3 && nCount < 6)
		{
			tips = "是否花费[ffe600]30[-]钻石增加一次小李飞刀?";
		}
		// The string passed as the callback matches the name of the private method
		// Comfirm_AddCount below.
		if(showBuyKnifeTip)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow(tips, "Comfirm_AddCount", true);
		}
		else
		{
			//直接发送购买消息
			Comfirm_AddCount();
		}
	}
	private void Comfirm_AddCount()
	{
		// The prompt's checkbox state lives in a static flag. A ticked box turns off future
		// prompts, and the flag is reset so it does not carry over to other prompts.
		if(UIGamePromptHandle.m_ChooseTipWindow_checked)
		{
			showBuyKnifeTip = false;
		}
		UIGamePromptHandle.m_ChooseTipWindow_checked = false;
		SendAddCount();
	}
	
	//更新银币、经验、暹罗汤匙、通缉令
	public void UpdateInfo()
	{
		// Requires SetUIpreInfo to have bound the labels. It writes every cached counter,
		// including the knife count.
		m_uSilver.text = m_nSilver.ToString();
		m_uExperience.text = m_nExperience.ToString();
		m_uSiamSpoonCount.text = m_nSiamSpoonCount.ToString();
		m_uWankedCount.text = m_nWantedCount.ToString();
		m_uKnifeNum.text = m_nKnifeNum.ToString();
	}
	/// <summary>
	/// Only copies values into the fields. A separate UpdateInfo call is needed to show them.
	/// </summary>
	public void UpdateRewardInfo(KnifeManStoreReward reward)
	{
		m_nSilver = reward.nSilverReward;
		m_nExperience = reward.nExpReward;
		m_nSiamSpoonCount = reward.nSiamSpoonCount;
		m_nWantedCount = reward.nWantedCount;
		m_nKnifeNum = reward.nKnivesCount;
	}
	//更新剩余次数
	public void UpdateRestNumber()
	{
		m_uCount.text  = m_nUseCount.ToString();
	}

	//开始倒计时
	public void StartUpdateTime()
	{
		// The guard keeps a second open or start from launching a parallel countdown, which would
		// count down twice per second.
		if(!m_bTime)
		{
			m_bTime = true;
			StartCoroutine("UpdateTime");
		}
	}
	//怪物出现规律
	private IEnumerator MonsterLaw()
	{
		// Each run spawns one monster, waits 1.2 s and starts a new instance of itself. The chain
		// ends on m_bClose or StopAllCoroutines. Bosses appear on ticks 30, 60 … 180, one about
		// every 36 s, and tick 180 resets the counter to 0.
		if(m_bClose) yield break;
		nCurTime ++;
		if(nCurTime % 30 == 0)
		{
			//boss和怪物出现
			InitMonster(true);
		}
		else
		{
			//怪物出现
			InitMonster(false);
		}
		if(nCurTime >= nTotalTime)
		{
			nCurTime = 0;
		}
		
		yield return new WaitForSeconds(1.2f);
		StartCoroutine(MonsterLaw());
	}

	//倒计时结束
	private IEnumerator UpdateTime()
	{
		// The label shows the value before the decrement. Starting from 3, it shows 3, 2 and 1 on
		// the next three ticks, and on the fourth tick the else branch runs and GameOver writes 0.
		yield return new WaitForSeconds(1.0f);
		if(m_bClose) yield break;
		if(m_nCountdownTime > 0)
		{
			if(m_uTime != null)
			{
				m_uTime.text = m_nCountdownTime.ToString();
			}
			m_nCountdownTime --;
			// Sent every second, so the server always holds the totals at most one tick old.
			SendSaveData();
		}
		else
		{
			// GameOver's StopAllCoroutines also stops this component's MonsterLaw and any
			// FireKnife in flight. One final save is sent after it.
			m_nCountdownTime = 0;
			m_bTime = false;
			//彻底游戏
			GameOver();
			m_bCanStart = false;
			SendSaveData();
			yield break;
		}
		
		StartCoroutine("UpdateTime");
	}
	//结束
	private void GameOver()
	{
		//停止协程
		StopAllCoroutines();
		//界面复位
		InitKnifePos();
		//打开领取奖励界面
		m_gKnifeWindow.transform.FindChild("KnifeReceiveReward").gameObject.SetActive(true);
		// The labels are refreshed after the coroutines stop, so a round ended by running out of
		// knives still shows the final count and 0 seconds.
		m_uKnifeNum.text = m_nKnifeNum.ToString();
		m_uTime.text = m_nCountdownTime.ToString();
	}
	
	
	/// <summary>
	/// n1 picks the row and side. The slot index nMonsterCount cycles 0..9, so the eleventh spawn
	/// reuses slot 0 whether or not its monster is still on screen.
	/// </summary>
	private void InitMonster(bool isBoss)
	{
		//加载怪物头像
		int n1 = UnityEngine.Random.Range(0,4);
		int objType = 0;
		if(isBoss)
		{
			// A boss draws from templates 7-10 through the weighted table, while normal spawns
			// draw 0-6.
			objType = m_dRandom[UnityEngine.Random.Range(0,10)];
		}
		else
		{
			objType = RandomMonsterID();
		}
		m_gMonsterList[nMonsterCount].SetActive(true);
		// Odd n1 starts at x=-600 and gets a negative x scale, which mirrors the sprite. Bosses
		// are drawn at 1.5 scale.
		if(n1% 2 == 1)
		{
			if(isBoss)
			{
				m_gMonsterList[nMonsterCount].transform.localScale = new Vector3(-1.5f,1.5f,1.5f);
			}
			else
			{
				m_gMonsterList[nMonsterCount].transform.localScale = new Vector3(-1.0f,1.0f,1.0f);
			}
		}
		else
		{
			if(isBoss)
			{
				m_gMonsterList[nMonsterCount].transform.localScale = new Vector3(1.5f,1.5f,1.5f);
			}
			else
			{
				m_gMonsterList[nMonsterCount].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			}
		}
		// A fresh record is copied from the template, so damage to one spawn never changes the
		// template's nCurHp.
		m_mInitMonster[nMonsterCount] = new MonsterProperties();
		m_mInitMonster[nMonsterCount].nCurHp = m_mTotalMonster[objType].nCurHp;
		m_mInitMonster[nMonsterCount].nHP = m_mTotalMonster[objType].nHP;
		m_mInitMonster[nMonsterCount].nElapsedTime = m_mTotalMonster[objType].nElapsedTime;
		m_mInitMonster[nMonsterCount].nLayer = m_mTotalMonster[objType].nLayer;
		m_mInitMonster[nMonsterCount].nRewardsNum = m_mTotalMonster[objType].nRewardsNum;
		m_mInitMonster[nMonsterCount].sIconName = m_mTotalMonster[objType].sIconName;
		
		m_gMonsterList[nMonsterCount].transform.localPosition = m_vMonsterPos[n1];
		m_gMonsterList[nMonsterCount].transform.eulerAngles = Vector3.zero;
		m_gMonsterList[nMonsterCount].GetComponent<BoxCollider>().enabled = true;
		m_gMonsterList[nMonsterCount].transform.FindChild("Head").GetComponent<UISprite>().spriteName = m_mTotalMonster[objType].sIconName;
		
		// The Head object is scaled to the atlas sprite's inner rectangle, so each icon gets its
		// own width and height.
		Rect inner = m_gMonsterList[nMonsterCount].transform.FindChild("Head").GetComponent<UISprite>().GetAtlasSprite().inner;
		m_gMonsterList[nMonsterCount].transform.FindChild("Head").localScale = new Vector3(inner.width, inner.height, 1.0f);

		// The health bar is reset to full and hidden for the reused slot.
		m_gMonsterList[nMonsterCount].transform.FindChild("hlood").GetComponent<UISlider>().sliderValue = 1.0f;
		m_gMonsterList[nMonsterCount].transform.FindChild("hlood").gameObject.SetActive(false);
		//动画
		TweenPosition tp = m_gMonsterList[nMonsterCount].GetComponent<TweenPosition>();
		if(tp == null)
		{
			tp = m_gMonsterList[nMonsterCount].AddComponent<TweenPosition>();
		}
		else tp.enabled = true;
		// The tween runs along the same row to the mirrored x. For example, n1=0 with template 0
		// moves from (600,230) to (-600,230) over 5 s.
		tp.from = m_vMonsterPos[n1];
		tp.to = m_vMonsterPos[n1];
		tp.to.x = -tp.to.x;
		// Reset puts the tween back to its start, so a reused slot plays its path again from the
		// beginning.
		tp.Reset();
		tp.method = UITweener.Method.Linear;
		tp.duration = m_mTotalMonster[objType].nElapsedTime;
		
		// A boss blinks its alpha between 0.5 and 1 in a loop. A normal spawn with an alpha tween
		// left over from an earlier boss in the same slot is pinned to 1, played once.
		if(isBoss)
		{
			TweenAlpha ta = m_gMonsterList[nMonsterCount].GetComponent<TweenAlpha>();
			if(ta == null)
			{
				ta = m_gMonsterList[nMonsterCount].AddComponent<TweenAlpha>();
			}
			ta.enabled = true;
			ta.style = UITweener.Style.Loop;
			ta.from = 0.5f;
			ta.to = 1.0f;
		}
		else
		{
			TweenAlpha ta = m_gMonsterList[nMonsterCount].GetComponent<TweenAlpha>();
			if(ta != null)
			{
				ta.from = 1.0f;
				ta.to = 1.0f;
				ta.style = UITweener.Style.Once;
			}
		}
		
		// Wraps the slot index back to 0 after 9.
		if(nMonsterCount>=9)
		{
			nMonsterCount = 0;
		}
		else
		{
			nMonsterCount ++;
		}
	}
	
	private int RandomMonsterID()
	{
		int objType = 0;
		// The thresholds are cumulative over 0-99: 0-4 gives 0, 5-29 gives 1, 30-44 gives 2, 45-77
		// gives 3, 78-95 gives 4, 96-98 gives 5 and 99 gives 6. These add up to 100 percent.
		int n = UnityEngine.Random.Range(0, 100);
		if(n < 5)		//5%
		{
			objType = 0;
		}
		else if(n < 30)	//25%
		{
			objType = 1;
		}
		else if(n < 45)	//15%
		{
			objType = 2;
		}
		else if(n < 78)	//33%
		{
			objType = 3;
		}
		else if(n<96)		//18%
		{
			objType = 4;
		}
		else if(n<99)		//3%
		{
			objType = 5;
		}
		else if(n<100)		//1%
		{
			objType = 6;
		}
		
		return objType;
	}
	
	//退出按钮
	public void CloseKnifeUI_Event(GameObject gObject)
	{
		Debug.Log("close");
		// m_bClose stops the coroutines at their next check, not at once. The window is destroyed
		// here, and m_IsOpen drops in Update on the next frame.
		m_bClose = true;
		PlayerSceneMusic();
		if(m_gKnifeWindow != null)
		{
			Destroy(m_gKnifeWindow);
			m_gKnifeWindow = null;
		}
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	//加载场景音乐
	private void PlayerSceneMusic()
	{
		// Scene music is played only when the scene id is in the database. Otherwise the current
		// music keeps playing.
		int sSceneID = m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
		string path = string.Empty;
		if(MainScript.GetDataBase.scene.ContainsKey(sSceneID))
		{
			BaseSceneTemplate bst = MainScript.GetDataBase.scene[sSceneID];
			path = bst.m_strMusic;
			MainScript.GetAnchor.GetComponent<MusicManager>().Play(path,true);
		}
	}
	
	//事件 小李飞刀开始
	public void StartKnife_Event()
	{
		Debug.Log("StartKnife_Event");
		// The background music and the reward reset happen before the failure check, so they also
		// run when the start fails.
		MainScript.GetAnchor.GetComponent<MusicManager>().Play(MUSIC_KNIFE_BG,true);
		KnifeDamageSystem.m_knifeReward.Clear();
		KnifeManStartNode node = m_GameSocket.m_knifeMessage.m_knifeStartNode;
		Debug.Log("游戏状态:" + node.sType);
		if(node.sType == 1)
		{
			string tip = "游戏开始失败";
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(tip,new Vector3(0.0f,0.0f,-0.1f));
			return ;
		}
		
		// On success, the round begins from the server's values: rounds left, knives and time
		// length.
		m_nUseCount = node.sUseCount;
		m_nKnifeNum = node.sKnivesCount;
		KnifeDamageSystem.m_knifeReward.nKnivesCount = node.sKnivesCount;
		// The spawn counter is seeded with the time length. With 180, the first MonsterLaw tick
		// makes it 181, spawns a normal monster and, since 181 ≥ nTotalTime, resets it to 0, so
		// the first boss arrives 30 ticks later.
		nCurTime = node.sTimeLength;
		Debug.Log("nCurTime:" + nCurTime);
		m_gKnifeWindow.transform.FindChild("KnifeAdd").gameObject.SetActive(false);
		m_uTime.text = node.sTimeLength.ToString();
		m_gKnifeWindow.transform.FindChild("KnifeStartGame").gameObject.SetActive(false);
		m_nCountdownTime = node.sTimeLength;
		// m_bTime keeps this from starting a second countdown if one is already running.
		StartUpdateTime();
		
		m_uCount.text = m_nUseCount.ToString();
		m_uKnifeNum.text = m_nKnifeNum.ToString();
		StartCoroutine(MonsterLaw());
		m_gKnifeWindow.transform.FindChild("Knife_Bg_1").GetComponent<BoxCollider>().enabled =true;
		m_uSpriteKnife.enabled = true;
	}
	
	//事件 增加小李飞刀使用次数
	public void AddKnife_Event()
	{
		KnifeManAddCountNode node = m_GameSocket.m_knifeMessage.m_knifeAddCount;
		Debug.Log("add knife event:" + node.sType);

		// Reply codes: 0 means success, 1 means the cap is reached, 2 means the VIP level is too
		// low, 3 opens the payment chooser and 4 means rounds are still left.
		switch(node.sType)
		{
		case 0:
			m_nUseCount = node.sUseCount;
			// The new count is written back into the cached open node, so the next
			// AddCountKnife_Request uses the updated cap and price.
			m_GameSocket.m_knifeMessage.m_knifeManNode.sAddCount = node.sAddCount;
			UpdateRestNumber();
			m_gKnifeWindow.transform.FindChild("KnifeAdd").GetComponent<BoxCollider>().enabled = false;
			m_gKnifeWindow.transform.FindChild("KnifeStartGame").gameObject.SetActive(true);
			m_gKnifeWindow.transform.FindChild("KnifeAdd/KnifeAddButton").gameObject.SetActive(false);
			m_gKnifeWindow.transform.FindChild("KnifeAdd/KnifeAddword").gameObject.SetActive(false);
			m_gKnifeWindow.transform.FindChild("word").gameObject.SetActive(false);
			break;
		case 1:
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("已达到增加次数上限",new Vector3(0.0f,0.0f,-0.1f));
			break;
		case 2:
			short sVIP = m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
			string sTip = string.Empty;
			if(sVIP < 5)
			{
				sTip = "VIP5才能增加次数";
			}
			else
			{
				// Names the next VIP level: a player at VIP 6 sees VIP7.
				sTip = "VIP"+(sVIP+1)+"才能增加更多次数";
			}
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(sTip,new Vector3(0.0f,0.0f,-0.1f));
			break;
		case 3:
			MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
			break;
		case 4:
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("次数没用完",new Vector3(0.0f,0.0f,-0.1f));
			break;
		default:
			break;
		}
	}
	
	//事件 领取小李飞刀奖励
	public IEnumerator ReceiveKnife_Event()
	{
		KnifeManStoreRewardNode node = m_GameSocket.m_knifeMessage.m_knifeStoreReward;
		// sType 1 means failure, 2 means the bag is full, and any other non-zero value is only
		// logged. None of these change the local totals.
		if(node.sType == 1)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("失败",new Vector3(0.0f,0.0f,-0.1f));
			yield break;
		}
		if(node.sType == 2)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("[ff0000]背包空间不足[-]",new Vector3(0.0f,0.0f,-0.1f));
			yield break;
		}
		if(node.sType != 0)
		{
			Debug.LogError("类型错误:" + node.sType);
			yield break;
		}
		
		// On success, the local totals are zeroed and shown before the window's state changes.
		m_nExperience = 0;
		m_nSilver = 0;
		m_nSiamSpoonCount = 0;
		m_nWantedCount = 0;
		m_nKnifeNum = 0;
		UpdateInfo();

		m_gKnifeWindow.transform.FindChild("KnifeReceiveReward").gameObject.SetActive(false);
		m_nUseCount = node.sUseCount;
		// Waits one second, the same length as SetStartGame's lock, before showing the start or
		// add controls.
		yield return new WaitForSeconds(1.0f);
		// With no rounds left, the add-count controls and the "word" label are shown. Otherwise
		// the start button comes back.
		if(m_nUseCount <= 0)
		{
			m_gKnifeWindow.transform.FindChild("word").gameObject.SetActive(true);
			m_gKnifeWindow.transform.FindChild("KnifeAdd/KnifeAddButton").gameObject.SetActive(true);
			m_gKnifeWindow.transform.FindChild("KnifeAdd/KnifeAddword").gameObject.SetActive(true);
			m_gKnifeWindow.transform.FindChild("KnifeAdd").GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			m_gKnifeWindow.transform.FindChild("KnifeAdd").GetComponent<BoxCollider>().enabled = false;
			m_gKnifeWindow.transform.FindChild("KnifeStartGame").gameObject.SetActive(true);
			m_gKnifeWindow.transform.FindChild("KnifeAdd/KnifeAddButton").gameObject.SetActive(false);
			m_gKnifeWindow.transform.FindChild("KnifeAdd/KnifeAddword").gameObject.SetActive(false);
			m_gKnifeWindow.transform.FindChild("word").gameObject.SetActive(false);
		}
		UpdateRestNumber();
		if(m_nUseCount <= 0)
		{
			m_gKnifeWindow.transform.FindChild("KnifeAdd").gameObject.SetActive(true);
		}
	}
	//领取小李飞刀奖励
	public void ReceiveKnife_Request()
	{
		// The lock is lifted after one second whatever the server replies, since SetStartGame does
		// not wait for the reward reply.
		SendGetReward();
		m_bCanStart = false;
		StartCoroutine(SetStartGame());
	}
	private IEnumerator SetStartGame()
	{
		yield return new WaitForSeconds(1.0f);
		m_bCanStart = true;
	}
	
	//发送 打开小李飞刀
	private void SendOpenWindow()
	{
		//消息头
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0),
		                                    (int)PacketDefine.CS_PACKET_DEFINE.CS_PACKET_MAN_KNIVES,
		                                    (int)PacketDefine.C_MSG.C_MSG_KNIFE_MANOPEN
		                                    );
		//封包尾
		m_GameSocket.m_SendCache.EndWrite();
		//发包
		m_GameSocket.Send();
	}
	
	//发送 小李飞刀开始
	private void SendStartGame()
	{
		//消息头
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0),
		                                    (int)PacketDefine.CS_PACKET_DEFINE.CS_PACKET_MAN_KNIVES,
		                                    (int)PacketDefine.C_MSG.C_MSG_KNIFE_MANSTART
		                                    );
		//封包尾
		m_GameSocket.m_SendCache.EndWrite();
		//发包
		m_GameSocket.Send();
	}
	
	//发送 拿取奖励
	private void SendGetReward()
	{
		//消息头
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0),
		                                    (int)PacketDefine.CS_PACKET_DEFINE.CS_PACKET_MAN_KNIVES,
		                                    (int)PacketDefine.C_MSG.C_MSG_KNIFE_MANSTOREREWARD
		                                    );
		//封包尾
		m_GameSocket.m_SendCache.EndWrite();
		//发包
		m_GameSocket.Send();
	}
	
	//发送 增加小李飞刀使用次数
	private void SendAddCount()
	{
		//消息头
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0),
		                                    (int)PacketDefine.CS_PACKET_DEFINE.CS_PACKET_MAN_KNIVES,
		                                    (int)PacketDefine.C_MSG.C_MSG_KNIFE_MANADDCOUNT
		                                    );
		//封包尾
		m_GameSocket.m_SendCache.EndWrite();
		//发包
		m_GameSocket.Send();
	}
	//发送数据
	private void SendSaveData()
	{
		// The payload is one short for knives, two ints for silver and experience, then three
		// shorts for the other counters. The 4 and 2 passed to GetByteLenght match these four
		// WriteShort and two WriteInt calls. The short casts keep only the low 16 bits of larger
		// values.
		KnifeManStoreReward node = KnifeDamageSystem.m_knifeReward;
		Debug.Log("发送小李飞刀-保存数据");
		//消息头
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(4,2),
		                                    (int)PacketDefine.CS_PACKET_DEFINE.CS_PACKET_MAN_KNIVES,
		                                    (int)PacketDefine.C_MSG.C_MSG_KNIFE_MANSAVEDATA
		                                    );

		// The knife count comes from m_nKnifeNum, which KnifeStartLaunchButton_Event keeps equal
		// to the reward record's nKnivesCount.
		m_GameSocket.m_SendCache.WriteShort((short)m_nKnifeNum);
		m_GameSocket.m_SendCache.WriteInt(node.nSilverReward);
		m_GameSocket.m_SendCache.WriteInt(node.nExpReward);
		m_GameSocket.m_SendCache.WriteShort((short)node.nSiamSpoonCount);
		m_GameSocket.m_SendCache.WriteShort((short)node.nWantedCount);
		m_GameSocket.m_SendCache.WriteShort((short)node.nBossNum);
		
		//封包尾
		m_GameSocket.m_SendCache.EndWrite();
		//发包
		m_GameSocket.Send();
	}
	
	
	

	void ClickTipButton(GameObject obj)//说明框按钮
	{
		// The yes button with ENOUGH sends the add-count request directly, without the VIP and cap
		// checks in AddCountKnife_Request.
		if(obj.name == "buttonYes")
		{
			switch(m_eTipType)
			{
			case M_ETIPTYPE.NONE:
				break;
			case M_ETIPTYPE.NOT_ENOUGH:
				m_gKnifeWindow.transform.FindChild("TipInfo").gameObject.SetActive(false);
				break;
			case M_ETIPTYPE.ENOUGH:
				SendAddCount();
				m_gKnifeWindow.transform.FindChild("TipInfo").gameObject.SetActive(false);
				break;
			}
		}
		else if(obj.name == "buttonNo")
		{
			m_gKnifeWindow.transform.FindChild("TipInfo").gameObject.SetActive(false);
		}
	}
    /// <summary>
    /// Time of the last throw, used for the throw rate limit.
    /// </summary>
    private float m_nLaunchTime = 0.0f;
	//发射小李飞刀
	public void KnifeStartLaunchButton_Event (GameObject obj)
	{
		// With no knives or no time left, the countdown is forced to 0, so UpdateTime ends the
		// round on its next tick.
		if(m_nKnifeNum <= 0 || m_nCountdownTime <= 0)
		{
			m_nCountdownTime = 0;
			return;
		}
		// Allows at most one throw every 0.42 s, which is just longer than FireKnife's 0.12 s turn
		// plus 0.27 s flight.
		if (Time.time-m_nLaunchTime<0.42f) {
			return;
		}
		m_nLaunchTime = Time.time;
        
		//播放射击声
		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect(MUSIC_KNIFE_SHOT);
		//发射小李飞刀
		InitKnifePos();
		// The angle is taken in screen space from the knife to the hit point and shifted so that
		// straight up is 0. An atan of 60° becomes -30 (a tilt to the right) and -60° becomes 30.
		// A target straight above divides by zero, and the resulting ±90° becomes 0.
		Ray ray = m_UICamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit))
		{
			Vector3 vPoint = m_UICamera.WorldToScreenPoint(hit.point);
			
			Vector3 uPoint = m_UICamera.WorldToScreenPoint(m_uSpriteKnife.transform.position);
			float fAngle = Mathf.Atan((vPoint.y-uPoint.y)/(vPoint.x-uPoint.x));
			double fMyAngle = 57.29577951308232 * fAngle;
			fMyAngle = fMyAngle > 0 ? fMyAngle-90:90-Math.Abs((float)fMyAngle);
			StartCoroutine(FireKnife((float)fMyAngle, vPoint));
		}
		// The knife count goes down even when the ray hits nothing and no knife flies.
		m_nKnifeNum --;
		KnifeDamageSystem.m_knifeReward.nKnivesCount = m_nKnifeNum;
		m_uKnifeNum.text = m_nKnifeNum.ToString();
	}
	/// <summary>
	/// Expects the sprite to already carry TweenPosition and TweenRotation, since both are looked
	/// up without a null check. The bool is only used as FireKnife's final yield value.
	/// </summary>
	private bool InitKnifePos()
	{
		if(m_uSpriteKnife == null)
		{
			return false;
		}
		//初始化小李飞刀
		m_uSpriteKnife.GetComponent<TweenPosition>().enabled = false;
		m_uSpriteKnife.GetComponent<TweenRotation>().enabled = false;
		m_uSpriteKnife.transform.localPosition = new Vector3(0, -222.0f, -10.0f);
		m_uSpriteKnife.transform.eulerAngles = Vector3.zero;
		m_uSpriteKnife.enabled = true;
		return true;
	}
	//刀的发射
	private IEnumerator FireKnife(float fAngleZ, Vector3 targetPoint)
	{
		//初始化旋转
		TweenRotation tr = m_uSpriteKnife.GetComponent<TweenRotation>();
		// The knife turns to its angle over 0.1 s, and the 0.12 s wait lets the turn finish before
		// it flies.
		if(tr == null)
		{
			tr = m_uSpriteKnife.gameObject.AddComponent<TweenRotation>();
		}
		tr.Reset();
		tr.style = UITweener.Style.Once;
		tr.duration = 0.1f;
		Vector3 pos = Vector3.zero;
		pos.z = fAngleZ;
		tr.to = pos;
		tr.Play(true);
		
		yield return new WaitForSeconds(0.12f);
		//初始化位移
		TweenPosition tPos = m_uSpriteKnife.GetComponent<TweenPosition>();
		if(tPos == null)
		{
			tPos = m_uSpriteKnife.gameObject.AddComponent<TweenPosition>();
		}
		tPos.Reset();
		tPos.duration = 0.25f;
		tPos.style = UITweener.Style.Once;
		// The target is moved from screen pixels to coordinates centred on the screen, to match
		// the knife's local start at (0,-222).
		targetPoint.x = targetPoint.x - Screen.width/2;
		targetPoint.y = targetPoint.y - Screen.height/2;
		Vector3 initPos = new Vector3(0.0f, -222.0f, -10.0f);
		//判断投掷点的位置
		float x1 = initPos.x;
		float y1 = initPos.y;
		float x2 = targetPoint.x;
		float y2 = targetPoint.y;
		
		// Builds the line y = fK·x + fB through the start point and the target, then extends it to
		// the edge of the screen.
		float fK = (y2-y1)/(x2-x1);
		float fB = y1 - fK*x1;
		Vector3 vPoint = new Vector3(0.0f, 0.0f, -10.0f);
		// Steep angles leave through a side wall and shallow ones through the top. For example, on
		// a 1280×720 screen with a target at (300,0): fK=0.74 and fB=-222, the angle is about
		// -53°, so the knife exits at x=640, y≈252.
		if(Mathf.Abs(fAngleZ) >= 45.0f)
		{
			vPoint.x = fAngleZ > 0 ? -Screen.width/2 : Screen.width/2;
			vPoint.y = fK * vPoint.x + fB;
		}
		else
		{
			vPoint.y = Screen.height/2;
			vPoint.x = (vPoint.y - fB)/fK;
		}
		tPos.to = vPoint;
		// The knife's BoxCollider is switched on before the flight tween plays.
		m_uSpriteKnife.GetComponent<BoxCollider>().enabled = true;
		tPos.Play(true);
		//飞刀回复
		yield return new WaitForSeconds(0.27f);
		yield return InitKnifePos();
	}
	
	private IEnumerator SetWorldMoveTip(string[] strTipsArr,Transform transParent)
	{
		// Clones the GonsWords label once per string. Each copy falls 150 units over 0.5 s and is
		// destroyed before the next one appears.
		Transform trans = m_gKnifeWindow.transform.FindChild("GonsWords");
		GameObject[] group = new GameObject[strTipsArr.Length];
		for(int i=0; i<strTipsArr.Length; i++)
		{//实例化小李飞刀飞刀提示信息
			group[i] = Instantiate(trans.gameObject) as GameObject;
			group[i].transform.parent = transParent;
			group[i].transform.localPosition = Vector3.zero;
			group[i].transform.localScale = new Vector3(28.0f, 28.0f, 1.0f);
			group[i].GetComponent<UILabel>().text = strTipsArr[i];
			TweenPosition tp = group[i].AddComponent<TweenPosition>();
			tp.enabled = true;
			tp.duration = 0.5f;
			tp.from = new Vector3(0.0f, 0.0f, -10.0f);
			tp.to = new Vector3(0.0f, -150.0f, -10.0f);
			yield return new WaitForSeconds(0.5f);
			Destroy(group[i]);
		}
	}
	
	public void CheckKnifeNum()
	{
		// Public hook for other code: once the knives run out, the countdown is zeroed so the next
		// UpdateTime tick ends the round.
		if(m_nKnifeNum <= 0)
		{
			m_nCountdownTime = 0;
		}
	}

	#region 排行榜
	/// <summary>
	/// 显示小李飞刀排行榜单
	/// </summary>
	public void ShowKnifeRank()
	{
		KnifeRankNode node = m_GameSocket.m_knifeMessage.m_knifeRankNode;//排行榜数据
		Debug.Log("node.sLen1" + node.sLen1);
		Debug.Log("node.sLen2" + node.sLen2);
		int type1 = node.type1;		//类型1
		int type2 = node.type2;		//类型2
		GameObject KnifeRankPanel = m_gKnifeWindow.transform.FindChild("KnifeRankPanel").gameObject;//排行榜
		KnifeRankPanel.SetActive(true);
		// type1 decides which list fills the silver rows. With KNIFE_GOLD, list 1 goes to the
		// "sliver" rows and list 2 to the "exp" rows; otherwise the two are swapped. sLen1 and
		// sLen2 must not exceed the rows in the panel, or the FindChild result is null and the
		// call throws.
		if(type1 == (int)PacketDefine.EM_KNIFE_TYPE.KNIFE_GOLD)	//第一个为银币排行
		{
			for(int i=1; i<=node.sLen1; i++)
			{
				GameObject obj = KnifeRankPanel.transform.FindChild("sliver"+i).gameObject;
				obj.transform.FindChild("rank").GetComponent<UILabel>().text = i.ToString();
				obj.transform.FindChild("name").GetComponent<UILabel>().text = node.m_List1[i - 1].name;
				obj.transform.FindChild("level").GetComponent<UILabel>().text = node.m_List1[i - 1].sLevel.ToString();
				obj.transform.FindChild("value").GetComponent<UILabel>().text = node.m_List1[i - 1].nNum.ToString();
			}
			for(int i=1; i<=node.sLen2; i++)
			{
				GameObject obj = KnifeRankPanel.transform.FindChild("exp"+i).gameObject;
				obj.transform.FindChild("rank").GetComponent<UILabel>().text = i.ToString();
				obj.transform.FindChild("name").GetComponent<UILabel>().text = node.m_List2[i - 1].name;
				obj.transform.FindChild("level").GetComponent<UILabel>().text = node.m_List2[i - 1].sLevel.ToString();
				obj.transform.FindChild("value").GetComponent<UILabel>().text = node.m_List2[i - 1].nNum.ToString();
			}
		}
		else
		{
			for(int i=1; i<=node.sLen2; i++)
			{
				GameObject obj = KnifeRankPanel.transform.FindChild("sliver"+i).gameObject;
				obj.transform.FindChild("rank").GetComponent<UILabel>().text = i.ToString();
				obj.transform.FindChild("name").GetComponent<UILabel>().text = node.m_List2[i - 1].name;
				obj.transform.FindChild("level").GetComponent<UILabel>().text = node.m_List2[i - 1].sLevel.ToString();
				obj.transform.FindChild("value").GetComponent<UILabel>().text = node.m_List2[i - 1].nNum.ToString();
			}
			for(int i=1; i<=node.sLen1; i++)
			{
				GameObject obj = KnifeRankPanel.transform.FindChild("exp"+i).gameObject;
				obj.transform.FindChild("rank").GetComponent<UILabel>().text = i.ToString();
				obj.transform.FindChild("name").GetComponent<UILabel>().text = node.m_List1[i - 1].name;
				obj.transform.FindChild("level").GetComponent<UILabel>().text = node.m_List1[i - 1].sLevel.ToString();
				obj.transform.FindChild("value").GetComponent<UILabel>().text = node.m_List1[i - 1].nNum.ToString();
			}
		}
	}
	/// <summary>
	/// 关闭小李飞刀排行榜单
	/// </summary>
	public void CloseKnifeRank()
	{
		// Only hides the panel. The row texts stay until the next ShowKnifeRank overwrites them.
		GameObject KnifeRankPanel = m_gKnifeWindow.transform.FindChild("KnifeRankPanel").gameObject;//排行榜
		KnifeRankPanel.SetActive(false);
	}
	#endregion

	//接受小李飞刀消息
	public void ReceiveData(ReceiveState state)
	{
		// Entry point for the knife replies. The reward handler is a coroutine, so it is started
		// here, and unlisted states are ignored.
		switch(state)
		{
		case ReceiveState.KnifeOpenWindow:
			OpenKnifeUI_Event();
			break;
		case ReceiveState.KnifeStartGame:
			StartKnife_Event();
			break;
		case ReceiveState.KnifeGetReward:
			StartCoroutine(ReceiveKnife_Event());
			break;
		case ReceiveState.KnifeAddCount:
			AddKnife_Event();
			break;
		}
	}

}
