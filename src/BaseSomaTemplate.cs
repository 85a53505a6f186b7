/// <summary>
/// Holds one row keyed by m_nSomalv, with a name, an equitation value, an item id and icon, the
/// highest reachable level number, an effect value and a reward string. It has no id field and no
/// Serializable mark.
/// </summary>
public class BaseSomaTemplate
{
    [ColumnMapping("somalv")]
    public int m_nSomalv;                   //等级
    [ColumnMapping("name")]
    public string m_sName;                   //名称              
    [ColumnMapping("equitation")]
    public int m_nEquitation;               //骑术
    [ColumnMapping("item")]
    public int m_nItem;                     //消耗道具
    [ColumnMapping("itemicon")]
    public string m_sItemIcon;              //道具icon
    [ColumnMapping("maxlv")]
    public int m_nMaxlv;                    //可升到的最高等级编号
    [ColumnMapping("nature")]
    public int m_nNature;                   //效果
    [ColumnMapping("reward")]
    public string m_sReward;                //成就
}
