/*
 * Keeps at most one map panel alive under the main anchor. Showing it loads the panel only when
 * none is held, and closing it destroys the panel and clears the reference so the next show loads
 * it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO.Compression;
using Client;

public class UiMap : MonoBehaviour {
    private GameObject m_MapWindow;                          //地图界面面板

    public UiMap()
    {

    }

    public void ShowMapPanelHandler()
    {
        if (null == m_MapWindow)
        {
            m_MapWindow = LoadResources.GetResourceObject("Windows/MapPanel", MainScript.GetAnchor.transform);

            MainScript.SetCurOpenUI(m_MapWindow);
        }
    }

    public void CloseMapPanelHandler()
    {
        if (m_MapWindow == null)
        {
            return;
        }
        LoadResources.DestoryObject(m_MapWindow);
        m_MapWindow = null;
    }

    private void ClickMapBtn2()
    {
        // Needs the panel to be open, because the button is looked up under m_MapWindow.
        m_MapWindow.transform.Find("WorldMap02Button/WorldMap02").GetComponent<ClickChangeScene>().ClickBtn();
    }
}
