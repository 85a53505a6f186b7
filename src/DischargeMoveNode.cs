/*
 * Decodes a discharge-move reply from a Cache, reading the state, the bar index and then the move
 * id in that fixed order.
 */
using UnityEngine;

public class DischargeMoveNode
{
    public short sState;
    public short sBarIndex;
    public int nMoveId;

    public DischargeMoveNode() { }

    public void Read(Cache cache)
    {
        sState = cache.ReadShort();
        sBarIndex = cache.ReadShort();
        nMoveId = cache.ReadInt();
    }
}
