/// <summary>
/// Parses a create-role reply: a short result, then an int role id. Both stay -1 until Read runs.
/// </summary>
public class CCreateRole
{
	public CCreateRole()
	{
		this.m_sCreateRoleReturn = -1;
		this.m_nRoleId = -1;
	}
	
	public void Read( Cache cache ) {
		this.m_sCreateRoleReturn = cache.ReadShort();
		this.m_nRoleId = cache.ReadInt();
	}
	
	public short m_sCreateRoleReturn;
	public int m_nRoleId;
}
