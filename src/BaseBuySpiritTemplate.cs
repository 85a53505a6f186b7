using System;

/// <summary>
/// Stamina price tier: purchases up to count cost rmb diamonds.
/// </summary>
[System.Serializable]
public class BaseBuySpiritTemplate
{
    [ColumnMapping("id")]
    public int m_id;                         //编号
    [ColumnMapping("count")]
    public int m_count;                      //次数
    [ColumnMapping("rmb")]
    public int m_rmb;                        //钻石
}
