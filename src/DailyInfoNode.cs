/*
 * Stores the daily-activity panel data decoded from the server. Read fills the point total, the
 * activity list and the four reward flags, while GetRew refreshes only the reward flags. The
 * parameterless Read fills fixed sample data without a cache. gemRew, jianghuRew, canRew and
 * rewNum are never read from a cache here, so they keep their defaults unless the sample Read sets
 * them.
 */
using UnityEngine;
using Client;

public class DailyInfoNode {

	public short activePin;		// 每日一刻点数
	public short gemRew;		// 钻石奖励次数
	public short jianghuRew;	//江湖奖励次数
	public byte canRew;		// 可以领取的活动奖励    1： 可以领取 0：不能领取
	public short rewNum;		// 已领取活动数量
	/// <summary>
	/// The array is fixed at four entries. Both Read and GetRew overwrite it in place and read
	/// exactly four bytes into it.
	/// </summary>
	public byte[] rewList = new byte[4];	// 能否领取活动奖励  1能 0不能
	public short dailyLen;
	public DailyInfo[] dailyInfo;

	public struct DailyInfo
	{
		public short id;	// 活动唯一标识
		public short finishNum;	// 活动完成次数
		public short maxNum;		// 活动完成最大次数
		public byte state;		// 活动是否开启    1：开启中  0：未开启状态
	}

	public void Read(Cache cache)
	{
		activePin = cache.ReadShort ();
		dailyLen = cache.ReadShort ();
		dailyInfo = new DailyInfo[dailyLen];
		Debug.Log ("activePin"+activePin+"gemRew"+gemRew+"jianghuRew"+jianghuRew+"canRew"+canRew+"rewNumdailyLen"+dailyLen);
		for (int i = 0; i < dailyLen; i++) {
			dailyInfo[i].id = cache.ReadShort();
			dailyInfo[i].finishNum = cache.ReadShort();
			dailyInfo[i].maxNum = cache.ReadShort();
			dailyInfo[i].state = cache.ReadByte();
			// An activity whose finish count has reached its maximum is marked state 1 whatever
			// byte was sent. For example, finishNum 2 and maxNum 2 gives state 1.
			if (dailyInfo[i].finishNum >= dailyInfo[i].maxNum)
				dailyInfo[i].state = 1;
			Debug.Log ("ID"+dailyInfo[i].id+"finishNum"+dailyInfo[i].finishNum+"maxNum"+dailyInfo[i].maxNum+"state:"+dailyInfo[i].state);
		}
		for (int i = 0; i < 4; i++) {
			rewList[i] = cache.ReadByte();
			Debug.Log("rewList"+i+"-----"+rewList[i]);

		}
	}

	public void GetRew(Cache cache)
	{
		for (int i = 0; i < 4; i++) {
			rewList[i] = cache.ReadByte();
			Debug.Log("rewList"+i+"-----"+rewList[i]);
			
		}
		Debug.Log("gemRew"+gemRew+"jianghuRew"+jianghuRew+"canRew"+canRew+"rewNum"+rewNum);

	}

	public void Read()
	{
		activePin = 1;		
		gemRew = 1;		
		jianghuRew = 1;	
		canRew = 1;		
		rewNum = 1;		
		dailyLen = 13;
		dailyInfo = new DailyInfo[dailyLen];
		Debug.Log ("activePin"+activePin+"gemRew"+gemRew+"jianghuRew"+jianghuRew+"canRew"+canRew+"rewNumdailyLen"+dailyLen);
		for (int i = 0; i < dailyLen; i++) {
			dailyInfo[i].id = (short)(i+1);
			dailyInfo[i].finishNum = 2;
			dailyInfo[i].maxNum = 2;
			dailyInfo[i].state = 1;
			Debug.Log ("ID"+dailyInfo[i].id+"finishNum"+dailyInfo[i].finishNum+"maxNum"+dailyInfo[i].maxNum);
		}


	}
}
