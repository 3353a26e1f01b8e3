/*
 * One step of a dialog script, held as a linked list of frames. The frame marked firstFrame
 * activates itself on Start. Each Deactivate activates nextFrame, or ends the dialog on the
 * controller when there is none. Activate applies this frame's flags to
 * HistoryDialogController._this in a fixed order. While active and the controller is playing, the
 * frame waits for its timer to run out or, when timerToNext is zero, for any key after a
 * one-second pause.
 */
using UnityEngine;

public class HistoryDialogFrame : MonoBehaviour
{
    public HistoryDialogFrame nextFrame;
    public bool firstFrame;

    /// <summary>
    /// -1 keeps the current background; any other value indexes the controller's background arrays.
    /// </summary>
    public int fonId = -1;

    public string textTag;
    public bool showingFx;

    public Faces face;
    public UICharactersPosition facePos;

    public bool hideDialogOnEnd;
    public bool hideFaceOnEnd;

    public bool hideDialog;
    public bool hideFace;

    public bool hideTextFon;
    public bool showTextFon;

    public bool allHideFace;

    /// <summary>
    /// Zero waits for a key press, and a positive value advances after that many seconds. A
    /// negative value never advances on its own.
    /// </summary>
    public float timerToNext;

    public bool fastEnd;
    public bool endScene;
    public bool endFirstFinal;

    public bool showButExitToMenu;

    public bool blockButSkip;
    public bool showButSkip;

    public string loadNextScene;

    bool activate;

    void Start()
    {
        if(firstFrame)
        {
            Activate();
        }
    }

    /// <summary>
    /// This pause is not reset on reactivation, so it applies only the first time the frame waits.
    /// </summary>
    float pauseToSkip = 1f;

    void Update()
    {
        if(activate && HistoryDialogController._this.isPlaying)
        {
            if(timerToNext == 0)
            {
                if (pauseToSkip > 0)
                    pauseToSkip -= Time.deltaTime;

                // The continue hint appears in the speaker's slot only after the pause ends.
                // Frames whose position is None show no hint.
                if (facePos != UICharactersPosition.None)
                {
                    if (pauseToSkip <= 0)
                        HistoryDialogController._this.dialogClickToCon[(int)facePos - 1].enabled = true;
                    else
                        HistoryDialogController._this.dialogClickToCon[(int)facePos - 1].enabled = false;
                }

                if (pauseToSkip <= 0 && Input.anyKey)
                {
                    Deactivate();
                }
            }

            if(timerToNext > 0)
            {
                // The timer is decremented and tested in one step; 2 seconds at 60 fps advances
                // after about 120 frames. Afterward the value stays at or below zero, so the frame
                // does not auto-advance again.
                if((timerToNext -= Time.deltaTime) <= 0)
                {
                    Deactivate();
                }
            }
        }
    }

    public void Deactivate()
    {
        activate = false;

        // Input is cleared before nextFrame activates, which happens within this same call.
        ControllerInput.Clear();
        
        if(hideDialogOnEnd)
        {
            HistoryDialogController._this.HideDialog(facePos);
        }

        if(hideFaceOnEnd)
        {
            HistoryDialogController._this.HideFace(facePos);
        }

        // The next frame activates immediately, so a chain of fastEnd frames runs through in one
        // update.
        if(nextFrame != null)
        {
            nextFrame.Activate();
        }
        else
        {
            HistoryDialogController._this.End();

            if (showButExitToMenu)
            {
                HistoryDialogController._this.buttonExitToMenu.gameObject.SetActive(true);
            }
        }
    }

    public void Activate()
    {
        activate = true;

        if(face != Faces.None)
        {
            HistoryDialogController._this.ShowFace(face, facePos, showingFx);
        }

        // Text is shown in the slot given by facePos, and face picks the speaker name.
        if(textTag != string.Empty)
        {
            HistoryDialogController._this.ShowDialog(Localization.GetText(textTag), facePos, face, showingFx);
        }

        if(hideDialog)
        {
            HistoryDialogController._this.HideDialog(facePos);
        }

        if(hideFace)
        {
            HistoryDialogController._this.HideFace(facePos);
        }

        if(hideTextFon)
        {
            HistoryDialogController._this.TextFonHide();
        }

        if(showTextFon)
        {
            HistoryDialogController._this.TextFonShow();
        }

        if(allHideFace)
        {
            HistoryDialogController._this.HideAll();
        }

        // fastEnd deactivates in the middle of Activate. The next frame is therefore activated
        // before this frame applies its background, scene and button flags below.
        if(fastEnd)
        {
            Deactivate();
        }

        if (fonId != -1)
        {
            HistoryDialogController._this.SetMatFon(fonId);
        }

        if (endScene)
        {
            ScreenFade.SwitchScene(Scenes.NameSelectLevel, false);
        }

        if (endFirstFinal)
        {
            ScreenFade.SwitchScene(Scenes.NameSelectLevel, false);
        }

        if (blockButSkip)
        {
            HistoryDialogController._this.buttonSkip.gameObject.SetActive(false);
        }

        if (showButSkip)
        {
            HistoryDialogController._this.buttonSkip.gameObject.SetActive(true);
        }

        if (showButExitToMenu)
        {
            HistoryDialogController._this.buttonExitToMenu.gameObject.SetActive(true);
        }

        // An empty string means no scene is loaded.
        if(loadNextScene != string.Empty)
        {
            ScreenFade.SwitchScene(loadNextScene, false);
        }
    }
}
