/*
 * Setting Level stores the target scene and loads the "Loading" scene. In that scene this
 * component shows a background and animates dots after the localized LOADING text. After
 * timerToLoading seconds it starts loading Level asynchronously. The first load of a run shows the
 * first background, and later loads pick one at random.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading :MonoBehaviour
{
    public Text text;
    public GameObject[] fons;
    private static string levelName = string.Empty;
    private static bool firstLoading = true;
    private float timer;
    private int countDot;
    private bool load;
    private string txtStart;
    private string txt;
    private float timerToLoading=2;
    public static string Level {
        get {
            if (levelName == string.Empty)
            {
                levelName = Scenes.NameMenu;
            }
            return levelName;
        }
        set {
            // The name is kept in a static field so that the Loading scene's component can still
            // read it after the current scene is gone.
            TimePause.Pause = false;
            levelName = value;
            SceneManager.LoadScene("Loading");
        }
    }

    void Start()
    {
        foreach(GameObject g in fons)
        {
            g.SetActive(false);
        }
        int rnd = 0;
        if (firstLoading)
        {
            timerToLoading = 2;//показываем logo
            firstLoading = false;
        }
        else
        {
            rnd = Random.Range(0, fons.Length);
        }
        // fons needs at least one entry, because index 0 is used on the first load.
        fons[rnd].SetActive(true);

        txtStart = Localization.GetText("LOADING");
        txt = txtStart;
        text.text = txt;
    }

    void Update()
    {
        if (!load)
        {
            timerToLoading -= TimePause.deltaTime;
            if (timerToLoading <= 0)
            {
                if (Level != string.Empty)
                {
                    SceneManager.LoadSceneAsync(Level);
                }

                // Set even if no scene was started, so this block runs only once.
                load = true;
            }
        }

        timer += TimePause.deltaTime;
        // Every 0.4 s the current text is shown and a dot is appended for the next tick: LOADING,
        // LOADING., LOADING.., LOADING... . On the tick after that, countDot is 4 and the text
        // resets without restarting the timer, so the plain text appears on the very next frame.
        if (timer >= 0.4f)
        {
            if (countDot > 3)
            {
                countDot = 0;
                txt = txtStart;
            }
            else
            {
                timer = 0;
                countDot++;
                text.text = txt;
                txt += ".";
            }
        }
    }
}
