using System;

/// <summary>
/// One instance (raid) row; even ids are normal, the next odd id is its hard mode.
/// </summary>
[System.Serializable]
public class BaseInstanceTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //副本id
    [ColumnMapping("name")]
    public string m_sName;                   //名称
    [ColumnMapping("lv")]
    public int m_nLv;                        //需求等级
    [ColumnMapping("props")]
    public string m_sPropss;                 //奖励道具
    [ColumnMapping("smallmap")]
    public string m_sSmallmap;               //小地图
    [ColumnMapping("boss")]
    public string m_nBoss;                   //boss id
    [ColumnMapping("exp")]
    public int m_nExp;                       //经验
}
