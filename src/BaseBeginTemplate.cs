using System;

/// <summary>
/// One begin-activity reward row: money, items "[id，count]" and a partner.
/// </summary>
[System.Serializable]
public class BaseBeginTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("name")]
    public string m_strName;                 //名称
    [ColumnMapping("topup")]
    public int m_nTopup;                     //充值数
    [ColumnMapping("gold")]
    public int m_nGold;                      //金条
    [ColumnMapping("silver")]
    public int m_nSilver;                    //银两
    [ColumnMapping("exp")]
    public int m_nExp;                       //经验
    /// <summary>
    /// Per the class summary, each item column is a "[id，count]" string with a full-width comma.
    /// </summary>
    [ColumnMapping("item1")]
    public string m_strItem1;                //道具1
    [ColumnMapping("item2")]
    public string m_strItem2;                //道具2
    [ColumnMapping("item3")]
    public string m_strItem3;                //道具3
    [ColumnMapping("item4")]
    public string m_strItem4;                //道具4
    [ColumnMapping("item5")]
    public string m_strItem5;                //道具5
    [ColumnMapping("partnerid")]
    public int m_nPartnerID;                 //伙伴
}
