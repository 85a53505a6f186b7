/// <summary>
/// Holds the int login verification result, which stays -1 until Read fills it.
/// </summary>
public class CUserLoginVerify
{
	public CUserLoginVerify()
	{
		this.m_nVerifyResults = -1;
	}
	
	public void Read( Cache cache ) {
		this.m_nVerifyResults = cache.ReadInt();
	}
	
	public int m_nVerifyResults;
}
