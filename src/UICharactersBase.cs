/*
 * Drives two dialogue slots, each built from a face image, a speech background, dialogue text, a
 * name label and a next button. These are held in parallel arrays indexed by slot, and every
 * method turns a position value into an index by subtracting one. Awake hides everything, and each
 * step is virtual so subclasses can change it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharactersBase : MonoBehaviour
{
    public Image[] face;
    public Image[] dialogFon;
    public Text[] dialogText;
    public Text[] nameText;
    public Text[] buttons;
    public Sprite[] listFaces;
    
    protected virtual void Awake()
    {
        HideAll();
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    public virtual void ShowFace(Faces f, UICharactersPosition pos)
    {
        // Position values start at one, so a position whose value is 2 uses array element 1; the
        // face value is shifted the same way to index listFaces.
        int i = (int)pos - 1;
        face[i].enabled = true;
        face[i].sprite = listFaces[(int)f - 1];

        // Only the label text is set here, and ShowDialog makes it visible. A face outside these
        // four groups keeps whatever name the slot showed last.
        if (f == Faces.Director || f == Faces.DirectorWonder)
        {
            nameText[i].text = Localization.GetText("NAMEDIRECTOR");
        }

        if (f == Faces.Worker || f == Faces.WorkerWonder)
        {
            nameText[i].text = Localization.GetText("NAMEWORKER");
        }

        if (f == Faces.Banker || f == Faces.BankerAngry || f == Faces.BankerSarcasm || f == Faces.BankerWonder)
        {
            nameText[i].text = Localization.GetText("NAMEBANKER");
        }

        if (f == Faces.Girl || f == Faces.GirlAngry || f == Faces.GirlWonder)
        {
            nameText[i].text = Localization.GetText("NAMEMARGARET");
        }
    }

    public virtual void ShowDialog(string locTag, UICharactersPosition pos)
    {
        int i = (int)pos - 1;
        dialogText[i].enabled = true;
        nameText[i].enabled = true;
        dialogFon[i].enabled = true;
        dialogText[i].text = Localization.GetText(locTag);
    }

    public virtual void HideFace(UICharactersPosition pos)
    {
        int i = (int)pos - 1;
        face[i].enabled = false;
    }

    public virtual void HideDialog(UICharactersPosition pos)
    {
        int i = (int)pos - 1;
        dialogText[i].enabled = false;
        nameText[i].enabled = false;
        dialogFon[i].enabled = false;
        // The next button is hidden along with the dialogue, so ShowButtonNext must be called
        // after ShowDialog whenever the button should appear.
        buttons[i].enabled = false;
    }

    public virtual void ShowButtonNext(UICharactersPosition pos)
    {
        int i = (int)pos - 1;
        buttons[i].enabled = true;
    }

    public virtual void HideButtonNext(UICharactersPosition pos)
    {
        int i = (int)pos - 1;
        buttons[i].enabled = false;
    }

    public virtual void HideAll()
    {
        HideFace(UICharactersPosition.Left);
        HideFace(UICharactersPosition.Right);
        HideDialog(UICharactersPosition.Left);
        HideDialog(UICharactersPosition.Right);
    }
}
