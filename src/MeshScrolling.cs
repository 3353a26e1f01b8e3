/*
 * Plays a sprite-sheet animation by offsetting the mesh's UVs across a grid of countFrameX by
 * countFrameY cells. Awake keeps the original UVs, and SetFrame rebuilds every frame from them, so
 * offsets never pile up. The parallel arrays describe animation keys: each key has a start cell, a
 * frame count after which playback snaps back to that start, and a flag that says whether it
 * advances.
 */
using UnityEngine;

public class MeshScrolling : MonoBehaviour
{
    public bool animOnPause;
    public bool rndFrameX;
    public int countFrameX = 1;
    public int countFrameY = 1;
    public float fps = 20;
    public bool[] playAnimation;
    public int[] startKeysFrameX;
    public int[] startKeysFrameY;
    public int[] countAnimKeysFrame;

    private Vector2[] deffaultUV;
    private Vector2[] frameUV;
    private Vector2 moveX;
    private Vector2 moveY;
    private Mesh mesh;

    private float timePause;
    private int playedFrame;
    private int currentFrameX;
    private int currentFrameY;
    private int currentKey;
    private float fpsPause;
    private int maxFrame;
    private bool playAnimations;
    private Renderer _rederer;
    void Awake()
    {
        useGUILayout = false;
        fpsPause = 1f / fps;
        // MeshFilter.mesh gives this object its own mesh instance, so UV writes do not change
        // other objects that use the same asset.
        mesh = GetComponent<MeshFilter>().mesh;
        _rederer = GetComponent<Renderer>();
        // The UV offset of one cell. With a 4 by 2 grid, moveX is (0.25, 0) and moveY is (0,
        // -0.5), so rows advance downward in texture space.
        moveX = new Vector2(1f / countFrameX, 0);
        moveY = new Vector2(0, -(1f / countFrameY));
        deffaultUV = new Vector2[mesh.uv.Length];
        frameUV = new Vector2[mesh.uv.Length];
        for (int i = 0; i < mesh.uv.Length; i++)
        {
            deffaultUV[i].x = mesh.uv[i].x;
            deffaultUV[i].y = mesh.uv[i].y;
        }

        if (rndFrameX)
        {
            // playedFrame also starts at the random column, so the first cycle ends that many
            // steps early.
            playedFrame = currentFrameX = Random.Range(0, countFrameX);
        }

    }

    public bool Show
    {
        set
        {
            _rederer.enabled = value;
        }
    }

    private void Start()
    {
        // Every key array must have at least one entry, because key 0 is read here.
        // rndFrameX keeps the random column chosen in Awake.
        if (!rndFrameX) currentFrameX = startKeysFrameX[currentKey];
        SetFrame(currentFrameX, startKeysFrameY[currentKey]);
        currentFrameY = startKeysFrameY[currentKey];
    }

    void Update()
    {
        // Keys past the end of playAnimation, and of countAnimKeysFrame below, fall back to entry
        // 0. startKeysFrameX and startKeysFrameY, however, are indexed directly by the key.
        if (currentKey >= playAnimation.Length)
        {
            playAnimations = playAnimation[0];
        }
        else
        {
            playAnimations = playAnimation[currentKey];
        }

        if (playAnimations)
        {
            float time = 0;
            if (animOnPause)
            {
                time = TimePause.deltaTime;
            }
            else
            {
                time = Time.deltaTime;
            }

            timePause += time;

            if (timePause >= fpsPause)
            {
                playedFrame++;
                currentFrameX++;
                timePause  = 0;
                // Moving past the last column starts the next row, and moving past the last row
                // wraps back to row 0.
                if (currentFrameX >= countFrameX)
                {
                    currentFrameX = 0;
                    currentFrameY++;
                    if (currentFrameY >= countFrameY)
                    {
                        currentFrameY = 0;
                    }
                }
                SetFrame(currentFrameX, currentFrameY);

                if (currentKey >= countAnimKeysFrame.Length)
                {
                    maxFrame = countAnimKeysFrame[0];
                }
                else
                {
                    maxFrame = countAnimKeysFrame[currentKey];
                }

                // Example on a 4-column grid with start cell (2, 0) and count 3: the steps reach
                // (3, 0), (0, 1) and (1, 1). On the third step, (1, 1) is overwritten by the start
                // cell within the same Update, so the visible loop is (2, 0), (3, 0), (0, 1).
                if (playedFrame >= maxFrame)
                {
                    playedFrame = 0;                  
                    SetFrame(startKeysFrameX[currentKey], startKeysFrameY[currentKey]);
                    currentFrameX = startKeysFrameX[currentKey];
                    currentFrameY = startKeysFrameY[currentKey];
                }
            }
        }
    }

    void SetFrame(int x, int y)
    {
        for (int i = 0; i < deffaultUV.Length; i++)
        {
            // Adds x column steps and y row steps to each original UV. For example, cell (3, 1) on
            // a 4 by 2 grid adds (0.75, -0.5).
            frameUV[i] = (deffaultUV[i]) + (moveX * x) + (moveY * y);
        }
        mesh.uv = frameUV;
    }

    public int SetCurrentKey
    {
        get {
            return currentKey;
        }
        set {
            // Assigning the current key again does nothing. A new key restarts at its start cell
            // with playedFrame reset, and a key at or past startKeysFrameX.Length is logged and
            // ignored.
            if (value != currentKey)
            {
                if (value < startKeysFrameX.Length)
                {
                    currentKey = value;
                    playedFrame = 0;
                    SetFrame(startKeysFrameX[currentKey], startKeysFrameY[currentKey]);
                    currentFrameX = startKeysFrameX[currentKey];
                    currentFrameY = startKeysFrameY[currentKey];
                }
                else
                {
                    Debug.Log("No is frame key");
                }
            }
        }
    }

    public int SetCurrentKeyAndFrame
    {
        get {
            return currentKey;
        }
        set {
            if (value != currentKey)
            {
                // Unlike SetCurrentKey, this keeps the current column and played count and moves
                // only to the new key's start row.
                if (value < startKeysFrameX.Length)
                {
                    currentKey = value;
                    SetFrame(currentFrameX, startKeysFrameY[currentKey]);
                    currentFrameY = startKeysFrameY[currentKey];
                }
                else
                {
                    Debug.Log("No is frame key");
                }
            }
        }
    }

    public int GetCurrentKey
    {
        get {
            return currentKey;
        }
    }

    public float SetSpeed
    {
        set {
            // The value is in frames per second. Passing 0 makes fpsPause infinite, so frames stop
            // advancing.
            fpsPause = 1f / value;
        }
    }
}
