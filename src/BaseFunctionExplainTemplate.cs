using System;

/// <summary>
/// One function explanation row.
/// </summary>
[System.Serializable]
public class BaseFunctionExplainTemplate
{
    /// <summary>
    /// The field is m_ExplainId, but the column is still "id".
    /// </summary>
    [ColumnMapping("id")]
    public int m_ExplainId;                  //编号
    [ColumnMapping("name")]
    public string m_strName;                 //名称
    [ColumnMapping("des")]
    public string m_strDes;                  //说明
}
