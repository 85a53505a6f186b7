using System;

/// <summary>
/// One hole adventure route: the event ids of its squares, "[e0，e1，...]".
/// </summary>
[System.Serializable]
public class BaseCaveTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //路线id
    [ColumnMapping("pos")]
    public string m_strPos;                  //事件列表
}
