/*
 * Holds one skill level: its identity and text, buff and cost strings, probability and upgrade
 * costs, damage multiplier counts and sequences, and a form id. For each of hurt, parry, dodge and
 * death it also holds an event name, an animation time and an effect path. Fields are public with
 * ColumnMapping keys, and there are no methods.
 */
using System;

[System.Serializable]
public class BaseSkillTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                            //编号
    [ColumnMapping("name")]
    public string m_strName;                     //名称
    [ColumnMapping("level")]
    public int m_nLevel;                         //等级
    [ColumnMapping("desc")]   
    public string m_strDesc;                     //描述
    [ColumnMapping("buffadd")]
    public string m_strBuffAdd;                  //技能附加效果
    [ColumnMapping("skillem")]
    public int m_nSkillem;                       //段数
    /// <summary>
    /// Held as a string, unlike the int costs that follow.
    /// </summary>
    [ColumnMapping("usemo")]
    public string m_strUsemo;                    //耗蓝
    [ColumnMapping("icon")]
    public string m_strIcon;                     //技能图标
    /// <summary>
    /// Tagged "needexperience", the same key as m_needExperience at the end of the class, so two
    /// fields carry one key.
    /// </summary>
    [ColumnMapping("needexperience")]
    public int m_nPractice;                      //升级所需历练
    [ColumnMapping("probability")]
    public int m_nProbability;                   //概率
    [ColumnMapping("experience")]
    public int m_nExperience;                    //升到下一级消耗武功经验
    [ColumnMapping("changeid")]
    public int m_nChangeID;                      //变身卡编号
    [ColumnMapping("hits")]
    public int m_nHits;                          //伤害倍数
    /// <summary>
    /// The keys keep the spellings "hisdamage" and, below, "parryhitsdamge", which differ from the
    /// field names.
    /// </summary>
    [ColumnMapping("hisdamage")]
    public string m_strHitDamage;                //倍数序列
    [ColumnMapping("parryhits")]
    public int m_nParryHits;                     //招架伤害命中
    [ColumnMapping("parryhitsdamge")]
    public string m_strParryHitDamage;           //招架倍数序列
    /// <summary>
    /// The four reaction groups follow one pattern in the order hurt, parry, dodge, dead: an event
    /// string here, then an int animation time, then an effect path. Adding a reaction means adding
    /// a field to each group.
    /// </summary>
    [ColumnMapping("hurtevent")] 
    public string m_strHurtEvent;                //受伤事件
    [ColumnMapping("parryevent")]
    public string m_strParryEvent;               //招架事件
    [ColumnMapping("dodgeevent")]
    public string m_strDodgeEvent;               //闪避事件
    [ColumnMapping("deadevent")]
    public string m_strDeadEvent;                //死亡事件
    [ColumnMapping("hurtanimtime")]
    public int m_nHurtAnimTime;                  //受伤动作持续时间
    [ColumnMapping("parryanimtime")]
    public int m_nParryAnimTime;                 //招架动作持续时间
    [ColumnMapping("dodgeanimtime")]
    public int m_nDodgeAnimTime;                 //闪避动作持续时间
    [ColumnMapping("deadanimtime")]
    public int m_nDeadAnimTime;                  //死亡动作持续时间
    [ColumnMapping("hurtpath")]
    public string m_strHurtPath;                 //受伤特效路径
    [ColumnMapping("parrypath")]
    public string m_strParryPath;                //招架特效路径
    [ColumnMapping("dodgepath")]
    public string m_strDodgePath;                //闪避特效路径
    [ColumnMapping("deadpath")]
    public string m_strDeadPath;                 //死亡特效路径
    [ColumnMapping("needexperience")]
    public int m_needExperience;                 //升到下一级消耗历练
    [ColumnMapping("forms")]
    public int m_nForms;                         //技能阵型







}
