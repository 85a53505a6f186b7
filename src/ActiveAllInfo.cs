using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All spending/top-up activities the festival message sends: a byte count, then each activity.
/// </summary>
public class ActiveAllInfo
{
	public byte bNum;
	public List<ActiveInfo> infoList = new List<ActiveInfo>();

	public void Read(Cache cache)
	{
		bNum = cache.ReadByte();
		infoList.Clear();
		for (int i = 0; i < bNum; i++)
		{
			ActiveInfo info = new ActiveInfo();
			info.Read(cache);
			infoList.Add(info);
		}
		Debug.Log("ActiveAllInfo num:" + bNum);
	}
}

/// <summary>
/// One activity: id, display style (tens digit picks the panel template), single (0) or
/// cumulative (1), texts, start and end times, the amount charged so far and its reward rows.
/// </summary>
public class ActiveInfo
{
	public short sID;
	public short sStyle;
	public byte bType;
	public string strName = string.Empty;
	public string strInfo = string.Empty;
	public string strRule = string.Empty;
	public int nStartTime;
	public int nEndTime;
	public int nChargeNum;
	public byte bRewardLen;
	public List<ActiveReward> rewards = new List<ActiveReward>();

	/// <summary>
	/// short id, short style, byte type, string name, string info, string rule, int start,
	/// int end, int charged, byte reward count, then the rewards.
	/// </summary>
	public void Read(Cache cache)
	{
		sID = cache.ReadShort();
		sStyle = cache.ReadShort();
		bType = cache.ReadByte();
		strName = cache.ReadString();
		strInfo = cache.ReadString();
		strRule = cache.ReadString();
		nStartTime = cache.ReadInt();
		nEndTime = cache.ReadInt();
		nChargeNum = cache.ReadInt();
		bRewardLen = cache.ReadByte();
		rewards.Clear();
		for (int i = 0; i < bRewardLen; i++)
		{
			ActiveReward reward = new ActiveReward();
			reward.Read(cache);
			rewards.Add(reward);
		}
	}
}

/// <summary>
/// One reward row: the amount it needs, its state (0 claimable, 1 not reached, 2 claimed), the
/// currencies it gives and its items.
/// </summary>
public class ActiveReward
{
	public int nMoney;
	public byte bState;
	public int nGold;
	public int nSilver;
	public int nXiuwei;
	public int nLilian;
	public short sBW;
	public short sJH;
	public List<ActiveItem> items = new List<ActiveItem>();

	/// <summary>
	/// int money, byte state, int gold, int silver, int xiuwei, int lilian, short bw, short jh,
	/// byte item count, then per item int id and short count.
	/// </summary>
	public void Read(Cache cache)
	{
		nMoney = cache.ReadInt();
		bState = cache.ReadByte();
		nGold = cache.ReadInt();
		nSilver = cache.ReadInt();
		nXiuwei = cache.ReadInt();
		nLilian = cache.ReadInt();
		sBW = cache.ReadShort();
		sJH = cache.ReadShort();
		byte num = cache.ReadByte();
		items.Clear();
		for (int i = 0; i < num; i++)
		{
			ActiveItem item = new ActiveItem();
			item.nID = cache.ReadInt();
			item.sNum = cache.ReadShort();
			items.Add(item);
		}
	}
}

public class ActiveItem
{
	public int nID;
	public short sNum;
}
