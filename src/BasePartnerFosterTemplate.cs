/*
 * Holds one fostering option keyed by m_type rather than by an id: a name, the id and count of the
 * item it consumes, a token cost and a VIP level. All values except the name are ints.
 */
using System;

[System.Serializable]
public class BasePartnerFosterTemplate
{
    [ColumnMapping("type")]
    public int m_type;                   //类型
    [ColumnMapping("name")]
    public string m_name;                //类型名
    [ColumnMapping("needitem")]
    public int m_needItem;               //消耗道具id
    [ColumnMapping("needcount")]
    public int m_needCount;              //消耗道具数量
    [ColumnMapping("rmb")]
    public int m_rmb;                    //消耗元宝数
    [ColumnMapping("needvip")]
    public int m_needVip;               //所需vip等级




}
