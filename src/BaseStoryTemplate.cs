/*
 * Holds one dialogue step: row id, story id and step number, speaker name and head art, a side
 * flag, an NPC id and the line of talk.
 */
using System;

[System.Serializable]
public class BaseStoryTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                          //编号
    [ColumnMapping("storyid")]
    public int m_nStoryID;                     //剧情编号
    [ColumnMapping("step")]
    public int m_nStep;                        //步骤
    [ColumnMapping("name")]
    public string m_strName;                   //名称
    [ColumnMapping("head")]
    public string m_strHead;                   //半身像
    [ColumnMapping("side")]
    public int m_nSide;                        //是否左边
    /// <summary>
    /// The NPC id is a string, not an int like the other ids in this class.
    /// </summary>
    [ColumnMapping("npcid")]
    public string m_nNpcID;                        //NPCid
    [ColumnMapping("talk")]
    public string m_strTalk;                   //对白




}
