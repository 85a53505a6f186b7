/*
 * Decodes the initial skill data from a Cache as two short-prefixed lists read back to back:
 * skills (id, state), then skill-bar slots (id, position).
 */
using UnityEngine;

public class InitSkillNode
{
    public short sSlen;
    public short sBlen;
    public SkillLenList[] skillList;
    public SkillBarLenList[] skillBarList;

    public struct SkillBarLenList
    {
        public int nBindex;//位置
        public int nBid;
    }

    public struct SkillLenList
    {
        public int nSid;
        public short sState;
    }

    public InitSkillNode() { }

    public void Read(Cache cache)
    {
        sSlen = cache.ReadShort();
        skillList = new SkillLenList[sSlen];

        for (int i = 0; i < skillList.Length; ++i)
        {
            skillList[i] = new SkillLenList();
            skillList[i].nSid = cache.ReadInt();
            skillList[i].sState = cache.ReadShort();
        }

        sBlen = cache.ReadShort();
        // At least ten slots are allocated, so with sBlen of 3, slots 3 to 9 keep default zero ids
        // and indexes.
        skillBarList = new SkillBarLenList[Mathf.Max(10, (int)sBlen)];
        for (int i = 0; i < sBlen; ++i)
        {
            skillBarList[i] = new SkillBarLenList();
            skillBarList[i].nBid = cache.ReadInt();
            // The slot index arrives after its id and as a short, which is widened into the int
            // field.
            skillBarList[i].nBindex = cache.ReadShort();
        }

    }
}
