/*
 * Table row linking a task id to a UI unlock tag and a string of main-screen buttons.
 */
using UnityEngine;

public class BaseUiUnlockTemplate
{
	//编号
	[ColumnMappingAttribute("id")]
	public int m_id;	
	//任务
	[ColumnMappingAttribute("taskid")]
	public int m_taskId;	
	//标签
	[ColumnMappingAttribute("unlocktag")]
	public string m_tag;
	//主界面按键
	[ColumnMappingAttribute("MainBtns")]
	public string m_mainBtns;
}
