/// <summary>
/// Holds one row keyed by m_nId that points at an item through m_nSid, with an int quantity, an int
/// probability and name, icon and tip strings; unlike BaseItemTemplate it lacks
/// [System.Serializable], so Unity's serializer does not store fields of this type.
/// </summary>
public class BaseJzsTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                           //id
    [ColumnMapping("sid")]
    public int m_nSid;                          //道具id
    [ColumnMapping("quantity")]
    public int m_nQuantity;                     //碎片数量
    [ColumnMapping("probability")]
    public int m_nProbability;                  //碎片掉落率
    [ColumnMapping("name")]
    public string m_sName;                      //道具名称
    [ColumnMapping("icon")]
    public string m_sIcon;                      //道具图标
    [ColumnMapping("tips")]
    public string m_sTips;                      //道具描述




}
