using UnityEngine;

/// <summary>
/// 战斗界面脚本: BattleHandle holds a reference to it; it has no members of its own.
/// </summary>
public class BattleUI : MonoBehaviour
{
}
