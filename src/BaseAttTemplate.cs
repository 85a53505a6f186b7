using System;

/// <summary>
/// Equipment attributes, keyed by equipment (item) id: "[{a，b，c}，{d，e，f}]".
/// </summary>
[System.Serializable]
public class BaseAttTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //装备id
    [ColumnMapping("attribute")]
    public string m_strAttribute;            //属性
}
