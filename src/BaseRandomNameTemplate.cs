/*
 * Serializable table row binding an id, a surname, and male and female given names to their named
 * columns.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseRandomNameTemplate
{
	//编号
	[ColumnMappingAttribute("id")]
	public int m_id;
	//姓
	[ColumnMappingAttribute("surname")]
	public string m_surname;
	//男名
	[ColumnMappingAttribute("man")]
	public string m_man;
	//女名
	[ColumnMappingAttribute("woman")]
	public string m_woman;
}
