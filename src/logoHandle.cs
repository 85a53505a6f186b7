/*
 * Pulses the object's local scale between normal and bigScale while ifActive is set, at a rate
 * computed in Start.
 */
using UnityEngine;

public class logoHandle : MonoBehaviour {
    public float deltaTime;
    public bool ifActive=true;
    private bool isBig = true;
    public Vector3 normal = new Vector3(28, 68, 0);
    public Vector3 bigScale = new Vector3(28, 68, 0) *1.18f;
    public Vector3 scale = new Vector3();
    void Start()
    {
        isBig = true;
        // With the defaults, scale is (12.6, 30.6, 0) per second, so x covers its 5.04 span in
        // about 0.4 s each way; only x is checked.
        scale = (bigScale - normal) *2.5f;
    }
	void Update () {
        deltaTime  = Time.deltaTime;
        if (ifActive)
        {
            if (isBig)
            {
                transform.localScale += scale * Time.deltaTime;
                if (transform.localScale.x >= bigScale.x)
                {
                    isBig = false;
                }
            }else
            {
                transform.localScale -= scale * Time.deltaTime;
                if (transform.localScale.x <= normal.x)
                {
                    isBig = true;
                }
            }
        }
	}
}
