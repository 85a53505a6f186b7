/*
 * Reads a create-role reply as a short type followed by an Int32 role id, logging each, and
 * formats both for display.
 */
using UnityEngine;
using System;

public class CreateRoleNode
{
    public short sType;
    public Int32 nRoleID;

    public CreateRoleNode()
    {

    }

    /// <param name="cache"></param>
    public void Read(Cache cache)
    {
        sType = cache.ReadShort();
        Debug.Log(sType);
        nRoleID = cache.ReadInt();
        Debug.Log(nRoleID);
    }

    public override String ToString()
    {
        return String.Format("sType = {0},nRole = {1}", sType, nRoleID);
    }
}
