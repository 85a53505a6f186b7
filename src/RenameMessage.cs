using UnityEngine;

/// <summary>
/// Contains only empty Unity callbacks and stores or handles no messages.
/// </summary>
public class RenameMessage : MonoBehaviour {

	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
