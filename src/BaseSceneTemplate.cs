/*
 * Holds one scene: the scene name to load, a display name, a type, a monster id string, music, a
 * task-check int and an entry hint.
 */
using System;

[System.Serializable]
public class BaseSceneTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                            //编号
    /// <summary>
    /// "sceneName" is the only mixed-case key in this class, and the display name is kept
    /// separately in m_strName.
    /// </summary>
    [ColumnMapping("sceneName")]
    public string m_sceneName;                      //加载场景名称
    [ColumnMapping("name")]
    public string m_strName;                        //名称
    [ColumnMapping("type")]
    public int m_type;                        //类型
    [ColumnMapping("monsterid")]
    public string m_strMonsterid;                   //怪物编号
    [ColumnMapping("music")]
    public string m_strMusic;                       //音乐
    [ColumnMapping("task")]
    public int m_task;                          //是否需要检查任务
    [ColumnMapping("showname")]
    public string m_showname;                       //进入提示








}
