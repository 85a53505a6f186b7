using System;

/// <summary>
/// World boss buff level: price and bonus percent.
/// </summary>
[System.Serializable]
public class BaseBossBuffTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //等级
    [ColumnMapping("price")]
    public int m_nPrice;                     //价格
    [ColumnMapping("note")]
    public int m_nNote;                      //加成
}
