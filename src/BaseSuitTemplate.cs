/*
 * Holds one suit row: a suit id under the key "suitid", a required count under the key "master", a
 * value level and a property string.
 */
using System;

[System.Serializable]
public class BaseSuitTemplate
{
    [ColumnMapping("suitid")]
    public int m_nId;                           //套装id
    [ColumnMapping("master")]
    public int m_nGemNumber;                             //需求数量
    [ColumnMapping("valuelv")]
    public int m_nValueLv;                             //价值
    [ColumnMapping("propertyadd")]
    public string m_strPropertyAdd;                        //属性添加




}
