/*
 * Builds the client's guild lesson requests. Each Send method writes a header into
 * m_GameSocket.m_SendCache with OpCode.SchoolLessonMessage and a sub code (0 open, 1 enter/exit, 4
 * box), adds its payload, then calls EndWrite and Send in that order. m_GameSocket is copied from
 * MainScript in Start, so no request can go out before Start has run.
 */
using UnityEngine;

/// <summary>
/// 帮会养心课请求
/// </summary>
public class SchoolLessonHandle : MonoBehaviour {
    public GameSocket m_GameSocket;

    void Start() {
        m_GameSocket = MainScript.m_GameSocket;
    }

    //发送开启养心课
    public void SendOpenSchoolLensson() {
        Debug.Log("发送开启养心课信息");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)OpCode.SchoolLessonMessage, 0);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    //发送玩家进入范围退出范围
    public void SendEnterAndExitSchoolLensson(byte flag) {
        Debug.Log("发送玩家进入养心课范围");
        // The flag byte is the only payload. UISchoolLesson passes 0 when the player comes within
        // range and 1 when the player leaves it.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0, 0), (int)OpCode.SchoolLessonMessage, 1);
        m_GameSocket.m_SendCache.WriteByte(flag);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    //领取宝箱
    public void SendGetSchoolLenssonBox(int id) {
        Debug.Log("发送领取宝箱" + id);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)OpCode.SchoolLessonMessage, 4);
        m_GameSocket.m_SendCache.WriteInt(id);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public void SendOpenSchoolLessonHandle() {
        int curLv = GetGuildBuildingYxkLv();
        Debug.Log("开启帮会养心课等级 ： " + curLv);
        // A level of -1 from GetGuildBuildingYxkLv, returned when there is no building data, also
        // lands here.
        if (curLv <= 0) {
            Debug.Log("养心殿无等级 无法开启");
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("养心殿等级不足，无法开启养心课",
                                                                                          new Vector3(0, 0, -1));
            return;
        }

        // Nothing is sent at this point; the string names this class's SendOpenSchoolLensson for
        // the choice window.
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("开启养心课需要消耗资金：[ffe600]" + 3000,
            "SendOpenSchoolLensson",false);
    }

    /// <summary>
    /// 获得帮会养心殿等级
    /// </summary>
    public int GetGuildBuildingYxkLv() {
        MySchoolInfo info = m_GameSocket.m_SchoolMessage.m_MySchoolInfo;
        int r = 0;
        // The value at index 2 is read only when the list holds more than five entries. With five
        // or fewer entries, or with no info, the result is -1.
        if (info != null && info.buildingLvList != null && info.buildingLvList.Count>5) {
            r = info.buildingLvList[2];
            return r;
        }
        return -1;
    }
}
