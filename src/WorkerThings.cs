/*
 * An item on a worker that is shown and animated only while the worker plays the animation it is
 * keyed to, and hidden otherwise.
 */
using UnityEngine;

public class WorkerThings : MonoBehaviour
{
    public WorkerAnimation keyForShow;
    [System.NonSerialized]
    public MeshRenderer _render;
    public MeshRenderer _render2;

    bool show;

    void Awake()
    {
        // _render is NonSerialized, so it is normally taken from this object here.
        if (_render == null)
            _render = GetComponent<MeshRenderer>();
    }

    string animThingKey = "Take 001";

    public void Activate(WorkerAnimation anim, float speed)
    {
        if (anim == keyForShow)
        {
            Show = true;
            GetComponent<Animation>()[animThingKey].time = 0;
            GetComponent<Animation>()[animThingKey].speed = speed;
            GetComponent<Animation>().Play(animThingKey);
        }
        else
        {
            Show = false;
        }
    }

    bool Show
    {
        set
        {
            // Renderers change only when the value changes; show starts false, so a first Show
            // false leaves enabled renderers on.
            if (show != value)
            {
                if (_render2 != null)
                    _render2.enabled = value;
                _render.enabled = value;
            }
            show = value;
        }
    }
}
