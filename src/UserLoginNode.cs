/*
 * Parses a login reply into a type, a list of servers, a last-server number and a list of roles.
 * Counts are shorts, and each string is read with the short length read just before it. Set and
 * Write have empty bodies, and strDeBug logs the stored fields.
 */
using UnityEngine;
using System;

public class UserLoginNode
{
    public short sType;
    public short sServerlen;
    public ServerLenList[] stuList;

    public short sLastServer;
    public short sRoleLen;
    public LoginRoleList[] stuLoginRoleList;

    public UserLoginNode()
    {
    }

    public void Set(UserLoginNode node)
    {
    }

    /// <summary>
    /// 取得资料
    /// </summary>
    /// <param name="cache"></param>
    public void Read(Cache cache)
    {
        sType = cache.ReadShort();
        Debug.Log(sType);

        sServerlen = cache.ReadShort();
        Debug.Log(sServerlen);
        // A count of 0 gives an empty array. A negative count makes this allocation throw before
        // any server is read.
        stuList = new ServerLenList[sServerlen];
        for (int i = 0; i < stuList.Length; i++)
        {
            stuList[i] = new ServerLenList();
            stuList[i].ServerNO = cache.ReadShort();
            Debug.Log(stuList[i].ServerNO);

            // The argument is evaluated first, so the short length is read before the string it
            // sizes.
            stuList[i].strServerName = cache.ReadString(cache.ReadShort());
            Debug.Log(stuList[i].strServerName);
        }

        sLastServer = cache.ReadShort();
        sRoleLen = cache.ReadShort();
        Debug.Log(sLastServer);
        Debug.Log(sRoleLen);
        // The role list follows the last-server number and the role count, in that order. Each
        // role is read as a short, an int, three shorts, then a length-prefixed name.
        stuLoginRoleList = new LoginRoleList[sRoleLen];
        for (int i = 0; i < sRoleLen; i++)
        {
            stuLoginRoleList[i] = new LoginRoleList();
            stuLoginRoleList[i].ServerLogo = cache.ReadShort();
            stuLoginRoleList[i].RoleID = cache.ReadInt();
            stuLoginRoleList[i].RoleState = cache.ReadShort();
            stuLoginRoleList[i].RolePro = cache.ReadShort();
            stuLoginRoleList[i].RoleLevel = cache.ReadShort();

            // The same pattern as the server name: the length is consumed first, then exactly that
            // string.
            stuLoginRoleList[i].RoleName = cache.ReadString(cache.ReadShort());

            Debug.Log(stuLoginRoleList[i].ServerLogo);
            Debug.Log(stuLoginRoleList[i].RoleID);
            Debug.Log(stuLoginRoleList[i].RoleState);
            Debug.Log(stuLoginRoleList[i].RolePro);
            Debug.Log(stuLoginRoleList[i].RoleLevel);
            Debug.Log((stuLoginRoleList[i].RoleName));
        }
    }

    /// <summary>
    /// A struct, so writing stuList[i].field changes the array element in place, while copying an
    /// element out gives a separate value.
    /// </summary>
    public struct ServerLenList
    {
        public Int16 ServerNO;
        public string strServerName;
    }

    /// <summary>
    /// Field order matches the order Read consumes them in: short, int, three shorts, string.
    /// </summary>
    public struct LoginRoleList
    {
        public Int16 ServerLogo; 		//线路 
        public Int32 RoleID;			//角色ID
        public Int16 RoleState;			//角色状态
        public Int16 RolePro;				//角色职业
        public Int16 RoleLevel;			//角色等级
        public String RoleName;			//角色名字
    }

    public void Write(Cache cache)
    {
    }

    public override String ToString()
    {
        String s = String.Empty;
        return s;
    }

    public void strDeBug()
    {
        Debug.Log(sType);

        Debug.Log(sServerlen);

        // Rebuilds both arrays at the stored counts before logging their entries.
        stuList = new ServerLenList[sServerlen];
        for (int i = 0; i < stuList.Length; i++)
        {
            stuList[i] = new ServerLenList();
            Debug.Log(stuList[i].ServerNO);
            Debug.Log(stuList[i].strServerName);
        }

        Debug.Log(sLastServer);
        Debug.Log(sRoleLen);
        stuLoginRoleList = new LoginRoleList[sRoleLen];
        for (int i = 0; i < sRoleLen; i++)
        {
            stuLoginRoleList[i] = new LoginRoleList();
            Debug.Log(stuLoginRoleList[i].ServerLogo);
            Debug.Log((stuLoginRoleList[i].RoleID));
            Debug.Log((stuLoginRoleList[i].RoleState));
            Debug.Log((stuLoginRoleList[i].RolePro));
            Debug.Log((stuLoginRoleList[i].RoleLevel));
            Debug.Log((stuLoginRoleList[i].RoleName));
        }
    }
}
