/*
 * Holds one row of id, type, name, level, cost, time, attribute and number values plus an icon
 * string, each field tagged with a ColumnMapping key and marked Serializable.
 */
using System;

[System.Serializable]
public class BaseMeridianTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                            //编号
    [ColumnMapping("type")]
    public int m_nType;                          //类型
    /// <summary>
    /// Declared as a string although its prefix matches the int fields around it; m_nIcon at the
    /// end is also a string.
    /// </summary>
    [ColumnMapping("name")]
    public string m_nName;                         //名称
    [ColumnMapping("level")]
    public int m_nLevel;                         //等级
    [ColumnMapping("cost")]
    public int m_nCost;                        //花费银两
    [ColumnMapping("time")]
    public int m_nTime;                         //使用道具时间
    [ColumnMapping("attribute")]
    public int m_nAttribute;                        //效果
    [ColumnMapping("number")]
    public int m_nNumber;                         //属性数值
    [ColumnMapping("icon")]
    public string m_nIcon;








}
