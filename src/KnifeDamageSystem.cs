using UnityEngine;

/// <summary>
/// On the flying knife of the knife game: a knife that hits a monster head ("HeadInfo0".."HeadInfo9"
/// of UIDailyKnifeHandle) takes one hit point off it; a killed monster adds its rewards to
/// m_knifeReward, which the handle shows and saves.
/// </summary>
public class KnifeDamageSystem : MonoBehaviour
{
	public static KnifeManStoreReward m_knifeReward = new KnifeManStoreReward();

	private const string HEAD_NAME = "HeadInfo";
	private const int BOSS_REWARD = 8;		//nRewardsNum 8 to 11 are the bosses

	void OnTriggerEnter(Collider other)
	{
		if (!other.name.StartsWith(HEAD_NAME))
		{
			return;
		}
		MonsterProperties monster = UIDailyKnifeHandle.m_mInitMonster[int.Parse(other.name.Substring(HEAD_NAME.Length))];
		if (monster == null || monster.nCurHp <= 0)
		{
			return;
		}
		// One hit per throw: the knife stops hitting until it is thrown again.
		GetComponent<BoxCollider>().enabled = false;
		monster.nCurHp--;
		Transform blood = other.transform.FindChild("hlood");
		blood.gameObject.SetActive(true);
		blood.GetComponent<UISlider>().sliderValue = (float)monster.nCurHp / monster.nHP;

		UIDailyKnifeHandle handle = MainScript.GetAnchor.GetComponent<UIDailyKnifeHandle>();
		if (monster.nCurHp <= 0)
		{
			other.enabled = false;
			other.gameObject.SetActive(false);
			AddReward(monster.nRewardsNum);
			handle.UpdateRewardInfo(m_knifeReward);
			handle.UpdateInfo();
		}
		handle.CheckKnifeNum();
	}

	/// <summary>
	/// Silver and experience grow with the monster's reward number; the rarest small monster
	/// (reward 1) gives a Siamese spoon, a boss a wanted order.
	/// </summary>
	private void AddReward(int nRewardsNum)
	{
		m_knifeReward.nSilverReward += nRewardsNum * 100;
		m_knifeReward.nExpReward += nRewardsNum * 50;
		if (nRewardsNum == 1)
		{
			m_knifeReward.nSiamSpoonCount++;
		}
		if (nRewardsNum >= BOSS_REWARD)
		{
			m_knifeReward.nBossNum++;
			m_knifeReward.nWantedCount++;
		}
	}
}
