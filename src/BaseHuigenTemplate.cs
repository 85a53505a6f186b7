using System;

/// <summary>
/// Huigen cost, keyed by book*10 + level.
/// </summary>
[System.Serializable]
public class BaseHuigenTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("costsilver")]
    public int m_nCostSilver;                //花费银两
}
