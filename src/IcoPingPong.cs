/*
 * Blinks a renderer, toggling it every 0.8 seconds while play is set.
 */
using UnityEngine;

public class IcoPingPong : MonoBehaviour
{
    public Renderer ico;
    public bool play;
    private float timerIco;

    void Start()
    {
        // Passes the inspector value through the setter, so a false value hides the icon at start.
        Play = play;
    }

    void Update()
    {
        if (play)
        {
            timerIco += Time.deltaTime;
            if (timerIco >= 0.8f)
            {
                timerIco = 0;
                ico.enabled  = !ico.enabled;
            }
        }
    }

    public bool Play
    {
        get { return play; }
        set {
                if (!value)
                {
                    ico.enabled = false;
                }
                // Restarting the timer means the next toggle comes a full 0.8 seconds after any
                // change.
                timerIco = 0;
                play = value;
        }
    }
}
