/*
 * Runs the client side of a turn-based battle: it writes battle requests into the shared socket
 * send cache, takes server notifications through ReceiveData, and drives the battle panel. An
 * Initation message leads to InitBattle, which loads fighters through the BattleManager set by
 * SetBattleManager, then builds the panel. After that, BattleStart plays the ready/go effect, asks
 * for the next round packet, waits for BattleManager.BattleReady and arms the partner buttons.
 * Each BattleInfo message queues a round behind m_isPlay and hands a node built from it to
 * BattleManager. A BattleResult shows the result panel, counts down and tears everything down
 * through DoEnd, and the static flags are shared with other screens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleHandle : MonoBehaviour
{
    #region 选择目标队友
    public static int m_targetId = 0;
    #endregion

    #region Member
    /// <summary>
    /// Filled from MainScript in Start, so request methods that use this field need Start to have
    /// run; some methods call MainScript.m_GameSocket directly instead.
    /// </summary>
    private GameSocket m_GameSocket; //存放网络连接的数据类

    public BattleUI m_battleUI;		//战斗界面脚本

    /// <summary>
    /// CountMaxRound sets this to one past the last key enumerated from m_dicBattleStartNode.
    /// </summary>
    public int m_nRound;                //总共2*round回合战斗，偶数是我方，奇数是敌方
    /// <summary>
    /// Reset to 0 in InitBattle and BattleClick_End_Event; here it is only read for logging.
    /// </summary>
    public int m_nCurRound = 0;         //当前回合
    public BattleComeFormType m_BattleComeFormType;     //战斗结束调用画面关闭的入口识别

    private bool BattleEndFlag = false;	// 收到战斗结束消息时，战斗继续，但界面关闭

    private BattleManager _battleManager;   //战斗主要构成

    public GameObject m_gBattleUI;

    public bool partnerAutoFlag = false;

    /// <summary>
    /// Keyed by partner id and rebuilt in ReturnLoadBattleUI with at most five entries;
    /// Dictionary.Add throws if the same id appears twice in the request list.
    /// </summary>
    private Dictionary<int, ClickSelectPartner> _partners = new Dictionary<int, ClickSelectPartner>();

    /// <summary>
    /// Indexed by job minus one in GetPlayerHead, so jobs 1 to 4 map to these names in order.
    /// </summary>
    static string[] jobname = new string[]{"firearms", "mage", "warrior", "ninja"};

    /// <summary>
    /// Set when a result arrives or an immediate end is requested; cleared by InitBattle and
    /// BattleClick_End_Event.
    /// </summary>
    public static bool m_bEndBattle = false;    //立刻战斗结束
    /// <summary>
    /// Set by the typed request methods and InitBattle, cleared in BattleEnd.
    /// </summary>
    public static bool m_bStartBattle = false;  //战斗中
    /// <summary>
    /// Set by the raid, guild boss and hole requests and by InitBattle; cleared by DoEnd and
    /// BattleClick_End_Event.
    /// </summary>
    public static bool m_bBattleState = false;  //已发送战斗请求
    /// <summary>
    /// Set true when a BattleRoundStart message triggers the re-init polling in BattleInitAgain.
    /// </summary>
    public static bool m_bBattleAgainFalg = false;
    public static int  m_bBattleAgainCount = 0;

    private bool m_bIsLastBattle;
    private bool isBattleWin;

    #endregion

    #region 表现
    /// <summary>
    /// This class only reads it: NextBattle and PlayBattleEnd wait frame by frame while it is true,
    /// so new rounds and the result panel queue behind the current playback.
    /// </summary>
    public bool m_isPlay = false;

    /// <summary>
    /// Found in ReturnLoadBattleUI, TopRight being the player's side and TopLeft the rival's; until
    /// then the HP and MP setters return early.
    /// </summary>
    private UIFilledSprite m_spMyHp;
    private UIFilledSprite m_spOtherHp;
    private UIFilledSprite m_spMyMp;
    private UIFilledSprite m_spOtherMp;

    //round
    private UISprite m_spRound1;
    /// <summary>
    /// m_spRound0 shows the ones digit of the round and m_spRound1 the tens digit, as set in
    /// BattleRound.
    /// </summary>
    private UISprite m_spRound0;

    private string m_PlayAduio = string.Empty;

    /// <summary>
    /// Children of the loaded battle panel, used by SetResultPanel and SettlementCountdown; null
    /// before ReturnLoadBattleUI runs.
    /// </summary>
    private GameObject _resultPanel;
    private GameObject _winPanel;
    private GameObject _failPanel;

    // 追踪指引
    private GameObject _noviceGuidePanel;
    #endregion

    void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;
    }

    public void SetBattleManager(BattleManager mgr)
    {
        _battleManager = mgr;
    }

    public BattleManager GetManager()
    {
        return _battleManager;
    }

    #region 请求
    /// <summary>
    /// Sends the partner id as one int, hides the guide panel and disables every other partner
    /// button, so only the requested one stays usable until DoPartnerSkill or a BattleParent reply
    /// re-enables them. Needs ReturnLoadBattleUI to have run, since _noviceGuidePanel is
    /// dereferenced.
    /// </summary>
    public void SendPartnerReq(int id)
    {
        MainScript.m_GameSocket.m_SendCache.BeginWrite(MainScript.m_GameSocket.GetByteLenght(1), (short)ProtocalType.SMSG_Battle, (short)BattleSMsgType.SMSG_Battle_Partner_Effect);
        MainScript.m_GameSocket.m_SendCache.WriteInt(id);
        MainScript.m_GameSocket.m_SendCache.EndWrite();
        MainScript.m_GameSocket.Send();

        Debug.LogWarning("请求伙伴出战 : " + id);

        _noviceGuidePanel.SetActive(false);

        foreach (ClickSelectPartner partner in _partners.Values)
        {
            if (partner._pid == id)
                continue;
            partner.SetDisable();
        }
    }

    /// <summary>
    /// 请求挑战, 增加任务ID判断是否走任务挑战
    /// </summary>
    /// <param name="MonsterID"></param>
    public void SendBattleRequest(int MonsterID, int taskID)
    {
        Debug.Log("发送战斗");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(2), (short)ProtocalType.SMSG_Battle, (short)BattleSMsgType.SMSG_Battle);
        m_GameSocket.m_SendCache.WriteInt(MonsterID);
        m_GameSocket.m_SendCache.WriteInt(taskID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 请求挑战
    /// 统一战斗请求
    /// 下面还有各种类型的战斗请求
    /// </summary>
    /// <param name="MonsterID"></param>
    public void SendBattleRequest(int MonsterID, int taskID, BattleComeFormType type)
    {
        m_bStartBattle = true;

        m_BattleComeFormType = type;

        Debug.Log("`````````````````````````````战斗的怪物是" + MonsterID);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(2), (short)ProtocalType.SMSG_Battle, (short)BattleSMsgType.SMSG_Battle);
        m_GameSocket.m_SendCache.WriteInt(MonsterID);
        m_GameSocket.m_SendCache.WriteInt(taskID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 请求副本挑战
    /// </summary>
    /// <param name="MonsterID"></param>
    public void SendRaidBattleRequest(int MonsterID, BattleComeFormType type)
    {
        m_bStartBattle = true;
        m_bBattleState = true;

        m_BattleComeFormType = type;

        Debug.Log("副本    战斗的怪物是" + MonsterID);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (short)ProtocalType.SMSG_Battle, (short)InstanceSMsgType.SMSG_Instance_BossBattle);
        m_GameSocket.m_SendCache.WriteInt(MonsterID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 请求挑战
    /// </summary>
    /// <param name="MonsterID"></param>
    public void SendGuildBossBattleRequest(int MonsterID, BattleComeFormType type)
    {
        m_bStartBattle = true;
        m_bBattleState = true;

        m_BattleComeFormType = type;

        Debug.Log("帮派BOSS    战斗的怪物是" + MonsterID);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (short)ProtocalType.SMSG_Battle, (short)GAMEMESSAGE.BATTLE_MESSAGE.GUILDBOSSBATTLE);
        m_GameSocket.m_SendCache.WriteInt(MonsterID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 请求挑战
    /// </summary>
    /// <param name="MonsterID"></param>
    public void SendHoleBattleRequest(int MonsterID, BattleComeFormType type)
    {
        m_bStartBattle = true;
        m_bBattleState = true;

        m_BattleComeFormType = type;

        Debug.Log("古洞奇遇    战斗的怪物是" + MonsterID);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (short)GAMEMESSAGE.GAMEMAINCMD.HOLE_ADVENTRUE, (short)GAMEMESSAGE.HOLE_ADVENTRUE.HOLE_BATTLE);
        m_GameSocket.m_SendCache.WriteInt(MonsterID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// The value is cast to a byte, so only 0 to 255 pass unchanged; in the default unchecked
    /// context 256 would be sent as 0.
    /// </summary>
    public void PartnerAuto(int auto)
    {
        Debug.LogWarning("发送伙伴自动战斗" + auto);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0, 0), (short)ProtocalType.SMSG_Battle, (short)BattleSMsgType.SMSG_Battle_Partner_Auto);
        m_GameSocket.m_SendCache.WriteByte((byte)auto);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();        
    }

    /// <summary>
    /// Retries every 0.5 seconds by starting a fresh copy of itself and ending, instead of looping,
    /// until the scene handle reports loading done; StopAllCoroutines on this component ends the
    /// chain.
    /// </summary>
    public IEnumerator BattleInitAgain()
    {
        if (!MainScript.GetAnchor.GetComponent<GameSceneHandle>().isFirstLoading)
        {
            SendBattleInitationAgain();
        }
        else
        {
            Debug.LogError("还没加载完场景");
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(BattleInitAgain());
        }
    }

    /// <summary>
    /// 重新获取开始战斗包
    /// </summary>
    public void SendBattleInitationAgain()
    {
        Debug.LogWarning("再次获取战斗消息");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (short)ProtocalType.SMSG_Battle, (short)BattleSMsgType.SMSG_Battle_Again);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 领取下一次回合包
    /// </summary>
    public void SendNextBattle()
    {
        Debug.LogWarning("请求下一回合数据包");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (short)ProtocalType.SMSG_Battle, (short)BattleSMsgType.SMSG_Battle_Again_Complete);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    #endregion


    #region 战斗初始化
    /// <summary>
    /// 战斗初始化
    /// </summary>
    public void InitBattle()
    {
        if (_battleManager == null)
        {
            Debug.LogError("没有找到BattleManager!");
            return;
        }
        Debug.Log("===============================初始化战斗===");

        MainScript.m_GameSocket.m_battleMessage.m_ListBattleRoundStartNode.Clear();
        MainScript.m_GameSocket.m_battleMessage.m_dicBattleStartNode.Clear();
        MainScript.m_GameSocket.m_battleMessage.m_BattleEndNode.Clear();

        if (m_gBattleUI != null)
        {
            Debug.LogError("战斗初始化已经完成");
            return;
        }
        if (MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow == null)
        {
            Debug.LogError("掉线进入战斗");
            return;
        }

        // A rival id of 0 is treated as a failed challenge, so no fighters or panel are built.
        if (MainScript.m_GameSocket.m_battleMessage.m_BattleRequestNode.m_nRivalID == 0)
        {
            Debug.LogError("挑战失败");
            return;
        }

        m_bBattleState = true;
        m_bStartBattle = true;
        BattleEndFlag = false;
        m_bEndBattle = false;
        m_nCurRound = 0;

        // Fighters are loaded before the panel, since ReturnLoadBattleUI creates m_gBattleUI and
        // ReturnLoadBattleRole only logs when it already exists.
        ReturnLoadBattleRole();

        ReturnLoadBattleUI();
        // The main window is moved off-screen rather than deactivated; DoEnd and
        // BattleClick_End_Event put it back at (0, 0, 10).
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform.localPosition = new Vector3(-10000, 0, 0);

        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().PromptPanel_Close_Event();
        StartCoroutine(BattleStart());
    }
    #endregion

    #region 表现逻辑

    /// <summary>
    /// 战斗开始（这一步为预留）
    /// </summary>
    /// <returns></returns>
    IEnumerator BattleStart()
    {
        //通知GameSceneHandle(隐藏场景相关的UI)
        yield return null;
        // Waits one frame before closing the loading panel.
        MainScript.GetAnchor.GetComponent<GameSceneHandle>().CloseLoadingPanel();

        Debug.Log("BattleStart");
        // The ready/go effect takes about 1.5 seconds, the sum of the two waits in
        // BattleStartEffect.
        yield return StartCoroutine(BattleStartEffect());

        Debug.Log("BattleReady");

        // The round request goes out before waiting on BattleReady, so the server reply can arrive
        // through ReceiveData while BattleManager prepares; NextBattle then holds it behind
        // m_isPlay.
        SendNextBattle();

        yield return StartCoroutine(_battleManager.BattleReady());

        // Partner buttons start only after BattleReady completes.
        DoPartnerStart();
    }

    /// <summary>
    /// 下一回合信息更新（回合开始）
    /// </summary>
    /// <param name="battleinfomation"></param>
    /// <returns></returns>
    IEnumerator NextBattle(BattleInfoNode node)
    {
        // Every queued NextBattle polls the same flag, so rounds are not started while playback is
        // running; the started BattleRound is not awaited here.
        while (m_isPlay)
        {
            yield return null;
        }
        StartCoroutine(BattleRound(node));
    }

    IEnumerator BattleCloseUIHandle()
    {
        // A second MainScript.CloseUI, 1.5 seconds after the panel load, follows the immediate one
        // in ReturnLoadBattleUI.
        yield return new WaitForSeconds(1.5f);
        MainScript.CloseUI();
    }

    static string GetPlayerHead(int job)
    {
        // For example job 3 gives "warrior"; out-of-range jobs give an empty string, so the
        // callers' sprite name becomes just the "_lb" or "_rb" suffix.
        if (job< 1 || job > 4)
            return string.Empty;
        return jobname[job-1];
    }

    /// <summary>
    /// 加载界面
    /// </summary>
    void ReturnLoadBattleUI()
    {
        // The panel prefab is loaded only when none exists; the rest of this method rebinds
        // references and refills the panel either way.
        if (m_gBattleUI == null)
        {
            m_gBattleUI = LoadResources.GetResourceObject("Windows/BattlePanel", MainScript.GetAnchor.transform);   
            MainScript.CloseUI();
        }

        StartCoroutine(BattleCloseUIHandle());

        if (MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().m_SkillPromptPanel != null)
        {
            MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().SkillPrompt_Close();
        }
		
        BattleRequestNode battleRequest = MainScript.m_GameSocket.m_battleMessage.m_BattleRequestNode;
        RoleInfoNode roleinfo = MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode;

        m_spMyHp = m_gBattleUI.transform.FindChild("TopRight/blood").GetComponent<UIFilledSprite>();
        m_spOtherHp = m_gBattleUI.transform.FindChild("TopLeft/blood").GetComponent<UIFilledSprite>();

        m_spMyMp = m_gBattleUI.transform.FindChild("TopRight/magic").GetComponent<UIFilledSprite>();
        m_spOtherMp = m_gBattleUI.transform.FindChild("TopLeft/magic").GetComponent<UIFilledSprite>();

        m_spRound0 = m_gBattleUI.transform.FindChild("B_Middle/Noround_00").GetComponent<UISprite>();
        m_spRound1 = m_gBattleUI.transform.FindChild("B_Middle/Noround_10").GetComponent<UISprite>();

        // Both digits show zero until the first BattleRound sets them.
        m_spRound0.spriteName = "noround_00";
        m_spRound1.spriteName = "noround_00";

        UISprite tmpSprite = m_gBattleUI.transform.FindChild("TopRight/head").GetComponent<UISprite>();
        UILabel tmpLabel = m_gBattleUI.transform.FindChild("TopRight/lv").GetComponent<UILabel>();
        tmpSprite.spriteName = GetPlayerHead(roleinfo.sProfession) + "_lb";
        tmpLabel.text = "lv" + roleinfo.sLevel;

        tmpSprite = m_gBattleUI.transform.FindChild("TopLeft/head").GetComponent<UISprite>();
        tmpLabel = m_gBattleUI.transform.FindChild("TopLeft/lv").GetComponent<UILabel>();
        // Type 1 reads head and level from the monster table, and an id missing there leaves the
        // prefab's sprite and label as they are. Type 2 builds a player head from job and level;
        // other types change nothing.
        if (battleRequest.m_sRivalType == 1)    // monster
        {
            if (MainScript.GetDataBase.monster.ContainsKey(battleRequest.m_nRivalID))
            {
                BaseMonsterTemplate monster = (MainScript.GetDataBase.monster[battleRequest.m_nRivalID]);
                tmpSprite.spriteName = monster.m_strHead;
                tmpLabel.text = ("lv" + monster.m_nLevel);
            }
        }
        else if (battleRequest.m_sRivalType == 2)   // player
        {
            tmpSprite.spriteName = GetPlayerHead(battleRequest.m_sRivalJob) + "_rb";
            tmpLabel.text = "lv" + battleRequest.m_sRivalLevel;
        }
        
        // 伙伴显示
        // 先禁用
        for (int i = 0; i < 5; ++i)
        {
            // All five slots and the background are hidden first, so slots filled for a previous
            // battle do not remain.
            m_gBattleUI.transform.FindChild("MiddleRight/Parnter/"+i).gameObject.SetActive(false);
            m_gBattleUI.transform.FindChild("MiddleRight/Parnter/Parnterbg").gameObject.SetActive(false);
        }
        _partners.Clear();
        // 激活我方拥有的伙伴
        for (int i = 0; i < battleRequest.m_nPartnerID.Length; ++i)
        {
            // Slot index follows the request index, and an id missing from the partner table
            // leaves its slot hidden; ids [a, unknown, c] show slots 0 and 2.
            if (i > 4) break;   // 最多显示5个
            
            int pid = battleRequest.m_nPartnerID[i];
            if (!MainScript.GetDataBase.partner.ContainsKey(pid))
                continue;
            m_gBattleUI.transform.FindChild("MiddleRight/Parnter/" + i).gameObject.SetActive(true);
            m_gBattleUI.transform.FindChild("MiddleRight/Parnter/Parnterbg").gameObject.SetActive(true);

            ClickSelectPartner parnter = m_gBattleUI.transform.FindChild("MiddleRight/Parnter/" + i + "/Sprite").GetComponent<ClickSelectPartner>();
            parnter.SetPartner(pid);

            _partners.Add(pid, parnter);
        }


        _resultPanel = m_gBattleUI.transform.FindChild("Result").gameObject;
        _winPanel = _resultPanel.transform.FindChild("win").gameObject;
        _failPanel = _resultPanel.transform.FindChild("fail").gameObject;

        // 追踪指引
        int taskId = m_GameSocket.taskCon.taskList[0].nid;
        _noviceGuidePanel = m_gBattleUI.transform.Find("MiddleRight/NoviceGuidePanel").gameObject;
        // The guide panel is shown only for these three task ids and hidden for any other.
        if (taskId == 100004 || taskId == 100005 || taskId == 100006)
        {
            _noviceGuidePanel.SetActive(true);
        }
        else
        {
            _noviceGuidePanel.SetActive(false);
        }
    }

    /// <summary>
    /// 胜利界面
    /// </summary>
    void SetResultPanel()
    {
        // Fills the result panel from the shared end node, then shows the win or fail half with
        // matching music.
        BattleEndNode battleEndNode = m_GameSocket.m_battleMessage.m_BattleEndNode;
        RoleInfoNode roleinfo = MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode;

        UILabel tmpLabel = _resultPanel.transform.FindChild("Obtain/exp").GetComponent<UILabel>();
        UILabel tmpLabel0 = _resultPanel.transform.FindChild("Obtain/Resource02Lab").GetComponent<UILabel>();
        UILabel tmpLabel1 = _resultPanel.transform.FindChild("Obtain/Resource02Num").GetComponent<UILabel>();
        // The resource name label is not reset, so it keeps the prefab text when neither type 3
        // nor type 4 is present.
        tmpLabel.text = "0";
        tmpLabel1.text = "0";

        //经验,魔素，荣誉
        foreach (BattleEndNode.GetResource resource in battleEndNode.m_Resource)
        {
            // Type 9 fills the experience label; types 4 and 3 share the second slot, so when both
            // appear the later one in the list wins; other types are ignored.
            if (resource.m_bType == 9)
            {
                tmpLabel.text = resource.m_nCount.ToString();
            }
            else if (resource.m_bType == 4)
            {
                tmpLabel0.text = "荣誉 :";
                tmpLabel1.text = resource.m_nCount.ToString();
            }
            else if (resource.m_bType == 3)
            {
                tmpLabel0.text = "魔素 :";
                tmpLabel1.text = resource.m_nCount.ToString();
            }
        }

        ///隐藏物品图标
        for (int i = 0; i < 5; ++i)
        {
            _winPanel.transform.FindChild(i.ToString()).gameObject.SetActive(false);
        }

        // Victory is decided by the winner id matching the player's role id.
        if (battleEndNode.m_nWinID == roleinfo.nRoleID)
        {
            _winPanel.SetActive(true);
            _failPanel.SetActive(false);
            MainScript.GetAnchor.GetComponent<MusicManager>().Play("sound_win");    // 音乐替换

            // Item i goes into child slot i, and an item id missing from the item table leaves its
            // slot hidden.
            for (int i = 0; i < battleEndNode.m_Item.Length; ++i)
            {
                BattleEndNode.GetItem item = battleEndNode.m_Item[i];
                if (!MainScript.GetDataBase.item.ContainsKey(item.m_nItemID))
                    continue;

                _winPanel.transform.FindChild(i.ToString()).gameObject.SetActive(true);

                BaseItemTemplate itemTmp = MainScript.GetDataBase.item[item.m_nItemID];
               
                UISprite spr = _winPanel.transform.FindChild(i.ToString() + "/texture").GetComponent<UISprite>();
                spr.spriteName = itemTmp.m_strIcon;
                UILabel label = _winPanel.transform.FindChild(i.ToString() + "/count").GetComponent<UILabel>();
                label.text = item.m_sCount.ToString();
            }
        }
        else
        {
            _winPanel.SetActive(false);
            _failPanel.SetActive(true);
            MainScript.GetAnchor.GetComponent<MusicManager>().Play("sound_lose");   // 音乐替换
        }
        _resultPanel.SetActive(true);

    }

    /// <summary>
    /// left selects the player's bar; fill is mp over mpmax, e.g. 30 of 120 gives 0.25. An mpmax of
    /// 0 gives Infinity, or NaN when mp is also 0.
    /// </summary>
    public void SetMpSprite(bool left, int mp, int mpmax)
    {
        if (m_spMyMp == null || m_spOtherMp == null) return;

        if (left)
        {
            m_spMyMp.fillAmount = mp / (float)(mpmax);
        }
        else
        {
            m_spOtherMp.fillAmount = mp / (float)(mpmax);
        }
    }

    /// <summary>
    /// The side is taken from BattleManager._leftHurt, not a parameter, and the HP stored in
    /// BattleManager is reduced and clamped at 0. With 500 of 1000 and damage 200 the fill is 0.3;
    /// damage 600 on 300 gives 0.
    /// </summary>
    public void SetHpSprite(int damage)
    {
        if (m_spMyHp == null || m_spOtherHp == null) return;

        if (_battleManager._leftHurt)
        {
            _battleManager._leftHp -= damage;
            if (_battleManager._leftHp < 0)
                _battleManager._leftHp = 0;
            m_spMyHp.fillAmount = _battleManager._leftHp / (float)(_battleManager._leftHpMax);
        }
        else
        {
            _battleManager._rightHp -= damage;
            if (_battleManager._rightHp < 0)
                _battleManager._rightHp = 0;
            m_spOtherHp.fillAmount = _battleManager._rightHp / (float)(_battleManager._rightHpMax);
        }        
    }

    void DoPartnerStart()
    {
        foreach (var p in _partners.Values)
        {
            p.DoStart();
        }
    }

    /// <summary>
    /// Called through SetServerRound on even server rounds to start every partner button's
    /// cooldown.
    /// </summary>
    void DoPartnerCD()
    {
        foreach (var p in _partners.Values)
        {
            p.GoCD();
        }
    }

    /// <summary>
    /// Releases the skill on the matching button and re-enables the others that SendPartnerReq
    /// disabled. An id not in _partners only logs, and every button is still re-enabled.
    /// </summary>
    public void DoPartnerSkill(int p)
    {
        if (!_partners.ContainsKey(p))
        {
            Debug.LogError("没找到 clickpartner : " + p);
        }
        foreach (var cp in _partners.Values)
        {
            if (cp._pid == p)
            {
                cp.ReleaseSkill();
            }
            else
            {
                cp.SetEnable();
            }
        }
    }

    /// <summary>
    ///  加载角色，怪物列表
    /// </summary>
    void ReturnLoadBattleRole()
    {
        BattleRequestNode battleRequest = MainScript.m_GameSocket.m_battleMessage.m_BattleRequestNode;
        RoleInfoNode roleinfo = MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode;

        if (m_gBattleUI != null)
        {
            Debug.LogWarning("update blood bar");
        }

        // Fighter creation is left to BattleManager, fed with the request node and the player's
        // role info.
        _battleManager.LoadAllPlayer(battleRequest, roleinfo);
    }

    /// <summary>
    /// 战斗开始 READY GO特效
    /// </summary>
    /// <param name="battleInitation"></param>
    /// <returns></returns>
    IEnumerator BattleStartEffect()
    {
        // Adds new TweenScale components on each call. Ready scales to (350, 200, 1) over 0.5
        // seconds, then after 1 second it is reset and moved to x = -2000. Go then shrinks from
        // (442, 400, 1) to (221, 200, 1) over 0.2 seconds and is hidden 0.5 seconds later.
        Transform ready = m_gBattleUI.transform.FindChild("B_Middle/BattlePanelReady");
        TweenScale tw = ready.gameObject.AddComponent<TweenScale>();

        Transform go = m_gBattleUI.transform.FindChild("B_Middle/BattlePanelGo");
        go.gameObject.SetActive(false);

        tw.enabled = true;
        tw.to = new UnityEngine.Vector3(350, 200, 1);

        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_ready");

        tw.duration = 0.5f;
        yield return new WaitForSeconds(1.0f);

        ready.localScale = Vector3.one;
        ready.localPosition = new Vector3(-2000, 0, 0);
        go.gameObject.SetActive(true);

        TweenScale tw1 = go.gameObject.AddComponent<TweenScale>();
        tw1.enabled = true;
        tw1.from = new Vector3(442, 400, 1);
        tw1.to = new Vector3(221, 200, 1);
        tw1.duration = 0.2f;
        yield return new WaitForSeconds(0.5f);

        go.gameObject.SetActive(false);
    }

    private void StartBuffDeath(int allRound)
    {
        BattleRoundStartNode roundStartNode = m_GameSocket.m_battleMessage.m_BattleRoundStartNode;
        BattleEndNode BattleEndNode = m_GameSocket.m_battleMessage.m_BattleEndNode;
    }

    /// <summary>
    /// 计算最大回合数
    /// </summary>
    public void CountMaxRound()
    {
        // Takes the last key in enumeration order, not the largest. Keys 0, 1, 2 give m_nRound 3,
        // and an empty dictionary gives 1.
        int battleEnd = 0;
        foreach (int i in MainScript.m_GameSocket.m_battleMessage.m_dicBattleStartNode.Keys)
        {
            battleEnd = i;
        }
        m_nRound = battleEnd + 1;
    }

    IEnumerator BattleRound(BattleInfoNode node)
    {
        // A null node logs the current round and ends the coroutine without touching the display.
        if (node == null)
        {
            Debug.LogError("错误的回合:" + m_nCurRound);
            yield break;
        }
        Debug.LogWarning("服务器回合数： " + node.m_sRound);
        if (node.m_sRound % 2 == 0)
        {
            SetServerRound();
        }

        // The displayed round is m_sRound / 2 + 1 split into digits. m_sRound 23 gives 12, so the
        // ones sprite is "noround_02" and the tens sprite is "noround_01"; m_sRound 0 shows 1 with
        // a zero tens digit.
        int serverRound = node.m_sRound / 2;

        int i0 = (serverRound + 1) % 10;
        int i1 = (serverRound + 1) / 10;

        m_spRound0.spriteName = "noround_0" + i0;
        m_spRound1.spriteName = "noround_0" + i1;

        // BattleRound builds a new BattleInfoNode from the received node and waits for
        // BattleManager to play it.
        BattleInfoNode newNode = new BattleInfoNode(node);
        yield return StartCoroutine(_battleManager.BattleRound(newNode));
    }

    private void SetServerRound()
    {
        DoPartnerCD();
    }

    #endregion

    #region 战斗结束相关
    public void ImmediatelyBattleEnd()
    {
        // Runs the end sequence as a coroutine, so it still waits behind m_isPlay before showing
        // results.
        StartCoroutine(PlayBattleEnd(true));
    }

    public void DoEnd()
    {
        // Stops every coroutine on this component first, including the countdown and any waiting
        // NextBattle, before the panel is destroyed.
        StopAllCoroutines();

        if (m_gBattleUI != null)
        {
            LoadResources.DestoryObject(m_gBattleUI);
        }

        m_bBattleState = false;
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform.localPosition = new Vector3(0, 0, 10);
        // Tells the server the player is back from battle with sub id 2 and an empty body; the
        // failure-tip exit through BattleClick_End_Event does not send this packet.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (short)ProtocalType.CMSG_Misc_RequestBack, 2);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public IEnumerator PlayBattleEnd(bool ifFast = false)
    {
        while (m_isPlay)
        {
            yield return null;
        }

        //战斗结算
        SetResultPanel();

        // Started by name so FailTipsHandle can stop it with StopCoroutine("SettlementCountdown"),
        // because Unity stops coroutines by name only when they were started that way.
        yield return StartCoroutine("SettlementCountdown");//战斗结算倒计时

        DoEnd();

        Debug.Log("退出副本++++++++++++++++++++++++");
    }



    /// <summary>
    /// Clears the panel's UI state and the cached round and start nodes; the end node is left for
    /// the caller to clear.
    /// </summary>
    public void ClearAllBattleMemory()
    {
        if (m_gBattleUI != null)
        {
            m_gBattleUI.GetComponent<UIBattleHandle>().ClearUIInfo();
        }

        MainScript.m_GameSocket.m_battleMessage.m_ListBattleRoundStartNode.Clear();
        MainScript.m_GameSocket.m_battleMessage.m_dicBattleStartNode.Clear();
    }

    /// <summary>
    /// 战斗结束
    /// </summary>
    /// <param name="battleInfomation"></param>
    /// <returns></returns>
    public IEnumerator BattleEnd(BattleEndNode node)
    {
        // The node argument is replaced below by the shared end node, and the countdown is started
        // without being awaited.
        m_gBattleUI.GetComponent<UIBattleHandle>().InitUIInfo();//战斗结束以后恢复UI坐标

        Debug.Log("m_nCurRound:" + m_nCurRound + "m_nRound:" + m_nRound);
            
        m_bStartBattle = false;
        m_gBattleUI.GetComponent<UIBattleHandle>().ParnterInit(0);//取消伙伴出战状态

        node = MainScript.m_GameSocket.m_battleMessage.m_BattleEndNode;

        m_gBattleUI.transform.FindChild("B_Middle/BattlePanelClearing").gameObject.gameObject.SetActive(true);

        UISprite winSpr = m_gBattleUI.transform.FindChild("B_Middle/BattlePanelClearing/BattlePanel_Clearing_WinIcon").GetComponent<UISprite>();

        string mus = string.Empty;

        StartCoroutine("SettlementCountdown");//战斗结算倒计时

        yield break;      
    }

    // 战斗结算倒计时
    IEnumerator SettlementCountdown()
    {
        if (m_gBattleUI == null) { yield break; }
        UILabel timeLabel = _resultPanel.transform.FindChild("time").GetComponent<UILabel>();
        if (timeLabel == null) yield break;

        int leftTime = CountDownTime();

        for (int i = 0; i <= leftTime; i++)
        {
            timeLabel.text = (leftTime - i).ToString();
            yield return new WaitForSeconds(1.0f);
        }
    }

    int CountDownTime()
    {
        // Fixed countdown length in seconds for SettlementCountdown.
        return 3;
    }
    #endregion

    #region 其他
    public void FailTipsHandle(int index)
    {
        // The countdown is stopped and BattleClick_End_Event then stops all coroutines, so
        // PlayBattleEnd never reaches DoEnd on this path. m_BattleComeFormType is reset to NONE
        // except for WORLDBOSS and BLACKANDWHITE; index 0 to 3 then opens a main-interface window,
        // and any other index only closes the battle.
        StopCoroutine("SettlementCountdown");
        if (m_BattleComeFormType != BattleComeFormType.WORLDBOSS && m_BattleComeFormType != BattleComeFormType.BLACKANDWHITE)
            m_BattleComeFormType = BattleComeFormType.NONE;
        BattleClick_End_Event();

        switch (index)
        {
            case 0:
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().Main_StrengthenBt_Event(0);
                break;
            case 1:
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().Main_PartnerBt_Event();
                break;
            case 2:
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().Main_SkillBt_Event(0);
                break;
            case 3:
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().Main_MagicBt_Event();
                break;
        }
    }

    /// <summary>
    /// 点击结束战斗
    /// </summary>
    private void BattleClick_End_Event()
    {
        // Moves the main window back, clears battle data and stops coroutines on both the panel
        // handler and this component. It then destroys the panel and nulls m_gBattleUI, so the
        // next InitBattle passes its guard.
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform.localPosition = new Vector3(0f, 0f, 10f);

        ClearAllBattleMemory();
        m_gBattleUI.GetComponent<UIBattleHandle>().StopAllCoroutines();
        StopAllCoroutines();
        if (m_gBattleUI != null)
        {
            m_bBattleState = false;
            m_bEndBattle = false;
            BattleEndFlag = false;
            m_nCurRound = 0;
            MainScript.m_GameSocket.m_battleMessage.m_BattleEndNode.Clear();

            LoadResources.DestoryObject(m_gBattleUI);
            m_gBattleUI = null;
        }

        // A pending scene switch takes precedence over re-locating the player; when neither flag
        // is set the player stays where they were.
        if (MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().battleChangeScene)
        {	// 挑战世界boss后跳转Scene
            MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().SwitchScene();
        }
        else if (MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().battleLocateFlag)
        {	// 副本，战斗后在副本中站立
            Vector3 newPos = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().battleLocatePos;
            MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().LocateMe(newPos);
        }
    }

    private void BattleClick_EndBattle_Event()
    {
        // Players below level 37 only get the floating tip; otherwise m_bEndBattle is set before
        // the immediate-end request goes out with a fixed length of 12.
        int level = m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
        if (level < 37)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("37级开放", new Vector3(0, 0, -1), Color.green);
            return;
        }

        m_bEndBattle = true;
        Debug.Log("发送立刻战斗结束");
        MainScript.m_GameSocket.m_SendCache.BeginWrite(12, (short)ProtocalType.SMSG_Battle, (short)ESendEntry.ND_ED_WANNAGOIMMEDIATEBATTLEAEND);
        MainScript.m_GameSocket.Send();
    }
    #endregion

    /// <summary>
    /// 发送请求进入副本
    /// </summary>
    /// <param name="mapId"></param>
    public void SendEnterRaid(int mapId)
    {
        MainScript.m_GameSocket.m_SendCache.BeginWrite(MainScript.m_GameSocket.GetByteLenght(1, 0), (short)ProtocalType.CMSG_Misc_RequestBack,
                                                       (short)ESendEntry.ND_ED_DUNGEONENTERID);
        // The map id is cast to a short, so values outside the short range wrap.
        MainScript.m_GameSocket.m_SendCache.WriteShort((short)mapId);
        MainScript.m_GameSocket.m_SendCache.EndWrite();
        MainScript.m_GameSocket.Send();
    }

    public void SendEnterRaid2(int monsterid) // 往服务器发送获取掉宝率的请求
    {
        MainScript.m_GameSocket.m_SendCache.BeginWrite(MainScript.m_GameSocket.GetByteLenght(0, 1), (short)ProtocalType.CMSG_Misc_RequestBack,
                                                       (short)ESendEntry.ND_ED_ENTERRAIDANDCHECKMONSTERTHROE);
        MainScript.m_GameSocket.m_SendCache.WriteInt(monsterid);
        MainScript.m_GameSocket.m_SendCache.EndWrite();
        MainScript.m_GameSocket.Send();
    }

    /// <summary>
    /// Dispatches server notifications by state; BattleFail, ImmediatelyBattleEnd and
    /// Battle_Partner_Auto are accepted and do nothing.
    /// </summary>
    public void ReceiveData(ReceiveState state)
    {
        switch (state)
        {
            case ReceiveState.Initation:
                {
                    // InitBattle runs on this instance whenever the anchor object carries any
                    // BattleHandle component.
                    if (MainScript.GetAnchor.GetComponent<BattleHandle>() != null)
                    {
                        InitBattle();
                    }
                    break;
                }
            case ReceiveState.BattleFail:
                {
                    break;
                }
            case ReceiveState.BattleRoundStart:
                {
                    m_bBattleAgainFalg = true;
                    // Re-init goes through BattleInitAgain so the resend request waits until the
                    // scene has finished its first load.
                    StartCoroutine(BattleInitAgain());
                    break;
                }
            case ReceiveState.BattleInfo:
                {
                    // Passes the node held at this moment; the round waits in NextBattle until
                    // m_isPlay clears.
                    StartCoroutine(NextBattle(MainScript.m_GameSocket.m_battleMessage.m_BattleInfoNode));
                    break;
                }
            case ReceiveState.BattleResult:
                {
                    Debug.LogWarning("BattleResult");
                    m_bEndBattle = true;
                    ImmediatelyBattleEnd();
                    break;
                }
            // 伙伴冷却时间
            case ReceiveState.BattleParent:
                {
                    BattleParentNode parent = m_GameSocket.m_battleMessage.m_BattleParentNode;
                    // A nonzero m_sOk re-enables every partner button; zero leaves them as
                    // SendPartnerReq set them.
                    if (parent.m_sOk != 0)
                    {
                        foreach (ClickSelectPartner p in _partners.Values)
                        {
                            p.SetEnable();
                        }
                    }
                    Debug.Log("伙伴冷却时间： " + parent.m_sOk);
                    break;
                }
            case ReceiveState.ImmediatelyBattleEnd:
                {
                    break;
                }
            case ReceiveState.Battle_Buff_List:
                {
                    if (MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>() != null)
                    {
                        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().SetGolbalBuff();
                    }

                    break;
                }

            case ReceiveState.Battle_Partner_Auto:        
            {
                break;
            }
        }
    }
}
