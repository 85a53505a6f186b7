/*
 * Stretches the object horizontally by screen aspect relative to 960x640; 1136x640 gives about
 * 1.18.
 */
using UnityEngine;

public class GuiScale : MonoBehaviour
{
    void Start()
    {
        float heightScale = Screen.height / (640.0f);
        float widthScale = Screen.width / (960.0f);
        float scale = widthScale / heightScale;
        this.transform.localScale = new Vector3(scale, 1, 1);
    }
}
