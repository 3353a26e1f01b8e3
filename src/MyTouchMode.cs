/*
 * Persistent detector with a static touch-mode flag: any touch turns it on, holding the left mouse
 * button with no touch turns it off, and otherwise it keeps its last value.
 */
using UnityEngine;

public class MyTouchMode : MonoBehaviour
{
    private static bool touchMode;
    private bool touchTrue;
    private bool mouseClick;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        touchTrue = false;
        if (Input.touches.Length >= 1)
        {
            touchTrue = true;
        }    

        mouseClick = false;
        // The mouse is read only when there is no touch, so a touch frame never switches the flag
        // back off.
        if (!touchTrue)
        {
            mouseClick = Input.GetMouseButton(0);
        }

        if (touchTrue)
        {
            touchMode = true;
        }
        if (mouseClick)
        {
            touchMode = false;
        }
    }

    public static bool Is {
        get {
            return touchMode;
        }
    }
}
