/*
 * Profile selection panel with one input field per profile slot. Show loads the names, fills the
 * fields, sets which remove buttons are usable and highlights the active profile. Selecting a slot
 * activates it if a player exists there. Editing a field renames, activates or creates the player
 * at that slot, but only when Profile accepts the name. Remove passes the slot id to the delete
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelProfiie : UIPanel
{
    public Text[] texts;
    public InputField[] inputs;
    public Button[] butsRemove;
    public Image[] selectLines;
    /// <summary>
    /// Local copy of the names indexed by slot; an empty string is treated as a free slot.
    /// </summary>
    private string[] names;

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("SELECT-PLAYER");
        texts[1].text = Localization.GetText("APPLY");
        string text = Localization.GetText("CREATE-PLAYER");

        for (int i = 0; i < inputs.Length; i++)
        {
            ((Text) inputs[i].placeholder).text = text;
        }

        Show();
    }

    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            Hide();
        }
    }

    protected override void Hide()
    {
        SceneMenuUI.UpdateTextWelcome();
        ControllerInput.Clear();
        base.Hide();
    }

    public override void Show()
    {
        names = Profile.GetNames();

        UpdateLines();

        ShowTicProf(Profile.ActiveProfile);

        base.Show();
    }

    public void ClickButtomSelect(int id)
    {
        ShowTicProf(id);
        UpdateLines();
        inputs[id].text = names[id];
        // Selecting an empty slot only moves the highlight; the active profile changes only when a
        // player exists at that slot.
        if (Profile.PlayerIs(id))
        {
            Profile.ActiveProfile = id;
        }
    }

    public void ClickButtomRemove(int id)
    {
        // This panel hides first, which also refreshes the menu's welcome text, and then the
        // delete panel loads with the slot id as paramID.
        Hide();
        UIPanelLoader.LoadPanel(UIPanels.ProfileRemove, true, id);
    }

    public void ClickOnAPPLY()
    {
        Hide();
    }

    public void ChangeValue(int id)
    {
        string newName = inputs[id].text;
        bool nameCorrect = Profile.NameCorrect(newName);

        // A rename needs an existing player, a changed name and a name that Profile accepts.
        if (Profile.PlayerIs(id) && newName != Profile.GetName(id) && nameCorrect)
        {
            Profile.NameRename(id, newName);
        }

        // With a valid name, an existing player becomes active and an empty slot gets a new
        // player. An invalid name changes nothing except the highlight.
        if (nameCorrect)
        {
            if (Profile.PlayerIs(id))
            {
                Profile.ActiveProfile = id;
            }
            else
            {
                Profile.CreatePlayer(newName, id);
            }

            names[id] = newName;
        }

        ShowTicProf(id);
    }

    private void ShowTicProf(int nom)
    {
        for (int i = 0; i < inputs.Length; i++)
        {
            selectLines[i].enabled = i == nom;
        }
    }

    private void UpdateLines()
    {
        int cont = 0;

        for (int i = 0; i < names.Length; i++)
        {
            inputs[i].text = names[i];
            if (names[i] != string.Empty)
            {
                cont++;
                butsRemove[i].interactable = true;
            }
            else
            {
                butsRemove[i].interactable = false;
            }
        }
        
        // With at most one named profile, every remove button is disabled so the last profile
        // cannot be removed. For example, one non-empty name and two empty ones give cont 1.
        if (cont <= 1)
            for (int i = 0; i < butsRemove.Length; i++)
            {
                butsRemove[i].interactable = false;
            }
    }
}
