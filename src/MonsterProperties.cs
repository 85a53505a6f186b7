/// <summary>
/// Holds public fields for one monster's layer, health, icon name, rewards and elapsed time.
/// </summary>
public class MonsterProperties
{
   
    public  int  nLayer;
    public  int  nHP;
    public  string sIconName;
	public  int  nRewardsNum;
	public  int  nCurHp;
	public  int  nElapsedTime;
}
