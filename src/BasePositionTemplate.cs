/*
 * Holds one transfer point: a map id and name, a position, the target map id and the position to
 * use on arrival.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BasePositionTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                            //编号
    [ColumnMapping("mapid")]
    public int m_nMapID;                      //场景id
    [ColumnMapping("mapname")]
    public string m_strMapName;                  //场景名称
    /// <summary>
    /// Vector3 is a struct, so an unset position reads as (0,0,0), not null; the target id below
    /// uses the mixed-case key "toId".
    /// </summary>
    [ColumnMapping("position")]
    public Vector3 m_vPosition;                  //位置
    [ColumnMapping("toId")]
    public int m_nTargetID;                           //目标场景
    [ColumnMapping("toposition")]
    public Vector3 m_vTargetPosition;                //目标场景主角位置


}
