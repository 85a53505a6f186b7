/*
 * Decodes a move-drag reply from a Cache: a state, then a short-prefixed list of bar entries
 * (index, id), then a short-prefixed list of int ids.
 */
using UnityEngine;

public class MoveDragNode
{
    public short sState;
    public short sBarLen;

    public BarDragList[] dragList;

    public short sDisLen;

    public BarDisList[] disList;

    public struct BarDragList
    {
        public short sIndex;

        public int nId;
    }

    public struct BarDisList
    {
        public int nDisId;
    }

    public MoveDragNode() { }

    public void Read(Cache cache)
    {
        sState = cache.ReadShort();

        sBarLen = cache.ReadShort();

        dragList = new BarDragList[sBarLen];
        for (int i = 0; i < sBarLen; ++i)
        {
            dragList[i] = new BarDragList();
            // Each entry is read index first and id second, and any change to this order shifts
            // every later field.
            dragList[i].sIndex = cache.ReadShort();
            dragList[i].nId = cache.ReadInt();
        }

        sDisLen = cache.ReadShort();
        disList = new BarDisList[sDisLen];
        for (int i = 0; i < sDisLen; ++i)
        {
            disList[i] = new BarDisList();
            disList[i].nDisId = cache.ReadInt();
        }
    }
}
