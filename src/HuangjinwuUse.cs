/*
 * Reads a short result, then a HuangjinwuData block; sResult is -1 until Read runs.
 */
using UnityEngine;
using Client;
public class HuangjinwuUse 
{
	public short sResult = -1;
	public HuangjinwuData data = new HuangjinwuData();
	public void Read(Cache cache)
	{
		sResult = cache.ReadShort();
		data.Read (cache);
	}
}
