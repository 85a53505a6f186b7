/*
 * Plays a sprite-sheet animation by scaling the shared material's main texture to one cell of an X
 * by Y grid. It then moves the texture offset cell by cell, left to right and top row first. The
 * renderer stays hidden until DelayTime has passed, and it is hidden again after the last pass
 * when not looping.
 */
using UnityEngine;
using System.Collections;

public class AnimPic : MonoBehaviour
{
    public int X = 1;
    public int Y = 1;
    public float IntervalTime = 0.033f;

    public float DelayTime = 0.0f;
    public bool isLoop = false;

    private float deltaX;
    private float deltaY;

    // Use this for initialization
    void Start()
    {
        if (IntervalTime < 0)
        {
            IntervalTime = 0.1f;
        }

        if (DelayTime < 0)
        {
            DelayTime = 0;
        }

        renderer.enabled = false;

        deltaX = 1.0f / X;
        deltaY = 1.0f / Y;



        renderer.sharedMaterial.SetTextureScale("_MainTex", new Vector2(deltaX, deltaY));
        // The texture offset is set to the top-left cell; V runs upward, so the top row starts at
        // 1 minus deltaY.
        renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0, 1.0f - deltaY));


        StartCoroutine(PicturePlay());
        
    }


    IEnumerator PicturePlay()
    {
        yield return new WaitForSeconds(DelayTime);

        renderer.enabled = true;
        
        do 
        {
            float offx = 0;
            float offy = 0;

            for (int j = 0; j < Y; j++)
            {
                for (int i = 0; i < X; i++)
                {

                    offx = i * deltaX;
                    // With X=4 and Y=2, deltaX is 0.25 and deltaY is 0.5, so cell (0,0) gets
                    // offset (0,0.5) and cell (3,1) gets offset (0.75,0).
                    offy = 1.0f - deltaY - j * deltaY;

                    renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(offx, offy));

                    yield return new WaitForSeconds(IntervalTime);
                }
            }

        } while (isLoop);

        renderer.enabled = false;
    }
}
