/*
 * Holds one partner definition: art ids, name, grade, intimacy, traits, unlock text, costs, five
 * base stats, skills, model, cooldown, group, summon data, item cost, effect and ultra type. Each
 * field is tagged with a ColumnMapping key. The stat keys health, vitality, strong, stamina and
 * dexterity match BasePlayerTemplate's keys and field names.
 */
using System;

[System.Serializable]
public class BasePartnerTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                       //编号
    /// <summary>
    /// The normal and pick art ids are strings, not ints like m_nId, so compare them as text.
    /// </summary>
    [ColumnMapping("normalid")]
    public string m_strNormalID;            //普通图编号
    [ColumnMapping("pickid")]
    public string m_strPickID;              //挑选图编号
    [ColumnMapping("pnrskill")]
    public string m_skillIcon;              //技能的图标；
    [ColumnMapping("name")]
    public string m_strName;                //名称 
    [ColumnMapping("quality")]
    public int m_nQuality;                  //品阶
    [ColumnMapping("intimacy")]
    public int m_nIntimacy;                 //亲密
    [ColumnMapping("traitfront")]
    public string m_strTraitFront;          //前置特性
    [ColumnMapping("traitback")]
    public string m_strTraitBack;           //后置特性
    /// <summary>
    /// The 0 to 4 codes in the comment are not enforced, and any int can be stored here.
    /// </summary>
    [ColumnMapping("htype")]
    public int m_nHType;                    //0均衡1智力2力量3敏捷4体魄
    [ColumnMapping("deblocking")]
    public string m_strDeblocking;          //解锁条件
    [ColumnMapping("instructions")]
    public string m_strInstructions;        //说明
    [ColumnMapping("ntoken")]
    public int m_nNeedToken;                //元宝
    [ColumnMapping("nsilver")]
    public int m_nNeedSliver;               //银两
    [ColumnMapping("factionn")]
    public int m_nFactionNeed;              //帮会贡献
    [ColumnMapping("chivalrous")]
    public string m_strChivalrous;          //奇侠技能
    [ColumnMapping("health")]
    public int m_nHealth;                   //体魄
    [ColumnMapping("vitality")]
    public int m_nVitality;                 //根骨
    [ColumnMapping("strong")]
    public int m_nStrong;                   //力量
    [ColumnMapping("stamina")]
    public int m_nStamina;                  //耐力
    [ColumnMapping("dexterity")]
    public int m_nDexterity;                //敏捷
    [ColumnMapping("skilllevel")]
    public int m_nSkillLevel;               //技能等级
    [ColumnMapping("skillgroup")]
    public string m_strSkillGroup;          //技能
    [ColumnMapping("model")]
    public string m_strModel;               //模型
    [ColumnMapping("cd")]
    public int m_nCD;                       //CD值
    /// <summary>
    /// The head art key is "pheadid" here but "head" for BaseNpcTemplate.m_halfBody, although both
    /// fields share the name m_halfBody.
    /// </summary>
    [ColumnMapping("pheadid")]
    public string m_halfBody;               //半身图
    [ColumnMapping("group")]
    public int m_nGroup;                    //分组
    [ColumnMapping("summon")]
    public int m_nSummon;                   //召唤属性
    /// <summary>
    /// The item id uses the key "needitem", the same key as BasePartnerFosterTemplate.m_needItem,
    /// while its count below is tagged plain "count".
    /// </summary>
    [ColumnMapping("needitem")]
    public int m_nNeedItem;                 //消耗道具
    [ColumnMapping("count")]
    public int m_nNeedItemCount;            //消耗道具数量
    [ColumnMapping("bip")]
    public string m_strBip;                 //特效
    [ColumnMapping("ultratype")]
    public int m_nUltraType;                //绝技类型
    [ColumnMapping("convert")]
    public int m_convert;                   //专属武功





}
