/// <summary>
/// Holds an id with a theme and a content string, both null until assigned; the class is not marked
/// Serializable.
/// </summary>
public class BaseMPGZTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                       //id
    [ColumnMapping("theme")]
    public string m_strTheme;               //帮派公示主题
    [ColumnMapping("content")]
    public string m_strContent;             //帮派公示内容





}
