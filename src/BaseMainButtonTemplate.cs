/// <summary>
/// Pairs a task id, tagged "taskid" but stored in m_nId, with one string for the pressed button
/// state and one for the released state.
/// </summary>
public class BaseMainButtonTemplate
{
    [ColumnMapping("taskid")]
    public int m_nId;                       //taskid
    [ColumnMapping("buttond")]
    public string m_buttonDown;             //按钮按下
    [ColumnMapping("buttonu")]
    public string m_buttonUp;               //按钮弹起





}
