/*
 * Table row pairing an ID column key with one random line of text.
 */
using UnityEngine;

public class BaseYxkTemplate
{
	//编号
	[ColumnMappingAttribute("ID")]
	public int m_nId;
	//随机语句
	[ColumnMappingAttribute("content")]
	public string m_nContent;
}
