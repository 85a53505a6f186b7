using System;

/// <summary>
/// One Christmas activity row, keyed by function id.
/// </summary>
[System.Serializable]
public class BaseChirstmasTemplate
{
    [ColumnMapping("functionid")]
    public int m_functionId;                 //功能id
}
