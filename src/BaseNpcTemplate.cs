/*
 * Holds one NPC row: id, name, two type codes, the scene it sits in, and model, action, half-body,
 * message and option strings, with ColumnMapping keys on every field.
 */
using System;

[System.Serializable]
public class BaseNpcTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("name")]
    public string m_strName;                 //名称
    [ColumnMapping("type")]
    public int m_nType;                      //类型
    [ColumnMapping("npctype")]
    public int m_nNpcType;                   //Npc类型
    /// <summary>
    /// The key is spelled "sence" while the field is m_nScene, so tracing this column means
    /// searching for the key as spelled.
    /// </summary>
    [ColumnMapping("sence")]
    public int m_nScene;                      //所在场景
    [ColumnMapping("model")]
    public string m_strModel;                 //模型
    [ColumnMapping("action")]
    public string m_strAction;                //动作
    [ColumnMapping("head")]
    public string m_halfBody;                //半身图
    [ColumnMapping("msg")]
    public string m_strMsg;                  //信息
    [ColumnMapping("option")]
    public string m_nOption;                  //选项




}
