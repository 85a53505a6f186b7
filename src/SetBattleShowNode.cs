/*
 * Reads the reply to setting a show: the show id, then its state, both as shorts.
 */
using UnityEngine;


public class SetBattleShowNode
{
    public short sShowID;
    public short sState;    //1=装备

    public SetBattleShowNode()
    {
        sShowID = 0;
        sState = 0;
    }

    public void Read(Cache cache)
    {
        sShowID = cache.ReadShort();
        sState = cache.ReadShort();
    }
}
