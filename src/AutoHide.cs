/*
 * Deactivates its game object playtime seconds after Hide is called; nothing is scheduled before
 * that call.
 */
using UnityEngine;
using System.Collections;

public class AutoHide : MonoBehaviour
{
    public float playtime = 2;

    public void Hide()
    {
        StartCoroutine(DoStart());
    }

    private IEnumerator DoStart()
    {
        yield return new WaitForSeconds(playtime);

        gameObject.SetActive(false);
    }
}
