using System;

/// <summary>
/// One clothes row: model, price "[type，count]", VIP level and shop order.
/// </summary>
[System.Serializable]
public class BaseClothesTemplate
{
    [ColumnMapping("id")]
    public int m_id;                         //编号
    [ColumnMapping("name")]
    public string m_name;                    //名称
    [ColumnMapping("model")]
    public string m_model;                   //模型
    [ColumnMapping("bip")]
    public string m_bip;                     //特效
    [ColumnMapping("vip")]
    public int m_vip;                        //vip等级
    /// <summary>
    /// The price is a "[type，count]" string, per the class summary.
    /// </summary>
    [ColumnMapping("buyprops")]
    public string m_buyprops;                //购买消耗
    [ColumnMapping("buy")]
    public int m_buy;                        //成衣券购买
    /// <summary>
    /// Shop display order.
    /// </summary>
    [ColumnMapping("prior")]
    public int m_prior;                      //优先显示
}
