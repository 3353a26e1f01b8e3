/*
 * Two-slot dialog screen driven by frame objects through the static _this reference, which is set
 * in Awake and cleared on destroy. Each slot has its own face renderer, mesh filter, text panel
 * and name label, and the slot index is the position value minus one. ShowFace with the effect
 * flag starts a slide-in and fade-in, and Update eases both back toward rest. Skip, ExitToMenu and
 * ExitToClicker leave through ScreenFade scene switches. End hides everything and clears
 * isPlaying, which frames check before they advance.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryDialogController : MonoBehaviour
{
    public Renderer[] face;
    public Transform[] faceTr;
    public MeshFilter[] faceMeshFilter;

    public GameObject[] dialogPanel;
    public Text[] dialogText;
    public Text[] dialogName;
    public Text[] dialogClickToCon;
    public Material[] matFons1;
    public Material[] matFons2;
    public Renderer fon1;
    public Renderer fon2;

    public Button buttonSkip;
    public Button buttonExitToMenu;

    public Text butSkip;
    public Text butExitTo;

    public Mesh[] meshesFaces;

    public string loadScaneOnSkip;

    string[] names;

    public bool isPlaying = true;

    /// <summary>
    /// Static handle the frame objects use to reach the dialog screen.
    /// </summary>
    public static HistoryDialogController _this;

    void OnDestroy()
    {
        _this = null;
    }

    /// <summary>
    /// Faces and panels are hidden before any Start runs, so the first frame's Activate begins from
    /// an empty screen.
    /// </summary>
    protected virtual void Awake()
    {
        HideAll();
        _this = this;
    }

    protected virtual void Start()
    {
        TextFonHide();

        // Both alphas start at the rest value 0.5, so Update's fade stays idle until ShowFace sets
        // one to zero.
        alpha[0] = alpha[1] = 0.5f;

        dialogClickToCon[1].text = dialogClickToCon[0].text = Localization.GetText("CLICK-TO-CONTINUE");

        butSkip.text = Localization.GetText("SKIP");
        butExitTo.text = Localization.GetText("BACK");
    }

    public void ExitToClicker()
    {
        ScreenFade.SwitchScene(Scenes.NameClicker, false);
        buttonExitToMenu.gameObject.SetActive(false);
    }

    public void ExitToMenu()
    {
        ScreenFade.SwitchScene(Scenes.NameMenu, false);
        buttonExitToMenu.gameObject.SetActive(false);
    }

    public void Skip()
    {
        // An empty loadScaneOnSkip makes skipping end the dialog in the current scene instead of
        // leaving it.
        if (loadScaneOnSkip != string.Empty)
        {
            ControllerMusic.StopSmooth();
            ScreenFade.SwitchScene(loadScaneOnSkip, false);
        }
        else
        {
            End();
        }

        buttonSkip.gameObject.SetActive(false);
    }

    public void End()
    {
        isPlaying = false;
        HideAll();
        TextFonHide();

        buttonSkip.gameObject.SetActive(false);
        buttonExitToMenu.gameObject.SetActive(false);
    }

    /// <summary>
    /// For each slot, Update eases the horizontal offset toward 0 and the tint alpha toward 0.5 at
    /// rate 3 per second. At 60 fps an offset of -0.1 shrinks by about 5% per frame. The offset
    /// check tests exact non-zero, so the lerp keeps running on tiny leftover values.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < 2; i++)
        {
            if (move[i] != 0)
            {
                move[i] = Mathf.Lerp(move[i], 0, Time.deltaTime * 3);
                faceTr[i].localPosition = new Vector3(move[i], faceTr[i].localPosition.y, faceTr[i].localPosition.z);
            }
            
            if (alpha[i] < 0.5f)
            {
                alpha[i] = Mathf.Lerp(alpha[i], 0.5f, Time.deltaTime * 3);
                face[i].material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, alpha[i]));
            }
        }
    }

    float[] alpha = new float[2];
    float[] move = new float[2];

    public virtual void ShowFace(Faces f, UICharactersPosition pos, bool showingFx)
    {
        // Position value 1 maps to slot 0 and value 2 to slot 1; the same mapping is used
        // throughout.
        int id = (int)pos - 1;

        face[id].enabled = true;
        faceMeshFilter[id].mesh = meshesFaces[(int)f - 1];

        if (showingFx)
        {
            alpha[id] = 0;
            // Left faces start 0.1 to the left and other faces 0.1 to the right, then slide to
            // local x 0 in Update.
            move[id] = pos == UICharactersPosition.Left ? -.1f : .1f;
            faceTr[id].localPosition = new Vector3(move[id], faceTr[id].localPosition.y, faceTr[id].localPosition.z);

            face[id].material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, alpha[id]));
        }
    }

    public virtual void ShowDialog(string text, UICharactersPosition pos, Faces f, bool showingFx)
    {
        int id = (int)pos - 1;

        dialogPanel[id].SetActive(true);
        dialogText[id].text = text;

        // Only the listed face families set a name, so any other face leaves the slot's previous
        // name in place.
        if (f == Faces.Director || f == Faces.DirectorWonder)
        {
            dialogName[id].text = Localization.GetText("NAMEDIRECTOR");
        }

        if (f == Faces.Worker || f == Faces.WorkerWonder)
        {
            dialogName[id].text = Localization.GetText("NAMEWORKER");
        }

        if (f == Faces.Banker || f == Faces.BankerAngry || f == Faces.BankerSarcasm || f == Faces.BankerWonder)
        {
            dialogName[id].text = Localization.GetText("NAMEBANKER");
        }

        if (f == Faces.Girl || f == Faces.GirlAngry || f == Faces.GirlWonder)
        {
            dialogName[id].text = Localization.GetText("NAMEMARGARET");
        }
    }

    public virtual void HideFace(UICharactersPosition pos)
    {
        int id = (int)pos - 1;

        face[id].enabled = false;
    }

    public virtual void HideDialog(UICharactersPosition pos)
    {
        int id = (int)pos - 1;

        dialogPanel[id].SetActive(false);
    }

    public virtual void HideAll()
    {
        HideFace(UICharactersPosition.Left);
        HideFace(UICharactersPosition.Right);

        HideDialog(UICharactersPosition.Left);
        HideDialog(UICharactersPosition.Right);
    }

    /// <summary>
    /// id indexes both background material arrays together.
    /// </summary>
    public void SetMatFon(int id)
    {
        fon1.GetComponent<Renderer>().material = matFons1[id];
        fon2.GetComponent<Renderer>().material = matFons2[id];
    }

    public void TextFonHide()
    {
        dialogPanel[0].SetActive(false);
        dialogPanel[1].SetActive(false);
    }

    /// <summary>
    /// Showing the text panels also turns the skip button back on.
    /// </summary>
    public void TextFonShow()
    {
        dialogPanel[0].SetActive(true);
        dialogPanel[1].SetActive(true);

        buttonSkip.gameObject.SetActive(true);
    }
}
