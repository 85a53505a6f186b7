/*
 * Decodes a single int id from a Cache.
 */
using UnityEngine;

public class NewTreeNode
{
    public int nId;

    public NewTreeNode() { }

    public void Read(Cache cache)
    {
        nId = cache.ReadInt();
    }
}
