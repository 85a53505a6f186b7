/*
 * Plays story StoryID once per collider name, keyed in PlayerPrefs by the name plus the id (Player
 * and 3 give Player3).
 */
using UnityEngine;

public class trigger : MonoBehaviour 
{
	public int StoryID;

	private int setting;
	private string name;
	void OnTriggerEnter (Collider cl)  
	{    
		name = cl.name + StoryID.ToString();
		setting = PlayerPrefs.GetInt(name);		
		Debug.Log("----------------->" +  name);
		if (setting == 0)
		{
		    Vector3 playerPos = cl.transform.position;
		    NavMeshAgent navMask = cl.GetComponent<NavMeshAgent>();
			// Setting the destination to the current position halts the agent in place.
			navMask.SetDestination(playerPos);
		    MainScript.GetAnchor.GetComponent<UITask>().StoryView(StoryID);
		    Debug.Log("数据发送成功");
			PlayerPrefs.SetInt(name , 1);
		}		
    }
}
