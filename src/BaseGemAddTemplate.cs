using System;

/// <summary>
/// Gem bonus per gem level: the count of gems needed and the attribute pairs it adds.
/// </summary>
[System.Serializable]
public class BaseGemAddTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //宝石等级
    [ColumnMapping("master")]
    public int m_nGemNumber;                 //需求数量
    [ColumnMapping("valuelv")]
    public int m_nValueLv;                   //价值
    [ColumnMapping("propertyadd")]
    public string m_strPropertyAdd;          //属性添加
}
