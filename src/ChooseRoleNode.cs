/*
 * Reads a single short type field from a choose-role reply and logs it.
 */
using UnityEngine;

public class ChooseRoleNode
{
    public short sType;

    public ChooseRoleNode()
    {
    }

    /// <param name="cache"></param>
    public void Read(Cache cache)
    {
        sType = cache.ReadShort();
        Debug.Log(sType);
    }
}
