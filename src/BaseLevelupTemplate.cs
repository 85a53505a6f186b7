/*
 * Pairs a level with the experience needed for the next one; the level column "lv" is tagged on
 * m_nId, so the level number is the record's id.
 */
using System;

[System.Serializable]
public class BaseLevelupTemplate
{
    [ColumnMapping("lv")]
    public int m_nId;                          //id
    [ColumnMapping("exp")]
    public int m_nExp;                         //达到下一级所需的经验




}
