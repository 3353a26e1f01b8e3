/*
 * Blink loop that switches the renderer between a 2 to 4 second visible period and a 0.1 second
 * hidden period.
 */
using UnityEngine;

public class SceneMenuEyes : MonoBehaviour
{
    public Renderer _render;
    float openedTime;

    void Start()
    {
        Opened();
    }

    void Update()
    {
        if ((openedTime -= Time.deltaTime) <= 0)
        {
            // The next duration is chosen from the state before the toggle. An enabled renderer
            // gets 0.1 seconds hidden, and a hidden one gets 2 to 4 seconds shown.
            if (_render.enabled)
                openedTime = 0.1f;
            else
                Opened();

            _render.enabled = !_render.enabled;
        }
    }

    void Opened()
    {
        openedTime = Random.Range(2f, 4f);
    }
}
