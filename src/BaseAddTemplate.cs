using System;

/// <summary>
/// Equipment attribute factor, keyed by attribute index.
/// </summary>
[System.Serializable]
public class BaseAddTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //属性编号
    [ColumnMapping("add")]
    public int m_nAdd;                       //属性系数
}
