/*
 * Serializable table row for one body-training level, holding its id, level, name and opening
 * level and the per-attempt costs. It also holds the integer gains to health, vitality, strength,
 * stamina and dexterity, each bound to its column by ColumnMappingAttribute.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseTrainbodyTemplate
{
	//编号
	[ColumnMappingAttribute("id")]
	public int m_nId;
	//等级
	[ColumnMappingAttribute("level")]
	public int m_nLevel;
	//名称
	[ColumnMappingAttribute("name")]
	public string m_strName;
	//开放等级
	[ColumnMappingAttribute("open")]
	public int m_nOpen;
	//每次消耗历练
	[ColumnMappingAttribute("expend")]
	public int m_nExpand;
	//每次消耗银两
	[ColumnMappingAttribute("cost")]
	public int m_nCost;
	//体力（气血）
	[ColumnMappingAttribute("health")]
	public int m_nHealth;
	//活力（降低XX战斗疲劳度）
	[ColumnMappingAttribute("vitality")]
	public int m_nVitality;
	//力量（外功）
	[ColumnMappingAttribute("strong")]
	public int m_nStrong;
	//耐力（内功）
	[ColumnMappingAttribute("stamina")]
	public int m_nStamina;
	//敏捷（轻功）
	[ColumnMappingAttribute("dexterity")]
	public int m_nDexterity;
}
