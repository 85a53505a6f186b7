using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAMEMESSAGE;

/// <summary>
/// 门派主界面: 没有门派时是门派列表(申请/创建), 有门派时是门派信息、成员、申请、职位和建筑
/// </summary>
public class SchoolMainPanelHandle : MonoBehaviour
{
    private const int ITEM_HEIGHT = 60;     //列表一行的高度
    private GameSocket m_GameSocket;
    private GameObject m_SchoolListWindow = null;   //门派列表窗口
    private GameObject m_SchoolMainWindow = null;   //门派主窗口
    private GameObject m_itemPrefab;
    private int m_selectPlayer = 0;         //选中的成员
    private short m_selectPosition = 0;     //选中的职位

    void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;
        m_itemPrefab = Resources.Load("Windows/School/SchoolItem") as GameObject;
    }

    #region 窗口

    //打开门派界面: 没有门派时打开门派列表
    public void OpenSchoolMainWindow()
    {
        // A school id of 0 means the role has no school, so the list window for applying or
        // creating is shown instead of the main window. SchoolMessage sets this id from each info
        // reply and resets it when the player leaves.
        if (m_GameSocket.m_roleMessage.m_roleInfoNode.SchoolId == 0)
        {
            if (m_SchoolListWindow == null)
            {
                m_SchoolListWindow = LoadResources.GetResourceObject("Windows/School/SchoolListPanel", MainScript.GetAnchor.transform);
                m_SchoolListWindow.transform.localPosition = new Vector3(0, 0, -10);
                MainScript.SetCurOpenUI(m_SchoolListWindow);
            }
            SendSchool(SCHOOL_MSG.LOOK_SCHOOL_LIST);
        }
        else
        {
            if (m_SchoolMainWindow == null)
            {
                m_SchoolMainWindow = LoadResources.GetResourceObject("Windows/School/SchoolMainPanel", MainScript.GetAnchor.transform);
                m_SchoolMainWindow.transform.localPosition = new Vector3(0, 0, -10);
                MainScript.SetCurOpenUI(m_SchoolMainWindow);
            }
            SendSchool(SCHOOL_MSG.QUEST_SCHOOL_INFO);
        }
    }

    public void CloseSchoolWindow()
    {
        if (m_SchoolListWindow != null)
        {
            Destroy(m_SchoolListWindow);
            m_SchoolListWindow = null;
        }
        if (m_SchoolMainWindow != null)
        {
            Destroy(m_SchoolMainWindow);
            m_SchoolMainWindow = null;
        }
        Resources.UnloadUnusedAssets();
    }

    //刷新门派界面上的玩家银两和贡献
    public void UpdateSchoolMainMoney()
    {
        if (m_SchoolMainWindow == null)
        {
            return;
        }
        Dictionary<MoneyType, int> money = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap;
        SetLabel(m_SchoolMainWindow.transform, "PlayerMoney", money.ContainsKey(MoneyType.MT_COIN) ? money[MoneyType.MT_COIN].ToString() : "0");
        SetLabel(m_SchoolMainWindow.transform, "Contribution", m_GameSocket.m_SchoolMessage.m_MySchoolInfo.myContribution.ToString());
    }

    private void UpdateSchoolInfo()
    {
        if (m_SchoolMainWindow == null)
        {
            return;
        }
        MySchoolInfo info = m_GameSocket.m_SchoolMessage.m_MySchoolInfo;
        Transform win = m_SchoolMainWindow.transform;
        SetLabel(win, "Name", info.schoolName);
        SetLabel(win, "Level", info.schoolLv.ToString());
        SetLabel(win, "Master", info.masterName);
        SetLabel(win, "Member", info.memberNum + "/" + GetMaxMember(info));
        SetLabel(win, "Money", info.schoolMoney.ToString());
        SetLabel(win, "Notice", info.notice);
        SetLabel(win, "CD", info.cdTime > 0 ? string.Format("{0:00}:{1:00}", info.cdTime / 60, info.cdTime % 60) : string.Empty);
        UpdateSchoolMainMoney();
    }

    //门派人数上限: 主殿(建筑id 1)等级对应的人数
    private int GetMaxMember(MySchoolInfo info)
    {
        int lv = info.buildingLvList.Count > 0 ? info.buildingLvList[0] : 0;
        BaseSchoolBuildingTemplate t = GetBuilding(1, lv);
        return t != null ? t.m_maxpepole : 0;
    }

    private BaseSchoolBuildingTemplate GetBuilding(int id, int lv)
    {
        return MainScript.GetDataBase.schoolBuildingList.Find(item => item.m_buildingid == id && item.m_lv == lv);
    }

    public static void SetLabel(Transform root, string path, string text)
    {
        Transform t = root.FindChild(path);
        if (t != null)
        {
            t.GetComponent<UILabel>().text = text;
        }
    }

    //倒计时, 每秒刷新一次 (also the guild boss and school fight windows')
    public static IEnumerator CountDown(UILabel label, int time)
    {
        while (time >= 0 && label != null)
        {
            label.text = string.Format("{0:00}:{1:00}", time / 60, time % 60);
            yield return new WaitForSeconds(1);
            time--;
        }
    }

    private void ShowTip(string str)
    {
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(str, new Vector3(0, 0, -1));
    }

    private void ShowResult(string ok, string fail)
    {
        ShowTip(m_GameSocket.m_SchoolMessage.m_bResult == 0 ? ok : fail);
    }

    //清空列表, 列表行由 SchoolItem 生成
    private Transform ClearList(GameObject window)
    {
        Transform panel = window.transform.FindChild("ListPanel");
        for (int i = panel.childCount - 1; i >= 0; i--)
        {
            Destroy(panel.GetChild(i).gameObject);
        }
        return panel;
    }

    // One row per entry; its button sends functionName(index) to the handle.
    private Transform AddRow(Transform panel, int i, string functionName, int index, params string[] labels)
    {
        GameObject row = Instantiate(m_itemPrefab) as GameObject;
        row.name = "Item" + i;
        row.transform.parent = panel;
        row.transform.localPosition = new Vector3(0, -ITEM_HEIGHT * i, -1);
        row.transform.localScale = Vector3.one;
        for (int j = 0; j < labels.Length; j++)
        {
            SetLabel(row.transform, "Label" + j, labels[j]);
        }
        if (functionName != null)
        {
            UIGameButtonMessage.Set(row.transform, index, functionName);
        }
        return row.transform;
    }

    private void ShowSchoolList()
    {
        if (m_SchoolListWindow == null)
        {
            return;
        }
        Transform panel = ClearList(m_SchoolListWindow);
        List<SchoolListNode> list = m_GameSocket.m_SchoolMessage.m_SchoolList;
        for (int i = 0; i < list.Count; i++)
        {
            SchoolListNode node = list[i];
            AddRow(panel, i, "SchoolApply_Event", node.schoolId, node.name, node.lv.ToString(), node.masterName,
                node.memberNum.ToString(), node.bApply == 1 ? "取消申请" : "申请");
        }
    }

    private void ShowMembers(List<SchoolMemberNode> list, bool full)
    {
        if (m_SchoolMainWindow == null)
        {
            return;
        }
        Transform panel = ClearList(m_SchoolMainWindow);
        for (int i = 0; i < list.Count; i++)
        {
            SchoolMemberNode node = list[i];
            if (full)
            {
                AddRow(panel, i, "SelectMember_Event", node.playerId, node.name, node.lv.ToString(), GetPositionName(node.position),
                    node.contribution.ToString(), node.online == 1 ? "在线" : "离线");
            }
            else
            {
                AddRow(panel, i, null, 0, node.name, node.lv.ToString());
            }
        }
    }

    private void ShowApplyList()
    {
        if (m_SchoolMainWindow == null)
        {
            return;
        }
        Transform panel = ClearList(m_SchoolMainWindow);
        List<SchoolMemberNode> list = m_GameSocket.m_SchoolMessage.m_ApplyList;
        for (int i = 0; i < list.Count; i++)
        {
            Transform row = AddRow(panel, i, null, 0, list[i].name, list[i].lv.ToString());
            UIGameButtonMessage.Set(row.FindChild("OkBtn"), list[i].playerId, "ApplyOk_Event");
            UIGameButtonMessage.Set(row.FindChild("RefuseBtn"), list[i].playerId, "ApplyRefuse_Event");
        }
    }

    private void ShowPositions()
    {
        if (m_SchoolMainWindow == null)
        {
            return;
        }
        Transform panel = ClearList(m_SchoolMainWindow);
        List<SchoolPositionNode> list = m_GameSocket.m_SchoolMessage.m_PositionList;
        for (int i = 0; i < list.Count; i++)
        {
            AddRow(panel, i, "SelectPosition_Event", list[i].id, list[i].name, list[i].num + "/" + list[i].maxNum);
        }
    }

    private string GetPositionName(short id)
    {
        SchoolPositionNode node = m_GameSocket.m_SchoolMessage.m_PositionList.Find(item => item.id == id);
        return node != null ? node.name : "成员";
    }

    //建筑列表: 名称, 等级, 升级所需资金
    private void ShowBuildings()
    {
        if (m_SchoolMainWindow == null)
        {
            return;
        }
        Transform panel = ClearList(m_SchoolMainWindow);
        List<int> list = m_GameSocket.m_SchoolMessage.m_MySchoolInfo.buildingLvList;
        for (int i = 0; i < list.Count; i++)
        {
            BaseSchoolBuildingTemplate cur = GetBuilding(i + 1, list[i]);
            BaseSchoolBuildingTemplate next = GetBuilding(i + 1, list[i] + 1);
            AddRow(panel, i, "UpgradeBuilding_Event", i, cur != null ? cur.m_name : string.Empty, list[i].ToString(),
                next != null ? next.m_cost.ToString() : "已满级");
        }
    }

    #endregion

    #region 按钮事件

    public void SchoolApply_Event(int schoolId)
    {
        SchoolListNode node = m_GameSocket.m_SchoolMessage.m_SchoolList.Find(item => item.schoolId == schoolId);
        SendSchool(node != null && node.bApply == 1 ? SCHOOL_MSG.CANCEL_APPLY_SCHOOL : SCHOOL_MSG.APPLY_INTO_SCHOOL, schoolId);
    }

    public void SchoolCreate_Event()
    {
        string name = m_SchoolListWindow.transform.FindChild("CreateInput").GetComponent<UIInput>().text;
        if (name.Length < 2 || name.Length > 4)
        {
            ShowTip("请输入2-4个字的门派名称");
            return;
        }
        SendSchool(SCHOOL_MSG.CREATE_NEW_SCHOOL, name);
    }

    public void SchoolMember_Event() { SendSchool(SCHOOL_MSG.QUEST_SCHOOL_MEMBER); }
    public void SchoolApplyList_Event() { SendSchool(SCHOOL_MSG.LOOK_APPLY_LIST); }
    public void SchoolPosition_Event() { SendSchool(SCHOOL_MSG.LOOK_POSITIONS); }
    public void SchoolBuilding_Event() { ShowBuildings(); }
    public void SchoolExit_Event() { SendSchool(SCHOOL_MSG.EXIT_SCHOOL); }
    public void SchoolClearCD_Event() { SendSchool(SCHOOL_MSG.CLEAR_BUILDING_CD); }
    public void SchoolAccuse_Event() { SendSchool(SCHOOL_MSG.ACCUSE_MASTER); }
    public void SchoolGotoScene_Event() { SendSchool(SCHOOL_MSG.GOTO_SCHOOL_SCENE); CloseSchoolWindow(); }
    public void ApplyOk_Event(int playerId) { SendSchool(SCHOOL_MSG.OK_APPLY, playerId); }
    public void ApplyRefuse_Event(int playerId) { SendSchool(SCHOOL_MSG.REFUSE_APPLY, playerId); }
    public void SelectMember_Event(int playerId) { m_selectPlayer = playerId; }

    public void SelectPosition_Event(int id)
    {
        m_selectPosition = (short)id;
        SendSchool(SCHOOL_MSG.POSITION_MEMBER_LIST, m_selectPosition);
    }

    public void UpgradeBuilding_Event(int index)
    {
        SendSchool(SCHOOL_MSG.UPGRADE_BUILDING, (byte)index);
    }

    public void SchoolKick_Event()
    {
        if (m_selectPlayer != 0)
        {
            SendSchool(SCHOOL_MSG.KICK_OUT, m_selectPlayer);
        }
    }

    //任命选中的成员为选中的职位
    public void SchoolAppoint_Event()
    {
        if (m_selectPlayer != 0 && m_selectPosition != 0)
        {
            SendSchool(SCHOOL_MSG.SET_POSITION, m_selectPlayer, m_selectPosition);
        }
    }

    public void SchoolPositionName_Event()
    {
        string name = m_SchoolMainWindow.transform.FindChild("PositionInput").GetComponent<UIInput>().text;
        if (m_selectPosition != 0 && name.Length > 0)
        {
            SendSchool(SCHOOL_MSG.CHANGE_POSITION_NAME, m_selectPosition, name);
        }
    }

    public void SchoolNotice_Event()
    {
        SendSchool(SCHOOL_MSG.CHANGE_SCHOOL_NOTICE, m_SchoolMainWindow.transform.FindChild("NoticeInput").GetComponent<UIInput>().text);
    }

    public void SchoolDonate_Event()
    {
        int money = 0;
        int.TryParse(m_SchoolMainWindow.transform.FindChild("DonateInput").GetComponent<UIInput>().text, out money);
        if (money <= 0)
        {
            ShowTip("请输入捐赠的银两");
            return;
        }
        SendSchool(SCHOOL_MSG.DONATE_MOMEY, money);
    }

    //门派商店(掌门令商店)
    public void SchoolShop_Event()
    {
        MainScript.GetAnchor.GetComponent<UIGameShopHandle>().OpenShopWindow(3);
    }

    //切换是否显示门派信息
    public void SchoolShow_Event()
    {
        SendSchool(SCHOOL_MSG.CHANGE_SHOW_SCHOOL, (byte)(m_GameSocket.m_roleMessage.m_roleInfoNode.isShowSchool == 1 ? 0 : 1));
    }

    #endregion

    /// <summary>
    /// Writes one school request: main command SCHOOLMESSAGE, the given sub-command, then each
    /// field by its type (int, short, byte, or string with a short length).
    /// </summary>
    private void SendSchool(SCHOOL_MSG sub, params object[] fields)
    {
        int len = 12;
        foreach (object f in fields)
        {
            if (f is int) len += 4;
            else if (f is short) len += 2;
            else if (f is byte) len += 1;
            else len += 2 + System.Text.Encoding.UTF8.GetByteCount((string)f);
        }
        Cache cache = m_GameSocket.m_SendCache;
        cache.BeginWrite(len, (int)GAMEMAINCMD.SCHOOLMESSAGE, (int)sub);
        foreach (object f in fields)
        {
            if (f is int) cache.WriteInt((int)f);
            else if (f is short) cache.WriteShort((short)f);
            else if (f is byte) cache.WriteByte((byte)f);
            else cache.WriteString((string)f, (short)System.Text.Encoding.UTF8.GetByteCount((string)f));
        }
        cache.EndWrite();
        m_GameSocket.Send();
    }

    public void ReceiveData(ReceiveState state)
    {
        SchoolMessage msg = m_GameSocket.m_SchoolMessage;
        switch (state)
        {
            case ReceiveState.SchoolList:
                ShowSchoolList();
                break;
            case ReceiveState.SchoolApplyIn:
                ShowResult("申请已发送", "申请失败");
                ShowSchoolList();
                break;
            case ReceiveState.SchoolApplyInCancel:
                ShowResult("已取消申请", "取消申请失败");
                ShowSchoolList();
                break;
            case ReceiveState.CreateSchool:
                // 0成功 1名字已存在 2银两或等级不足
                ShowTip(msg.m_bResult == 0 ? "门派创建成功" : (msg.m_bResult == 1 ? "门派名字已存在" : "银两或等级不足，无法创建门派"));
                if (msg.m_bResult == 0)
                {
                    CloseSchoolWindow();
                    SendSchool(SCHOOL_MSG.QUEST_SCHOOL_INFO);
                }
                break;
            case ReceiveState.SucceedIntoSchool:
                ShowTip("您已成功加入门派");
                CloseSchoolWindow();
                SendSchool(SCHOOL_MSG.QUEST_SCHOOL_INFO);
                break;
            case ReceiveState.questSchoolInfo:
                UpdateSchoolInfo();
                break;
            case ReceiveState.questSchoolMenberList:
                ShowMembers(msg.m_MemberList, true);
                break;
            case ReceiveState.SchoolApplyList:
                ShowApplyList();
                break;
            case ReceiveState.SchoolOkApply:
            case ReceiveState.SchoolRefuseApply:
                ShowResult("操作成功", "操作失败");
                ShowApplyList();
                break;
            case ReceiveState.KickOutSchool:
                ShowResult("已将该成员踢出门派", "没有权限");
                ShowMembers(msg.m_MemberList, true);
                break;
            case ReceiveState.EixtSchool:
            case ReceiveState.BeKickOutSchool:
                if (state == ReceiveState.EixtSchool && msg.m_bResult != 0)
                {
                    ShowTip("掌门不能退出门派");
                    break;
                }
                ShowTip(state == ReceiveState.EixtSchool ? "您已退出门派" : "您已被踢出门派");
                CloseSchoolWindow();
                MainScript.GetAnchor.GetComponent<UIGameShopHandle>().BeKickOutSchoolHandle();
                break;
            case ReceiveState.SchoolLookPosition:
                ShowPositions();
                break;
            case ReceiveState.PositionMemberList:
                ShowMembers(msg.m_PositionMemberList, false);
                break;
            case ReceiveState.SchoolSetPosition:
                ShowResult("任命成功", "任命失败");
                SendSchool(SCHOOL_MSG.LOOK_POSITIONS);
                break;
            case ReceiveState.ChangePositionName:
                ShowResult("头衔修改成功", "头衔修改失败");
                ShowPositions();
                break;
            case ReceiveState.ChangePositionNotice:
                ShowResult("公告修改成功", "公告修改失败");
                UpdateSchoolInfo();
                break;
            case ReceiveState.DonateMoney:
                ShowResult("捐赠成功", "银两不足");
                UpdateSchoolInfo();
                break;
            case ReceiveState.UpgradeSchool:
                ShowResult("建筑升级成功", "门派资金不足或建筑冷却中");
                UpdateSchoolInfo();
                ShowBuildings();
                break;
            case ReceiveState.questClearSchoolCD:
                ShowResult("冷却已清除", "钻石不足");
                UpdateSchoolInfo();
                break;
            case ReceiveState.questSchoolPosition:
                ShowResult("批斗掌门成功", "暂时无法批斗掌门");
                break;
            case ReceiveState.SchoolShopBuy:
                ShowResult("兑换成功", "贡献不足");
                MainScript.GetAnchor.GetComponent<UIGameShopHandle>().UpdateMoneyInfo();
                break;
            case ReceiveState.ShowSchool:
                ShowResult("设置成功", "设置失败");
                break;
            case ReceiveState.GuildRename:
                MainScript.GetAnchor.GetComponent<RenameHandle>().GuildRenameResponse();
                if (msg.m_GuildRenameNode.sResult == 0)
                {
                    SendSchool(SCHOOL_MSG.QUEST_SCHOOL_INFO);
                }
                break;
        }
    }
}
