using System;

/// <summary>
/// One achievement row, grouped by type and sub type.
/// </summary>
[System.Serializable]
public class BaseAchievementTemplate
{
    /// <summary>
    /// Each field is filled from the column named in its ColumnMapping. The field names may differ
    /// from the column names.
    /// </summary>
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("type")]
    public int m_nType;                      //类型
    [ColumnMapping("subtype")]
    public int m_nSubType;                   //子类型
    [ColumnMapping("subtypename")]
    public string m_strSubTypeName;          //子类型名称
    [ColumnMapping("name")]
    public string m_strName;                 //名称
    [ColumnMapping("desc")]
    public string m_strDesc;                 //描述
    [ColumnMapping("icon")]
    public string m_strIcon;                 //图标
    [ColumnMapping("reputation")]
    public int m_nReputation;                //声望
    [ColumnMapping("titleid")]
    public int m_nTitleID;                   //称号奖励
}
