using System;

/// <summary>
/// One mount: looks, speed and the attribute it adds.
/// </summary>
[System.Serializable]
public class BaseHorseTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("name")]
    public string m_sName;                   //名称
    [ColumnMapping("icon")]
    public string m_sIcon;                   //图标
    [ColumnMapping("text")]
    public string m_sText;                   //描述
    /// <summary>
    /// Model and skin are ints here, while clothes use string models.
    /// </summary>
    [ColumnMapping("resource")]
    public int m_nResource;                  //模型
    [ColumnMapping("skin")]
    public int m_nSkin;                      //皮肤
    [ColumnMapping("speed")]
    public int m_nSpeed;                     //移动速度
    /// <summary>
    /// m_nNature picks the attribute and m_nInt gives its amount.
    /// </summary>
    [ColumnMapping("nature")]
    public int m_nNature;                    //属性
    [ColumnMapping("int")]
    public int m_nInt;                       //属性数值
}
