/// <summary>
/// Three ints per row, an id, an experience threshold and a remaining attribute count, in a class
/// not marked Serializable.
/// </summary>
public class BaseProhyesyTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                    //id
    [ColumnMapping("exp")]
    public int m_nExp;                   //达到下级所需经验值
    [ColumnMapping("alt")]
    public int m_nAlt;                   //剩余可加属性值




}
