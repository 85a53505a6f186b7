/*
 * Decodes a single short bar index from a Cache.
 */
using UnityEngine;

public class NewBarNode
{
    public short sIndex;

    public NewBarNode() { }

    public void Read(Cache cache)
    {
        sIndex = cache.ReadShort();
    }
}
