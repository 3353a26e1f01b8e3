/*
 * Plays a short flipbook by swapping in the next mesh every 0.07 s. StartAnim queues a random run
 * of frames in a random direction, but only when no run is playing.
 */
using UnityEngine;

public class CBase : MonoBehaviour
{
    public Mesh[] meshes;
    public MeshFilter mf;

    private int ticFrame;
    private int animFrame;
    private bool backMove;
    
    private float timer;

    void Update ()
    {
        if (animFrame > 0)
        {
            if ((timer -= Time.deltaTime) < 0f)
            {
                timer = 0.07f;
                animFrame--;
                if (backMove) ticFrame--;
                else ticFrame++;
                // The index wraps at both ends, so either direction keeps cycling through meshes.
                if (ticFrame >= meshes.Length) ticFrame = 0;
                if (ticFrame < 0) ticFrame = meshes.Length - 1;
                mf.mesh = meshes[ticFrame];
            }
        } 
	}
    public void StartAnim()
    {
        if(animFrame == 0)
        {
            // Integer Random.Range excludes the max, so this gives 5 to 9 frames, and the next
            // call is a 0-or-1 coin flip.
            animFrame = Random.Range(5, 10);
            if (Random.Range(0, 2) == 1) backMove = true;
            else backMove = false;
        }
    }
}
