/*
 * Clicking this object sets the guide flag that starts its seven-second close timeout.
 */
using UnityEngine;

public class UIGameNoviceGuideClickFlasePlace : MonoBehaviour {
    void OnClick()
    {
        MainScript.GetAnchor.GetComponent<UIGameNoviceGuide>().m_isClickFlasePlace = true;
    }
}
