/*
 * Destroys its game object Time seconds after Start.
 */
using UnityEngine;
using System.Collections;



public class AutoDestroy : MonoBehaviour {

  public float Time;

	private void Start () {
	    StartCoroutine(DoStart());
	}
	

    private IEnumerator DoStart()
    {
        yield return new WaitForSeconds(Time);

        Destroy(gameObject);
    }

    /// <summary>
    /// Disabling this component or its object destroys the object at once, before the timer runs
    /// out.
    /// </summary>
    private void OnDisable()
    {
        Destroy(gameObject);
    }
}
