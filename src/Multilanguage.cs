/*
 * Switches language through a single static instance. Set saves the index to Profile, applies that
 * bank's textures and, when loadText is on, refreshes the menu's welcome text.
 */
using UnityEngine;

public class Multilanguage : MonoBehaviour
{
    private static Multilanguage _this;

    public MultilanguageBank[] banks;
    public bool loadText;
    public GameObject[] localizations;

    private void Awake()
    {
        _this = this;
    }

    private void Start()
    {
        Set(Profile.GetInt(Profile.Keys.MultilanguageTicLang));
    }

    private void OnDestroy()
    {
        _this = null;
    }

    static public void Set(int id)
    {
        // While no instance exists, the call is dropped without saving.
        if (_this != null)
        {
            Profile.SetInt(Profile.Keys.MultilanguageTicLang, id);
            // id must be a valid index into banks.
            _this.banks[id].Set();
            UpdateText(id);
        }
    }

    static void UpdateText(int id)
    {
        if (_this.loadText)
        {
            SceneMenuUI.UpdateTextWelcome();
        }
    }
}
