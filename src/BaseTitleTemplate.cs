/*
 * Holds one title definition read from a table, with each field bound by ColumnMappingAttribute to
 * the column it names. Besides a name, tips and an icon, a row carries integer base stats: max
 * health and mana, attack, defense, and the hit, dodge, critical, parry, strike and tough values.
 * It also holds a reputation value, a next id and a duration in seconds.
 */
using UnityEngine;

public class BaseTitleTemplate
{
	//编号
	[ColumnMappingAttribute("id")]
	public int m_nId;
	//名称
	[ColumnMappingAttribute("name")]
	public string m_strName;
	//价格
	[ColumnMappingAttribute("valuelv")]
	public int m_nValueLevel;
	//tips
	[ColumnMappingAttribute("tips")]
	public string m_strTips;
	//hpmax_基础
	[ColumnMappingAttribute("hpmax")]
	public int m_nHpMax;
	//manamax_基础
	[ColumnMappingAttribute("manamax")]
	public int m_nManaMax;
	//attack_基础
	[ColumnMappingAttribute("attack")]
	public int m_nAttack;
	//defense_基础
	[ColumnMappingAttribute("defense")]
	public int m_nDefense;
	//hitnum
	[ColumnMappingAttribute("hitnum")]
	public int m_nHitNum;
	//dodgenum
	[ColumnMappingAttribute("dodgenum")]
	public int m_nDodgeNum;
	//criticalnum
	[ColumnMappingAttribute("criticalnum")]
	public int m_nCriticalNum;
	//parrynum
	[ColumnMappingAttribute("parrynum")]
	public int m_nParryNum;
	//strikenum
	[ColumnMappingAttribute("strikenum")]
	public int m_nStrikeNum;
	//toughnum
	[ColumnMappingAttribute("toughnum")]
	public int m_nToughNum;
	//声望
	[ColumnMappingAttribute("reputation")]
	public int m_nReputation;
	//nextid
	[ColumnMappingAttribute("nextid")]
	public int m_nNextId;
	//时效（秒）
	[ColumnMappingAttribute("time")]
	public int m_nTime;
	//图标
	[ColumnMappingAttribute("picture")]
	public string m_strPicture;
}
