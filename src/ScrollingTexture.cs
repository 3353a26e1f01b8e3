/*
 * Scrolls the main texture of its renderer's material. The offset is set each frame from total
 * elapsed time times each speed, so it keeps growing rather than being accumulated per frame.
 */
using UnityEngine;

public class ScrollingTexture : MonoBehaviour
{
    Renderer rend;
    public float scrollSpeedX = 0.5F;
    public float scrollSpeedY = 0.5F;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        float offsetX = Time.time * scrollSpeedX;

        float offsetY = Time.time * scrollSpeedY;

        rend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
    }
}
