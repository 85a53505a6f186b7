/// <summary>
/// Two ints, an id and a point value, in a class not marked Serializable.
/// </summary>
public class BaseRecommendTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                       //id
    [ColumnMapping("point")]
    public int m_nPoint;                    //推荐战力





}
