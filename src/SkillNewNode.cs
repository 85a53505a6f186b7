/*
 * Decodes a single int skill id from a Cache.
 */
using UnityEngine;

public class SkillNewNode
{
    public int nId; 

    //构造函数
    public SkillNewNode() {}

    public void Read(Cache cache)
    {
        nId = cache.ReadInt();
    }
}
