/*
 * Decodes a skill-upgrade reply from a Cache as the state, the skill id and the bar position, in
 * that order, logging each value it reads.
 */
using UnityEngine;

public class SkillUpdateLearnNode
{
    public short sState;
    public int nId;    //升级的技能ID
    public short nPos;   //升级之后技能在出招表中的位置，（0 不在出招表）

    public SkillUpdateLearnNode() { }

    public void Read(Cache cache)
    {
        sState = cache.ReadShort();
        Debug.Log("sState   is   :  " + sState);
        nId = cache.ReadInt();
        Debug.Log("nId   is   :   " + nId);
        nPos = cache.ReadShort();
        Debug.Log("nPos   is   :" + nPos);
    }
}
