/*
 * On click, if the talk bubble is hidden, sometimes shows a random line from the talkabout table
 * in the sibling PrinTalk label, then hides the bubble two seconds later.
 */
using UnityEngine;
using System.Collections;


public class ClickTalk : MonoBehaviour {

	public GameObject TalkText;
	int i;
	Transform par;
	UILabel la;
	void Start () {
		par = transform.parent;
		la = par.FindChild("PrinTalk/Label").GetComponent<UILabel>();
		i = MainScript.GetDataBase.talkabout.Count;
	}
	
	void OnClick()
	{
		if(TalkText.activeSelf)
			return;
		// The integer Range excludes its upper bound, so odd is 1 to 9 and only 6 to 9 pass: four
		// chances in nine.
		int odd = Random.Range(1,10);
		if(odd < 6)
			return;
		// index runs from 1 to Count-1, so entry 0 is never shown.
		int index = Random.Range(1,i);
		la.text = ConversionState.GetTextWithNewLine(MainScript.GetDataBase.talkabout[index].m_nTalk);
		TalkText.SetActive(true);
		StartCoroutine(HideTalk());
	}
	
	IEnumerator HideTalk()
	{
		yield return new WaitForSeconds(2f);
		TalkText.SetActive(false);
	}	
}
