/*
 * Level-select book button that shows a level's state and raises the book when it is hovered or
 * selected. On start it picks the book's material from three per-level flag lines in the profile,
 * using ButtonID as the index. Each frame it eases the book toward a shifted position while
 * hovered or while it is the scene's selected book, and eases it back otherwise. The selected book
 * number from SceneSelectLevel matches ButtonID plus one.
 */
using UnityEngine;

public class BookButton : MGUIButton
{
    public Transform bookTransform;

    public Material matEndLevel;
    public Material matMaxEndLevel;
    public Material matCloseLevel;
    public Material matNotEndLevel;
    public Renderer metka;

    Vector3 startPosition;

    /// <summary>
    /// Offset added to the resting position when the book is raised.
    /// </summary>
    Vector3 moveStep = new Vector3(.02f, 0, .01f);

    bool hovered;

    protected override void Start()
    {
        base.Start();

        startPosition = bookTransform.localPosition;

        // An open level gets a completed material, the fast-end variant if that flag is set. The
        // not-ended check after it overrides both, so an open but unfinished level always shows
        // matNotEndLevel.
        if (Profile.GetLineBool(Profile.Keys.LevelOpen, true)[ButtonID])
        {
            if (Profile.GetLineBool(Profile.Keys.LevelFastEnd, true)[ButtonID])
            {
                bookTransform.GetComponent<Renderer>().material = matMaxEndLevel;
            }
            else
            {
                bookTransform.GetComponent<Renderer>().material = matEndLevel;
            }

            if (!Profile.GetLineBool(Profile.Keys.LevelEnd, true)[ButtonID])
            {
                bookTransform.GetComponent<Renderer>().material = matNotEndLevel;
            }
        }
        else
        {
            bookTransform.GetComponent<Renderer>().material = matCloseLevel;
        }
    }

    protected override void Update()
    {
        base.Update();

        if (hovered)
        {
            bookTransform.localPosition = Vector3.Lerp(bookTransform.localPosition, startPosition + moveStep, 3 * Time.deltaTime);
        }
        else
        {
            // The selected book is not eased back here, so the block below keeps it raised. For
            // example, ButtonID 2 stays up while GetSelectBook returns 3.
            if (SceneSelectLevel._this.GetSelectBook - 1 != ButtonID)
            {
                bookTransform.localPosition = Vector3.Lerp(bookTransform.localPosition, startPosition, 4 * Time.deltaTime);
            }
        }

        if (SceneSelectLevel._this.GetSelectBook - 1 == ButtonID)
        {
            bookTransform.localPosition = Vector3.Lerp(bookTransform.localPosition, startPosition + moveStep, 3 * Time.deltaTime);
        }
    }

    public override void CursorOnButton()
    {
        base.CursorOnButton();

        hovered = true;
    }

    public override void CursorOutButton()
    {
        base.CursorOutButton();

        hovered = false;
    }

    /// <summary>
    /// Write-only property that switches the marker renderer on or off.
    /// </summary>
    public bool ShowMetka
    {
        set
        {
            metka.enabled = value;
        }
    }
}
