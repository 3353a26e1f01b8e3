using UnityEngine;

/// <summary>
/// Scene-wide spawner for floating text labels; Add needs an instance to be alive.
/// </summary>
public class CNumFxController : MonoBehaviour
{
    static CNumFxController _this;

    public GameObject prefClickText;
    public GameObject parCanvas; // родительский Канвас для надписей

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

    void AddFx(string txt, Vector3 pos)
    {
        // Parented to the canvas so that a screen-space position can be assigned.
        GameObject go = Instantiate(prefClickText, parCanvas.transform);
        go.GetComponent<CClickText>().SetText(txt);
        go.transform.position = pos; // размещаем Текст на сцена по указаным координатам
    }

    // statics
    public static void Add(string txt, Vector3 pos2D) // при создании нового экземпляра вызываем этот метод
    {
        _this.AddFx(txt, pos2D);
    }
}
