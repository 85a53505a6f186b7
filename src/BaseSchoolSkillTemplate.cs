/*
 * Holds one skill row of combat stat values: level, mana max, strike, hp max, toughness, attack,
 * critical, defense, dodge, hit and parry. Each is an int keyed by ColumnMapping, and the class is
 * marked Serializable.
 */
using System;

[System.Serializable]
public class BaseSchoolSkillTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                            //id
    [ColumnMapping("name")]
    public string m_strName;                     //名字
    [ColumnMapping("level")]
    public int m_nLevel;                         //消耗道具
    [ColumnMapping("manamax")]
    public int m_nManaMax;                       //冷却减少点数
    [ColumnMapping("strikenum")]
    public int m_nStrikeNum;                     //出手增加点数
    [ColumnMapping("hpmax")]
    public int m_nHpMax;                         //血量生成数值
    /// <summary>
    /// The stat fields from here down are ints that read as 0 when a column was never assigned.
    /// </summary>
    [ColumnMapping("toughnum")]
    public int m_nToughNum;                      //韧性
    [ColumnMapping("attack")]
    public int m_nAttack;                        //攻击
    [ColumnMapping("criticalnum")]
    public int m_nCriticalNum;                   //暴击
    [ColumnMapping("defense")]
    public int m_nDefense;                       //防御
    [ColumnMapping("dodgenum")]
    public int m_nDodgeNum;                      //闪避
    [ColumnMapping("hitnum")]
    public int m_nHitNum;                        //命中
    [ColumnMapping("parrynum")]
    public int m_nParryNum;                      //招架





}
