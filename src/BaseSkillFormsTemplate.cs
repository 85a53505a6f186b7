/*
 * Holds one formation per id: a name and its skill list, kept as a single string that nothing here
 * splits.
 */
using System;

[System.Serializable]
public class BaseSkillFormsTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                            //编号
    [ColumnMapping("name")]
    public string m_strName;                   //阵型名称
    [ColumnMapping("skilllist")]
    public string m_strSkillList;                     //技能列表




}
