using UnityEngine;

/// <summary>
/// The function-explanation window: a window's help button (a UIGameButtonMessage whose index is
/// the explanation id) opens it with that row of the function-explanation table.
/// </summary>
public class FuncitonExplainHandle : MonoBehaviour
{
	private GameObject m_ExplainWindow = null;

	public void OpenFunctionExplain(int id)
	{
		if (!MainScript.GetDataBase.functionExplain.ContainsKey(id))
		{
			Debug.LogWarning("functionExplain 表中找不到id ： " + id);
			return;
		}
		BaseFunctionExplainTemplate explain = MainScript.GetDataBase.functionExplain[id];
		if (m_ExplainWindow == null)
		{
			m_ExplainWindow = LoadResources.GetResourceObject("Windows/FunctionExplainPanel", MainScript.GetAnchor.transform);
			m_ExplainWindow.transform.localPosition = new Vector3(0, 0, -60);
		}
		m_ExplainWindow.transform.FindChild("Title").GetComponent<UILabel>().text = explain.m_strName;
		m_ExplainWindow.transform.FindChild("Content").GetComponent<UILabel>().text = ConversionState.GetTextWithNewLine(explain.m_strDes);
	}

	public void CloseFunctionExplain(int index)
	{
		if (m_ExplainWindow != null)
		{
			LoadResources.DestoryObject(m_ExplainWindow);
			m_ExplainWindow = null;
		}
	}
}
