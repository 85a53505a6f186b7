/// <summary>
/// Holds an id and one line of text, kept in the string field m_nTalk.
/// </summary>
public class BaseTalkAboutTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                       //id
    [ColumnMapping("talk")]
    public string m_nTalk;                  //话




}
