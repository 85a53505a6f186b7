using System;

/// <summary>
/// One row of the artifice table; callers read only its key.
/// </summary>
[System.Serializable]
public class BaseArtificeTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
}
