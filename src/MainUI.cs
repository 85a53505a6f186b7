using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏主界面
/// </summary>
public class MainUI : MonoBehaviour 
{    
    /// <summary>
    /// Buttons on the main screen that can be unlocked.
    /// </summary>
    public List<GameObject> m_listUnLockUI;          //主界面解锁按钮
}
