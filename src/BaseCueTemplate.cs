using System;

/// <summary>
/// One prompt row: the text (each % takes one server argument) and the channels it goes to (1 = on).
/// </summary>
[System.Serializable]
public class BaseCueTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("msg")]
    public string m_strMsg;                  //提示内容
    [ColumnMapping("system")]
    public int m_nSystem;                    //系统
    [ColumnMapping("gang")]
    public int m_nGang;                      //帮派
    [ColumnMapping("notice")]
    public int m_nNotice;                    //公告
    [ColumnMapping("note")]
    public int m_nNote;                      //飘字
    [ColumnMapping("feedback")]
    public int m_nFeedback;                  //反馈
    [ColumnMapping("mail")]
    public int m_nMail;                      //邮件
    [ColumnMapping("msgbox")]
    public int m_nMsgBox;                    //弹框
}
