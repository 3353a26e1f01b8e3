/*
 * Language-selection screen. On first run it records that the selection was shown, and each flag
 * sets the chosen language, locks all flags and switches to the menu. On later runs it applies the
 * stored language, locks the flags and loads the Loading scene on its first Update. The static
 * Activate flag reports that this screen has started.
 */
using UnityEngine;

public class SceneSelectFlag : MonoBehaviour
{
    public MGUIButton[] flags;

    static bool activate;

    public static bool Activate { get { return activate; } }

    bool skip;

	void Start ()
    {
        activate = true;

        if (Profile.GetBool(Profile.Keys.MultilanguageShowSelectScene, false))
        {
            // язык уже выбран - устанавливаем его и грузим сцену загрузки
            Multilanguage.Set(Profile.GetInt(Profile.Keys.MultilanguageTicLang, false));

            // The scene load is deferred to the first Update rather than done inside Start. Flag
            // handlers are still attached below, but the flags are already blocked.
            skip = true;
            BlockAll();
        }
        else
        {
            Profile.SetBool(Profile.Keys.MultilanguageShowSelectScene, true, false);

            ScreenFade.Fade = false;
        }

        foreach (MGUIButton flag in flags)
        {
            flag.eventPushOnButton += (mgb) =>
            {
                Multilanguage.Set(mgb.ButtonID);
                BlockAll();

                ScreenFade.SwitchScene(Scenes.NameMenu, true);
            };
        }
	}
	
	void Update ()
    {
        // если выбрали язык, запускаем Логотип-Имя-студии
        if (skip)
        {
            skip = false;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Loading"); // прямой способ, т.к. через мультиленг Дысонство
        }
	}

    void BlockAll()
    {
        foreach (MGUIButton mgb in flags)
        {
            mgb.BlockButton = true;
        }
    }
}
