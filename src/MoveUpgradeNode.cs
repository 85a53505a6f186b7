/*
 * Decodes a move-upgrade reply from a Cache as the state, the upgraded skill id and its bar
 * position, logging each value as it is read.
 */
using UnityEngine;

public class MoveUpgradeNode
{
    public short sState;
    public int nId;
    public short sPos;

    //构造函数
    public MoveUpgradeNode() { }

    public void Read(Cache cache)
    {
        sState = cache.ReadShort();
        Debug.Log("sState   is   :  " + sState);
        nId = cache.ReadInt();
        Debug.Log("升级的技能id为 ： "+nId);
        sPos = cache.ReadShort();
        Debug.Log("升级之后技能在出招表的位置（0不在出招表） : " + sPos);
    }
}
