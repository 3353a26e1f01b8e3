/*
 * Menu cloud that picks a random mesh, drifts toward a target point while shrinking, and once
 * small fades its tint to transparent and destroys itself.
 */
using UnityEngine;

public class SceneMenuCloud : MonoBehaviour
{
    public Mesh[] meshes;
    Transform _transform;
    Renderer _render;
    public Color color;
    public Vector3 vMove;

    void Start()
    {
        _transform = transform;
        _render = GetComponent<Renderer>();

        // A zero x in vMove makes the target 1 right and 1.5 down from the spawn point, and sets a
        // default color.
        if (vMove.x == 0)
        {
            vMove = _transform.position + new Vector3(1, -1.5f, 0);
            color = new Color(0.5f, 0.5f, 0.5f, 1);
        }

        GetComponent<MeshFilter>().mesh = meshes[Random.Range(0, meshes.Length)];
    }

    void Update()
    {
        // Target depth follows the scale, so the cloud moves in z as it shrinks; a z scale of 6
        // targets z 5.
        vMove = new Vector3(vMove.x, vMove.y, -1 + _transform.localScale.z);
        _transform.position = Vector3.Lerp(_transform.position, vMove, (Time.deltaTime / 15));
        _transform.localScale = Vector3.Lerp(_transform.localScale, Vector3.zero, Time.deltaTime / 10);

        // Fading starts once x scale reaches 4. The scale decays by roughly a tenth per second.
        if (_transform.localScale.x <= 4)

        {
            color = Color.Lerp(_render.material.GetColor("_TintColor"), new Color(0.5f, 0.5f, 0.5f, 0), Time.deltaTime / 7);
            _render.material.SetColor("_TintColor", color);
        }

        // Destroyed once the tint alpha is near zero.
        if (color.a <= 0.001f)
            Destroy(gameObject);
    }
}
