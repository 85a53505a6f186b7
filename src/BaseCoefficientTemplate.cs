using System;

/// <summary>
/// Equipment rank coefficient, keyed by rank.
/// </summary>
[System.Serializable]
public class BaseCoefficientTemplate
{
    [ColumnMapping("rank")]
    public int m_nId;                        //品质
    [ColumnMapping("coefficient")]
    public int m_nCoefficient;               //品质系数
}
