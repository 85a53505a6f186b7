using UnityEngine;

/// <summary>
/// 年兽: the Nian beast stands on its map as the NPCs 100005 to 100008; a player of the required
/// level close to it fights it (WORLDBOSS NianshouAttack), so it cannot join a team meanwhile.
/// </summary>
public class NianShouHandle : MonoBehaviour
{
	public const int NIANSHOU_NPC_BEGIN = 100005;
	public const int NIANSHOU_NPC_END = 100008;
	public const float NIANSHOU_DISTANCE = 5f;	//攻击距离
	public const int NIANSHOU_LEVEL = 20;		//参加等级

	private GameSocket m_GameSocket;

	void Start()
	{
		m_GameSocket = MainScript.m_GameSocket;
	}

	//是否在年兽地图: the map the beast's NPCs stand on
	public bool IsNianshouMap()
	{
		BaseNpcTemplate npc;
		if (!MainScript.GetDataBase.npc.TryGetValue(NIANSHOU_NPC_BEGIN, out npc))
		{
			return false;
		}
		return MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID == npc.m_nScene;
	}

	//是否在年兽附近
	public bool IsDistanceOK()
	{
		GameObject player = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine;
		if (player == null)
		{
			return false;
		}
		foreach (var item in MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().m_dicNpcGo)
		{
			if (item.Key >= NIANSHOU_NPC_BEGIN && item.Key <= NIANSHOU_NPC_END && item.Value != null
				&& Vector3.Distance(item.Value.transform.position, player.transform.position) < NIANSHOU_DISTANCE)
			{
				return true;
			}
		}
		return false;
	}

	//等级是否足够
	public bool IsLevelOK()
	{
		return MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel >= NIANSHOU_LEVEL;
	}

	public void ReceiveData(ReceiveState state)
	{
		UIGamePromptHandle prompt = MainScript.GetAnchor.GetComponent<UIGamePromptHandle>();
		switch (state)
		{
		case ReceiveState.NianshouAttack:
			NianShouAttack attack = m_GameSocket.m_WorldBossMessage.m_nianshouAttack;
			prompt.ShowFloatingTipWindow("对年兽造成[ffe600]" + attack.bResult + "[-]点伤害，" + attack.bCDTime + "秒后可再次攻击", new Vector3(0, 0, -1));
			break;
		case ReceiveState.NianshouWrath:
			prompt.ShowFloatingTipWindow("[ff0000]年兽发怒了！[-]", new Vector3(0, 0, -1));
			break;
		case ReceiveState.NianshouGetBox:
			prompt.ShowFloatingTipWindow("成功领取年兽红包", new Vector3(0, 0, -1));
			break;
		}
	}
}
