/*
 * A static flag shared by every instance is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

public class NewSkillBarPanel : MonoBehaviour {
    public static bool m_isOpen = false;


    void Awake()
    {
        m_isOpen = true;
    }

    void OnDestroy()
    {
        m_isOpen = false;
    }
}
