/*
 * Holds one item definition as public int and string fields, marked Serializable, with a
 * ColumnMapping column key on each field. There are no methods, so callers read and write the
 * fields directly. A field left unset keeps the C# default: 0 for an int and null for a string. An
 * absent name, icon or tip text therefore shows up as null, not as an empty string.
 */
using System;

[System.Serializable]
public class BaseItemTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                           //id
    [ColumnMapping("type")]
    public int m_nType;                         //类型
    [ColumnMapping("subtype")]
    public int m_nSubType;                      //子类型
    [ColumnMapping("valuelv")]
    public int m_nValueLv;                      //价值
    [ColumnMapping("uselv")]
    public int m_nUseLv;                        //使用等级
    /// <summary>
    /// The key "relv" also tags BaseRefineTemplate.m_nRefineLevel and
    /// BaseRecoefficientTemplate.m_nId, so one column name is attached to fields with different
    /// names in three records.
    /// </summary>
    [ColumnMapping("relv")]
    public int m_nRelv;                         //回收价值
    [ColumnMapping("rank")]
    public int m_nRank;                         //品质
    [ColumnMapping("mwrap")]
    public int m_nMwrap;                        //堆叠
    [ColumnMapping("av")]
    public int m_nAv;                           //功能
    [ColumnMapping("gbuff")]
    public int m_nGbuff;                        //效果
    [ColumnMapping("gsourt")]
    public int m_nGsourt;                       //效果
    [ColumnMapping("gsour")]
    public int m_nGsour;                        //效果
    /// <summary>
    /// The key is "gpartner" while the field is m_nGetPartner, so search by the attribute string
    /// when tracing this column.
    /// </summary>
    [ColumnMapping("gpartner")]
    public int m_nGetPartner;                   //效果
    [ColumnMapping("getg")]
    public string m_strGetG;                    //获得道具描述
    [ColumnMapping("buy")]                      
    public int m_nBuy;                          //购买
    [ColumnMapping("discount")]
    public int m_nDiscount;                      //点券购买
    [ColumnMapping("buyp")]
    public int m_nBuyp;                         //点券购买 
    [ColumnMapping("sale")]
    public int m_nSale;                         //出售
    [ColumnMapping("salep")]
    public int m_nSalep;                        //点券出售
    /// <summary>
    /// The attribute, refine, mixup and mixup-number values are single strings that this class
    /// neither splits nor checks, so their inner layout is whatever the reading code expects.
    /// </summary>
    [ColumnMapping("attribute")]
    public string m_strAttribute;               //随机属性
    [ColumnMapping("refine")]
    public string m_strRefine;                  //打造精炼属性
    [ColumnMapping("mixup")]
    public string m_strMixup;                   //装备合成
    [ColumnMapping("mixupnumber")]
    public string m_strMixupNumber;             //装备合成
    [ColumnMapping("tips1")]
    public string m_strTips1;                   //道具描述
    [ColumnMapping("tips2")]
    public string m_strTips2;                   //使用方法描述
    [ColumnMapping("name")]
    public string m_strName;                    //道具名称
    [ColumnMapping("icon")]
    public string m_strIcon;                    //道具图片
    [ColumnMapping("time")]
    public int m_nTime;                         //道具的有效时间





}
