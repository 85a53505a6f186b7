/*
 * Decodes an equip-move reply from a Cache: the state, bar index and move id, followed by a
 * short-prefixed list of int ids.
 */
using UnityEngine;

public class EquipMoveNode
{
    public short sState;
    public short sBarIndex;
    public int nMoveId;
    public short sDisLen;
    public BarDisList[] disList;

    public struct BarDisList
    {
        public int nDisId;
    }

    public EquipMoveNode() { }

    public void Read(Cache cache)
    {
        sState = cache.ReadShort();
        sBarIndex = cache.ReadShort();
        nMoveId = cache.ReadInt();
        sDisLen = cache.ReadShort();

        // The array holds exactly sDisLen entries, so a count of zero gives an empty list.
        disList = new BarDisList[sDisLen];
        for (int i = 0; i < sDisLen; ++i)
        {
            disList[i] = new BarDisList();
            disList[i].nDisId = cache.ReadInt();
        }
    }
}
