/*
 * Decodes a skill-drag reply from a Cache: the state, then both skill ids, then both positions.
 */
using UnityEngine;

public class SkillDragNode
{
    public short sState; 
    public int nSrcId;//拖拽的技能ID
    public short nSrcPos; //操作的技能在技能界面的位置
    public int nTargetId;//目标的技能ID
    public short nTargetPos; //目标的技能在技能界面的位置

    //构造函数
    public SkillDragNode() { }

    public void Read(Cache cache)
    {
        sState = cache.ReadShort();
        nSrcId = cache.ReadInt();
        nTargetId = cache.ReadInt();
        // The positions are read after both ids, which differs from the order of the field
        // declarations.
        nSrcPos = cache.ReadShort();
        nTargetPos = cache.ReadShort();
    }
}
