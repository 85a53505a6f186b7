/// <summary>
/// Holds one id with a theme and a content text; the key and the field both keep the spelling
/// "tital".
/// </summary>
public class BaseSchoolActivityTemplate
{
    [ColumnMapping("id")]
    public int m_id;                       //id
    [ColumnMapping("tital")]
    public string m_tital;                 //主题
    [ColumnMapping("content")]
    public string m_content;               //内容




}
