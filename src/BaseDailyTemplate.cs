using System;

/// <summary>
/// One daily activity row.
/// </summary>
[System.Serializable]
public class BaseDailyTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("music")]
    public string m_strMusic;                //音乐
    [ColumnMapping("name")]
    public string m_strName;                 //名称
    [ColumnMapping("icon")]
    public string m_strIcon;                 //图标
    /// <summary>
    /// Here the column is "des", not "desc" as in the achievement table.
    /// </summary>
    [ColumnMapping("des")]
    public string m_strDes;                  //描述
}
