/*
 * Holds one refine entry: name, refine level, icon, two model strings and a value level, marked
 * Serializable.
 */
using System;

[System.Serializable]
public class BaseRefineTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                            //id
    [ColumnMapping("name")]
    public string m_strName;                            //名称
    /// <summary>
    /// Tagged "relv", the same key as BaseItemTemplate.m_nRelv, and "valuelv" below matches
    /// BaseItemTemplate.m_nValueLv.
    /// </summary>
    [ColumnMapping("relv")]
    public int m_nRefineLevel;                          //精炼等级
    [ColumnMapping("icon")]
    public string m_strIcon;                         //图标
    [ColumnMapping("model")]
    public string m_strModel;                        //模型
    [ColumnMapping("model2")]
    public string m_strModel2;                       //模型2
    [ColumnMapping("valuelv")]
    public int m_nValuelv;                         //装备属性





}
