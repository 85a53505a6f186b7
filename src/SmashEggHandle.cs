/*
 * Runs the egg-smashing panel. startGame reads the start reply from FestivalMessage, builds or
 * reuses the panel, resets every egg and points the egg and close buttons at this handle's events
 * through the anchor. Clicking an egg sends its index, and brokeEggReturn reads the reply and
 * marks that egg broken with its reward. Closing sends the end request, and BrokedEggEnd destroys
 * the panel only when the server's end reply arrives. The hammer and gold labels read bag and
 * money data from the shared GameSocket and do nothing while no panel exists.
 */
using UnityEngine;
using System;
using GAMEMESSAGE;

/// <summary>
/// 砸蛋: the server starts the game (FESTIVALMESSAGE BEGIN_SMASH_EGG), each egg is smashed with a
/// hammer item, and SMASH_EGG_END closes it.
/// </summary>
public class SmashEggHandle : MonoBehaviour
{
	private GameObject m_EggWindow = null;
	private GameSocket m_GameSocket;

	void Start()
	{
		m_GameSocket = MainScript.m_GameSocket;
	}

	//开始砸蛋返回
	public void startGame()
	{
		SmashEggStartNode node = m_GameSocket.m_FestivalMessage.m_smashEggStart;
		// Any nonzero result means the activity is not open, and the panel is not built.
		if (node.bResult != 0)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("砸蛋活动未开启", new Vector3(0, 0, -1));
			return;
		}
		// The panel is kept between rounds, so only the first start loads it and later starts
		// reset the same eggs.
		if (m_EggWindow == null)
		{
			m_EggWindow = LoadResources.GetResourceObject("Windows/Festival/SmashEggPanel", MainScript.GetAnchor.transform);
			m_EggWindow.transform.localPosition = new Vector3(0, 0, -10);
		}
		MainScript.SetCurOpenUI(m_EggWindow);
		// Each egg button sends its own index when clicked.
		for (int i = 0; i < node.bEggNum; i++)
		{
			// Children must be named Egg0 to Egg(bEggNum-1); for example, bEggNum 3 resets Egg0,
			// Egg1 and Egg2.
			Transform egg = m_EggWindow.transform.FindChild("Eggs/Egg" + i);
			egg.FindChild("Broken").gameObject.SetActive(false);
			egg.FindChild("Reward").GetComponent<UILabel>().text = string.Empty;
			// Turns clicks back on for eggs that a previous round broke and disabled.
			egg.GetComponent<BoxCollider>().enabled = true;
			UIGameButtonMessage.Set(egg, i, "SmashEgg_Egg_Event");
		}
		UIGameButtonMessage.Set(m_EggWindow.transform.FindChild("CloseButton"), 0, "SmashEgg_Close_Event");
		UpdateHammerNum();
		UpdateEggMoney();
	}

	//点击一个蛋
	public void SmashEgg_Egg_Event(int index)
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0, 0), (int)GAMEMAINCMD.FESTIVALMESSAGE, (int)FESTIVAL_MSG.SMASH_ONE_EGG);
		// The index is cast to one byte, so only indexes 0 to 255 reach the server unchanged.
		m_GameSocket.m_SendCache.WriteByte((byte)index);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	//砸一个蛋返回
	public void brokeEggReturn()
	{
		if (m_EggWindow == null)
		{
			return;
		}
		SmashOneEggNode node = m_GameSocket.m_FestivalMessage.m_smashOneEgg;
		// Result 1 means no hammers are left, any other nonzero result is a general failure, and 0
		// is success.
		if (node.bResult == 1)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("锤子不足", new Vector3(0, 0, -1));
			return;
		}
		if (node.bResult != 0)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("砸蛋失败", new Vector3(0, 0, -1));
			return;
		}
		// Uses the index echoed in the reply to find which egg to update.
		Transform egg = m_EggWindow.transform.FindChild("Eggs/Egg" + node.bIndex);
		egg.FindChild("Broken").gameObject.SetActive(true);
		// A broken egg cannot be clicked again until the next startGame re-enables it.
		egg.GetComponent<BoxCollider>().enabled = false;
		// Falls back to the raw item id when the item table has no row for it.
		string name = MainScript.GetDataBase.item.ContainsKey(node.nItemId) ? MainScript.GetDataBase.item[node.nItemId].m_strName : node.nItemId.ToString();
		egg.FindChild("Reward").GetComponent<UILabel>().text = name + "x" + node.sNum;
		MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("获得" + name + "x" + node.sNum, new Vector3(0, 0, -1));
	}

	//结束砸蛋
	public void SmashEgg_Close_Event(int index)
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)GAMEMAINCMD.FESTIVALMESSAGE, (int)FESTIVAL_MSG.SMASH_EGG_END);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	//砸蛋结束返回
	public void BrokedEggEnd()
	{
		if (m_EggWindow != null)
		{
			Destroy(m_EggWindow);
			// Clearing the reference makes the next startGame load the prefab again.
			m_EggWindow = null;
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}

	//更新锤子数量
	public void UpdateHammerNum()
	{
		if (m_EggWindow == null)
		{
			return;
		}
		// Counts the hammers in the bag by the hammer id from the last start reply.
		int num = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(m_GameSocket.m_FestivalMessage.m_smashEggStart.nHammerId);
		m_EggWindow.transform.FindChild("HammerNum").GetComponent<UILabel>().text = num.ToString();
	}

	//更新钻石数量
	public void UpdateEggMoney()
	{
		if (m_EggWindow == null)
		{
			return;
		}
		m_EggWindow.transform.FindChild("GoldNum").GetComponent<UILabel>().text = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD].ToString();
	}
}
