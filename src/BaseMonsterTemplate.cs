/*
 * Holds one enemy row: map id, name, model, effect and head art strings, level, health bar tiers,
 * rewards, drop lists, flags, a partner level limit and a recommended power. Every field carries a
 * ColumnMapping key and there are no methods. An unset int reads as 0 and an unset string as null.
 */
using System;

[System.Serializable]
public class BaseMonsterTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                            //编号
    /// <summary>
    /// The key "map" is stored in m_nMapID, while BasePositionTemplate uses "mapid" for its own
    /// m_nMapID.
    /// </summary>
    [ColumnMapping("map")]
    public int m_nMapID;                            //地图编号
    [ColumnMapping("name")]
    public string m_strName;                        //名称
    [ColumnMapping("model")]
    public string m_strModel;                       //模型
    [ColumnMapping("bip")]
    public string m_strBip;                       //特效
    [ColumnMapping("level")]
    public int m_nLevel;                       //等级
    [ColumnMapping("head")]
    public string m_strHead;                       //半身像
    [ColumnMapping("allhead")]
    public string m_strAllHead;                       //半身像
    [ColumnMapping("hptier")]
    public int m_nHptier;                       //血条层数
    /// <summary>
    /// The skill ids here, and the drop and first-meeting item lists below, are each one string;
    /// nothing here splits them, and an unset list is null rather than empty.
    /// </summary>
    [ColumnMapping("skilllist")]
    public string m_strSkillList;                       //技能id
    [ColumnMapping("exp")]
    public int m_nExp;                       //经验
    [ColumnMapping("culture")]
    public int m_nCulture;                       //人望
    [ColumnMapping("experience")]
    public int m_nExperience;                       //历练
    [ColumnMapping("token")]
    public int m_nToken;                       //元宝
    [ColumnMapping("silver")]
    public int m_nSilver;                       //银两
    [ColumnMapping("gold")]
    public int m_nGold;                       //金条
    [ColumnMapping("itemlist")]
    public string m_strItemlist;                       //掉落物品id
    [ColumnMapping("firstgold")]
    public int m_nFirstGold;                       //初见金条
    [ColumnMapping("firstitemlist")]
    public string m_strFirstItemlist;                       //初见物品
    /// <summary>
    /// This flag and m_nSprite are plain ints, so nothing in the type keeps them to 0 and 1;
    /// m_nSprite is tagged with the key "spirit".
    /// </summary>
    [ColumnMapping("boss")]
    public int m_nBoss;                       //是否是首领(0，1) (0:普通战斗，1：boss战斗)
    [ColumnMapping("spirit")]
    public int m_nSprite;                       //是否显示模型(0,1) (0:显示模型，1：不显示模型)
    [ColumnMapping("levellimit")]
    public int m_nLevelLimit;                       //伙伴等级限制
    [ColumnMapping("recommend")]
    public int m_nRecommendFight;                       //推荐战力








}
