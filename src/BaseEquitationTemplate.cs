using System;

/// <summary>
/// One riding training level.
/// </summary>
[System.Serializable]
public class BaseEquitationTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("name")]
    public string m_sName;                   //名称
    [ColumnMapping("text")]
    public string m_sText;                   //描述
    /// <summary>
    /// Training value needed for this level.
    /// </summary>
    [ColumnMapping("train")]
    public int m_nTrain;                     //所需训练值
}
