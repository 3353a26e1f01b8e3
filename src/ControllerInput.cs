/*
 * Polls the left mouse button once per frame into static flags and a screen position, which other
 * code reads without needing a reference to this component. TouchMode is fixed to false, so Update
 * always takes the mouse path. Each input step first calls Clear and then refills the flags from
 * the current input. Afterwards, if a camera was found, Update raycasts that position against the
 * MGUI layer and notifies the MGUIButton under it.
 */
using UnityEngine;

public class ControllerInput : MonoBehaviour {//Может быть только на одном объекте на сцене

    private static Vector3 _position;
    private Camera cam;

    private static bool _pushEnd;
    private static bool _pushing;
    private static bool _push;

    /// <summary>
    /// True when this frame's button is the same one hit on the last frame that hit a button.
    /// oldButton is not cleared when the ray misses, so leaving a button and coming back to it
    /// still counts as the same button.
    /// </summary>
    private static bool _pickInMGUI;
    /// <summary>
    /// Set whenever the ray hits anything on the MGUI layer, including objects that have no
    /// MGUIButton.
    /// </summary>
    private static bool _isMGUIContat;
    private static bool _anyClcik;

    public static bool Pushing {
        get {
            return _pushing;
        }
    }

    public static bool Push {
        get {
            return _push;
        }
    }

    public static bool PushEnd {
        get {
            return _pushEnd;
        }
    }

    public static Vector3 Position {
        get {
            return _position;
        }
    }

    public static bool PickInMGUI {
        get {
            return _pickInMGUI;
        }
    }

    public static bool IsMGUIContat {
        get {
            return _isMGUIContat;
        }
    }

    public static bool AnyKey {
        get {
            return _anyClcik;
        }
    }

    public static bool TouchMode {
        get {
            return false;
        }
    }

    int maskGUI;
    MGUIButton oldButton;
    RaycastHit hit;
    Ray ray;
    Touch touch;
    bool touchTrue;
    MGUIButton button;

    /// <summary>
    /// Both input paths call this at the start of every frame, so each flag is true for one frame
    /// only unless the input sets it again.
    /// </summary>
    public static void Clear()
    {
        _anyClcik = _isMGUIContat = _pickInMGUI = _push = _pushing = _pushEnd = false;
       _position = new Vector3(-100, 0, -100);
    }

    protected virtual void Awake()
    {
        Clear();
        useGUILayout = false;
        GameObject cameraGUI = GameObject.FindGameObjectWithTag("CameraGUI");
        // cam is taken from this object's own Camera, and only when an object tagged CameraGUI
        // exists. Otherwise cam stays null and Update never runs the button raycast.
        if (cameraGUI != null)
        {
            cam = GetComponent<Camera>();
        }

        // A bit mask with only the MGUI layer set, so the raycast ignores every other layer.
        maskGUI = 1 << LayerMask.NameToLayer("MGUI");
    }

    void Update()
    {
        if (!TouchMode)
        {
            MouseCikl();
            _anyClcik = Input.anyKey;
        }
        else
        {
            TouchCikl();
            if (touchTrue)
            {
                // Clear has already reset this flag earlier in the frame, so it stays false when
                // nothing is touching.
                _anyClcik = touchTrue;
            }
        }

        if (cam != null)
        {
            // Runs after the input step so the ray uses this frame's position. The flags it sets
            // last until the next frame's Clear.
            UpdateMGUI();
        }
    }

    void UpdateMGUI()
    {
        ray = cam.ScreenPointToRay(_position);

        _isMGUIContat = false;

        if (Physics.Raycast(ray, out hit, 1000, maskGUI))
        {
            button = hit.transform.GetComponent<MGUIButton>();
            if (button != null)
            {

                if (oldButton == button)
                {
                    _pickInMGUI = true;
                }
                else
                {
                    _pickInMGUI = false;
                }
                button.PushOnButton();
                button.PickingOfButton();
                if (!TouchMode)
                {
                    button.CursorOnButton();
                }
                oldButton = button;
			}
			_isMGUIContat = true;
        }
    }
    
    void MouseCikl()
    {
        MouseReturnClick();
    }

    void OnDestroy()
    {
        // Resets the statics so no pointer state is left behind once this component is gone.
        Clear();
    }

    void MouseReturnClick()
    {
        Clear();
        _position = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            _push = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            _pushEnd = true;
        }
        // On the frame the button goes down, Pushing is also set, because GetMouseButton is
        // already true on that frame.
        if (Input.GetMouseButton(0))
        {
            _pushing = true;
        }
    }

    void TouchCikl()
    {
        touchTrue = false;
        if (Input.touches.Length >= 1)
        {
            touchTrue = true;
            touch = Input.touches[0];
        }

        TouchReturnClick();
    }

    void TouchReturnClick()
    {
        Clear();

        if (touchTrue)
        {
            _position = touch.position;
            if (touch.phase == TouchPhase.Began)
            {
                _push = true;
            }
            if (touch.phase == TouchPhase.Ended)
            {
                _pushEnd = true;
            }
            // Only a touch that has not moved counts as Pushing. A moving finger sets none of the
            // three flags.
            if (touch.phase == TouchPhase.Stationary)
            {
                _pushing = true;
            }
        }
    }
}
