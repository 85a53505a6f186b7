/*
 * Holds one task definition: identity, level requirement, links to the earlier and later task, the
 * NPCs that give and take it, dialogue and description strings, four target parameters, rewards,
 * unlock fields, two story prompt pairs and a tutorial id. Every field is tagged with a
 * ColumnMapping key. Nothing here checks cross references such as m_nAid or m_nGetnpc.
 */
using System;

[System.Serializable]
public class BaseTaskTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("type")]
    public int m_nType;                       //类型
    [ColumnMapping("taskname")]
    public string m_strTaskname;                   //名称
    [ColumnMapping("tasklevel")]
    public int m_nTasklevel;                  //需求等级
    /// <summary>
    /// m_nAid and m_nBid are plain ints that this type does not check against any other row, and
    /// unset values read as 0.
    /// </summary>
    [ColumnMapping("aid")]
    public int m_nAid;                        //前置任务
    [ColumnMapping("bid")]
    public int m_nBid;                        //后置任务
    [ColumnMapping("getnpc")]
    public int m_nGetnpc;                     //接任务npc
    [ColumnMapping("submitnpc")]
    public int m_nSubmitnpc;                 //提交任务npc
    [ColumnMapping("getoption")]
    public string m_strGetoption;                   //NPC选项文字
    [ColumnMapping("getdes")]
    public string m_strGetdes;                     //获取任务描述
    [ColumnMapping("submitdes")]
    public string m_strSubmitdes;               //提交任务描述
    [ColumnMapping("objectdes")]
    public string m_strObjectdes;               //目标描述
    [ColumnMapping("boxdes")]
    public string m_strBoxdes;                  //选项描述
    [ColumnMapping("paddes")]
    public string m_strPaddes;                  //简短描述
    /// <summary>
    /// The first three target parameters are ints while m_nParfour is a string, so code reading all
    /// four cannot treat them alike.
    /// </summary>
    [ColumnMapping("parone")]
    public int m_nParone;                        //目标参数1
    [ColumnMapping("partwo")]
    public int m_nPartwo;                        //目标参数2
    [ColumnMapping("parthree")]
    public int m_nParthree;                     //目标参数3
    [ColumnMapping("parfour")]
    public string m_nParfour;                     //目标参数4
    [ColumnMapping("experrew")]
    public int m_nExperrew;                      //经验奖励
    [ColumnMapping("goldrew")]
    public int m_nGoldrew;                      //金条奖励
    [ColumnMapping("silverrew")]
    public int m_nSilverrew;                    //银两奖励
    [ColumnMapping("culturerew")]
    public int m_nCulturerew;                    //人望
    [ColumnMapping("experiencerew")]
    public int m_nExperiencerew;                 //历练
    [ColumnMapping("tokenrew")]
    public int m_nTokenrew;                      //元宝
    [ColumnMapping("practice")]
    public int m_nPractice;                      //武功经验
    [ColumnMapping("bloodjade")]
     public int m_nBloodJade;                    //血玉
    [ColumnMapping("item")]
    public string m_strItem;                    //道具
    /// <summary>
    /// The unlock fields mix types: the partner and daily locks are ints, while the skill lock is a
    /// string.
    /// </summary>
    [ColumnMapping("partnerlock")]
    public int m_nPartnerlock;                   //伙伴锁
    [ColumnMapping("skilllock")]
    public string m_strSkillLock;                    //武技锁
    [ColumnMapping("dailylock")]
    public int m_nDailyLock;                     //日常任务锁
    /// <summary>
    /// Story prompts come in pairs, a show value followed by a target, numbered 1 and 2.
    /// </summary>
    [ColumnMapping("storypront1")]
    public int m_nStoryPront1;                   //剧情提示1显示
    [ColumnMapping("storynum1")]
    public int m_nStoryNum1;                     //剧情提示1目标
    [ColumnMapping("storypront2")]
    public int m_nStoryPront2;                   //剧情提示2显示
    [ColumnMapping("storynum2")]
    public int m_nStoryNum2;                     //剧情提示2目标
    [ColumnMapping("teachid")]
    public int m_nTeachid;                       //教程




}
