/*
 * Decodes a single short skill-bar index from a Cache.
 */
using UnityEngine;

public class NewSkillBarNode
{
    public short sIndex;

    public NewSkillBarNode() {}

    public void Read(Cache cache)
    {
        sIndex = cache.ReadShort();
    }
}
