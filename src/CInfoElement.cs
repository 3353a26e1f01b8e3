using UnityEngine;

/// <summary>
/// Info source for a button; the panel picks its layout from whichever button component sits on the
/// same object.
/// </summary>
public class CInfoElement : MonoBehaviour
{
    public string tagName; // имя вызываемое по локализации

    // чтобы показывать информацию об элементе - анализируем его компоненты
    CButton butBuild = null;
    CButtonWorker butWorker = null;

    void Awake()
    {
        butBuild = GetComponent<CButton>();
        butWorker = GetComponent<CButtonWorker>();
    }

    public CButton ButBuild { get { return butBuild; } }
    public CButtonWorker ButWorker { get { return butWorker; } }
    public void PoinerEnter() // вызываем инфо
    {
        CInfoPanel.Show(this);
    }

    public void PoinerExit() // убираем инфо
    {
        CInfoPanel.HideAll();
    }

    /// <summary>
    /// Re-shows the panel so the numbers reflect a purchase made while hovering.
    /// </summary>
    public void UpdateView() // обновляем
    {
        CInfoPanel.Show(this);
    }
}
