/*
 * Holds one tutorial step read from a table, with each field bound by ColumnMappingAttribute to
 * the named column. A row carries its teach id and step number, an operation type, a delay, text
 * fields, a target resource name, display and button flags, and method, parameter, duration and
 * finish-reward strings.
 */
using UnityEngine;

public class BaseTeachTemplate
{
	//编号
	[ColumnMappingAttribute("id")]
	public int m_nId;
	//教学编号
	[ColumnMappingAttribute("teachid")]
	public int m_nTeachId;
	//第几步
	[ColumnMappingAttribute("step")]
	public int m_nStep;
	//操作类型
	[ColumnMappingAttribute("type")]
	public int m_nType;
	//延迟时间(秒)
	[ColumnMappingAttribute("arrd")]
	public int m_nArrd;
	//文本目录
	[ColumnMappingAttribute("arrp")]
	public string m_sArrp;
	//文本描述(不能填逗号)
	[ColumnMappingAttribute("arrw")]
	public string m_sInfo;
	//资源名称
	[ColumnMappingAttribute("click")]
	public string m_sComponent;
	//是否显示
	[ColumnMappingAttribute("open")]
	public int m_nOpen;
	//是否是按钮
	[ColumnMappingAttribute("buttontype")]
	public int m_btnType;
	//方式
	[ColumnMappingAttribute("way")]
	public string m_sMethod;
	//参数
	[ColumnMappingAttribute("parameter")]
	public string m_sParameter;
	//持续时间
	[ColumnMappingAttribute("time")]
	public string m_nTime;
	//教学完成奖励时间
	[ColumnMappingAttribute("finishtime")]
	public string m_finishTime;
}
