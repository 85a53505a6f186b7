/*
 * Passes a click to the InstanceUI component's buy handler on the anchor.
 */
using UnityEngine;

public class BuyTiLiBtn : MonoBehaviour 
{
    void OnClick()
    {
        MainScript.GetAnchor.GetComponent<InstanceUI>().OnClickBuyTiLiBtn();
    }
}
