using System;

/// <summary>
/// One row of the buff table.
/// </summary>
[System.Serializable]
public class BaseBuffTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("icon")]
    public string m_strIcon;                 //图标
}
