/*
 * Loads the connect panel once under the anchor and marks it as the current open UI.
 */
using UnityEngine;

public class ConnectUI : MonoBehaviour {
	
	GameObject		_ui = null;

	public	void	OpenUI()
	{
		if(_ui == null)
		{
			_ui = LoadResources.GetResourceObject("Windows/ConnectPanel/ConnectPanel",MainScript.GetAnchor.transform);

			MainScript.SetCurOpenUI(_ui);
		}
	}

}
