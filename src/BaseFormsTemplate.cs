using System;

/// <summary>
/// One formation row, with its description text.
/// </summary>
[System.Serializable]
public class BaseFormsTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("desc")]
    public string m_nDesc;                   //描述
}
