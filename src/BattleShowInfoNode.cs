/*
 * Reads a count followed by that many show id and state pairs into the fixed six-slot arrays, and
 * logs each pair as it is read.
 */
using UnityEngine;

public class BattleShowInfoNode
{
    public short sNum;
    public short[] sShowID;
    public short[] sState;	//1=装备

    public BattleShowInfoNode()
    {
        sNum = 0;
        sShowID = new short[6];
        sState = new short[6];
    }

    public void Read(Cache cache)
    {
        sNum = cache.ReadShort();

        for (int i = 0; i < sNum; ++i)
        {
            sShowID[i] = cache.ReadShort();
            sState[i] = cache.ReadShort();

            Debug.Log("id:" + sShowID[i] + " state:" + sState[i]);
        }
    }
}
