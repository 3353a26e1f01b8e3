using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each bank element stays hidden until its good first gets a value.
/// </summary>
public class GUIElementBank : MonoBehaviour
{
    public Text number;
    private Animator animFX;
    private bool show;

    void Awake()
    {
        animFX = GetComponent<Animator>();
    }

    public void SetNumber(int i)
    {
        if (!show)
        {
            show = true;
            gameObject.SetActive(true);
        }

        number.text = i.ToString();
    }

    public void PlayFX()
    {
        animFX.Play("gui_bank_fx");
    }

    public void PlayRedFX()
    {
        // A hidden element has not woken yet, and a good never held has nothing to flash.
        if (show)
            animFX.Play("gui_bank_fxRed");
    }
}
