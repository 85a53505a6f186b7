/*
 * Holds usage counts, the next cost and the reward amount. Read decodes three shorts then an int,
 * and Set copies another instance field by field.
 */
using UnityEngine;
using Client;
public class HuangjinwuData 
{
	public short sCurCount; //当前已使用次数
	public short sMaxCount; //最大使用次数
	public short sGoldConsume; //下一次消耗的钻石数
	public int nSilverAcquire; //可获得的银币数

	public void Read(Cache cache)
	{
		sCurCount = cache.ReadShort();
		sMaxCount = cache.ReadShort();
		sGoldConsume = cache.ReadShort();
		nSilverAcquire = cache.ReadInt();
		Debug.Log("黄金屋当前已使用次数"+sCurCount+" max:"+sMaxCount+" 消耗钻石数:"+sGoldConsume+" 可获得银币数:"+nSilverAcquire );
	}
	/// <summary>
	/// Copies values instead of the reference, so this object stays separate from the source.
	/// </summary>
	public void Set(HuangjinwuData data)
	{
		this.sCurCount = data.sCurCount;
		this.sMaxCount = data.sMaxCount;
		this.sGoldConsume = data.sGoldConsume;
		this.nSilverAcquire = data.nSilverAcquire;
		Debug.Log("黄金屋设置:"+sGoldConsume);
	}
}
