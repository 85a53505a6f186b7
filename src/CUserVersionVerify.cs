/// <summary>
/// Reads a version check reply: an int result, then a string. Before Read they default to -1 and
/// string.Empty.
/// </summary>
public class CUserVersionVerify
{
	
	public CUserVersionVerify()
	{
		this.m_nVerifyResults = -1;
		this.m_VersionURL = string.Empty;
	}
	
	public void Read( Cache cache )
	{
		this.m_nVerifyResults = cache.ReadInt();
		this.m_VersionURL = cache.ReadString();
    }

    public int m_nVerifyResults;
	public string m_VersionURL;
}
