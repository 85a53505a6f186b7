//======================
//玩家改名返回
//======================
public class RoleRenameNode
{
    public short sResult;        //0成功  1角色名(sRoleName对应)非法，如：存在空格等；2已经存在相同角色名

    public RoleRenameNode()
    {

    }

    /// <summary>
    /// Consumes one short, after which RoleMessage.RoleRename_Event signals
    /// ReceiveState.RoleRename.
    /// </summary>
    public void Read(Cache cache)
    {
        sResult = cache.ReadShort();
    }
}
