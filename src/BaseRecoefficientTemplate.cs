/// <summary>
/// Stores the key "relv" in m_nId and pairs it with an int coefficient; unset values are 0.
/// </summary>
public class BaseRecoefficientTemplate
{
    [ColumnMapping("relv")]
    public int m_nId;                    //回收等级系数id
    [ColumnMapping("rcoefficient")]
    public int m_nRecoefficient;         //回收等级系数





}
