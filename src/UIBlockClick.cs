/*
 * Keeps one static flag saying whether the pointer is on a UI element that carries this component.
 * Enter and click set the flag and exit clears it. UpdateContact also clears it once the event
 * system no longer reports the pointer over any UI object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIBlockClick : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    private static bool isUI;

    public static void UpdateContact()
    {
        if (isUI == true)
        {
            if (EventSystem.current.IsPointerOverGameObject() == false)
            {
                isUI = false;
            }
        }
    }

    public static bool IsUIContact
    {
        get { return isUI; }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        isUI = true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isUI = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isUI = false;
    }
}
