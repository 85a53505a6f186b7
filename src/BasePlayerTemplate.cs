/*
 * Holds one row of base stats per id, career and level. Its five stat fields share their keys and
 * names with BasePartnerTemplate, so a change to one set should be weighed against the other.
 */
using System;

[System.Serializable]
public class BasePlayerTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                          //编号
    [ColumnMapping("career")]
    public int m_nCareer;                      //职业
    [ColumnMapping("level")]                
    public int m_nLevel;                       //等级
    [ColumnMapping("vitality")]
    public int m_nVitality;                    //根骨
    [ColumnMapping("health")]
    public int m_nHealth;                      //体魄
    [ColumnMapping("strong")]
    public int m_nStrong;                      //力量
    [ColumnMapping("stamina")]
    public int m_nStamina;                     //耐力
    [ColumnMapping("dexterity")]
    public int m_nDexterity;                   //敏捷




}
