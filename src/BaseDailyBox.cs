using System;

/// <summary>
/// One row of the daily box table; callers read only its key.
/// </summary>
[System.Serializable]
public class BaseDailyBox
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
}
