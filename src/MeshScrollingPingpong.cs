/*
 * Sprite-sheet UV animation that wanders inside a range of countAnimKeysFrame + 1 frames,
 * beginning at the start cell. It steps forward or backward, and SetPointRnd rerolls the
 * direction, run length and speed at random. Running off the range going forward restarts at the
 * start cell, and running off it going backward jumps to the end cell.
 */
using UnityEngine;

public class MeshScrollingPingpong : MonoBehaviour
{
    public MeshFilter meshFilter;
    public int countFrameX = 1;
    public int countFrameY = 1;
    public float fps = 20;
    public int startKeysFrameY;

    public int startKeysFrameX;
    public int endKeysFrameX;
    public int endKeysFrameY;
    public int countAnimKeysFrame;

    private Vector2[] deffaultUV;
    private Vector2[] frameUV;
    private Vector2 moveX;
    private Vector2 moveY;
    private Mesh mesh;

    private float timePause;
    private int playedFrame;
    private int currentFrameX;
    private int currentFrameY;
    private float fpsPause;
    private int rndFrame;
    private int moveTo=1;

    void Start()
    {
        useGUILayout = false;
        fpsPause = 1f / fps;
        if (meshFilter == null)
        {
            meshFilter = GetComponent<MeshFilter>();
        }
        mesh = meshFilter.mesh;
        moveX = new Vector2(1f / countFrameX, 0);
        moveY = new Vector2(0, -(1f / countFrameY));
        deffaultUV = new Vector2[mesh.uv.Length];
        frameUV = new Vector2[mesh.uv.Length];
        for (int i = 0; i < mesh.uv.Length; i++)
        {
            deffaultUV[i].x = mesh.uv[i].x;
            deffaultUV[i].y = mesh.uv[i].y;
        }

        // playedFrame keeps this random value as a starting phase, even though the column is reset
        // to the start cell below.
        playedFrame = currentFrameX = Random.Range(startKeysFrameX, countFrameX);

        SetFrame(startKeysFrameX, startKeysFrameY);
        currentFrameX = startKeysFrameX;
        currentFrameY = startKeysFrameY;

        SetPointRnd();
    }

    void Update()
    {      
        if ((timePause += Time.deltaTime) >= fpsPause)
        {
            // The check uses the count from before the decrement, so after a reroll to 10, the
            // next reroll happens on the 11th step.
            if (rndFrame-- <= 0)
            {
                 SetPointRnd();
            }           
            playedFrame += moveTo;
            currentFrameX += moveTo;
            timePause = 0;
            if (currentFrameX >= countFrameX)
            {
                currentFrameX = 0;
                currentFrameY++;
                if (currentFrameY >= countFrameY)
                {
                    currentFrameY = 0;
                }
            }

            // Stepping back past column 0 continues from the last column of the previous row, and
            // row 0 wraps to the last row.
            if (currentFrameX < 0)
            {
                currentFrameX = countFrameX - 1;
                currentFrameY--;
                if (currentFrameY < 0)
                {
                    currentFrameY = countFrameY - 1;
                }
            }
            
            // With countAnimKeysFrame 5, playedFrame runs from 0 to 5. Going forward to 6 returns
            // to the start cell at 0, and going back below 0 jumps to the end cell at 5.
            if (playedFrame > countAnimKeysFrame)
            {
                playedFrame = 0;                                 
                currentFrameX = startKeysFrameX;
                currentFrameY = startKeysFrameY;
            }

            if(playedFrame < 0)
            {
                playedFrame =  countAnimKeysFrame;
                currentFrameX = endKeysFrameX;
                currentFrameY = endKeysFrameY;
            }              
            SetFrame(currentFrameX, currentFrameY);
        }
    }

    void SetPointRnd()
    {
        // Integer Random.Range excludes its maximum, so a count of 30 gives runs of 10 to 29
        // steps. The float range includes both ends, so fps 20 gives a pause between 0.05 and 0.1
        // s.
        rndFrame   =  Random.Range(countAnimKeysFrame/3, countAnimKeysFrame);//рандом кадры
        moveTo  = Random.Range(0, 2) == 0 ? -1 : 1;//Куда смещаемся
        fpsPause = 1f / Random.Range(fps/2, fps);//На добавлена скорость рандома
    }

    void SetFrame(int x, int y)
    {
        for (int i = 0; i < deffaultUV.Length; i++)
        {
            frameUV[i] = (deffaultUV[i]) + (moveX * x) + (moveY * y);
        }
        mesh.uv = frameUV;
    }
}
