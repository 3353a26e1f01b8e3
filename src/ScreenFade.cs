/*
 * Fades a full-screen black Image and, once the screen is fully black, switches scene or quits. A
 * static reference to the scene's single instance backs the static API, so that instance must
 * exist. Alpha moves by speed per second of TimePause time: at ALPHA_SPEED 1.5, a full fade takes
 * about 0.67 s. After a switch or quit starts, further requests on that instance are ignored.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Плавное открытие-закрытие игровой сцены. На определённой сцене может быть только 1 компонент.
/// </summary>
public class ScreenFade : MonoBehaviour
{
    private const float ALPHA_SPEED = 1.5f;

    private static ScreenFade _this;

    private bool playAlpha;
    private bool fade;
    private float alpha;
    private bool switchScene;
    private bool quitGame;
    private string switchSceneName;
    private bool switchSceneInLoading;
    private float speed;
    private bool switchingScene;

    /// <summary>
    /// startFade reveals the scene from black. startOnlyBlack shows plain black without animating,
    /// and it wins when both are set.
    /// </summary>
    public bool startFade;
    public bool startOnlyBlack;
    public Image uiImage;

	private void Awake()
	{
        _this = this;
		useGUILayout = false;
	}

	private void OnDestroy()
	{
		_this = null;
	}

	private void Start()
	{
        speed = ALPHA_SPEED;
        playAlpha = false;
        if (startFade)
        {
            // Fade false starts at alpha 1, so the scene fades in from black.
            Fade = false;
            uiImage.gameObject.SetActive(true);
            uiImage.color = new Color(0, 0, 0, alpha);
        }
        if (startOnlyBlack)
        {
            uiImage.gameObject.SetActive(true);
            uiImage.color = new Color(0, 0, 0, 1f);
        }
    }

	private void Update()
	{
		if (playAlpha)
		{
            uiImage.gameObject.SetActive(true);
            if (fade)
            {
                alpha += speed * TimePause.deltaTime;
            }
            else
            {
                alpha -= speed * TimePause.deltaTime;
            }

            if (!fade && alpha <= 0f)
            {
                uiImage.gameObject.SetActive(false);
                alpha = 0;
                playAlpha = false;
            }

            if (fade && alpha >= 1f)
            {
                alpha = 1f;
                playAlpha = false;
                if (switchScene)
                {
                    TimePause.Pause = false;
                    // The loading flag chooses between a direct load and a detour through the
                    // Loading scene via Loading.Level.
                    if (!switchSceneInLoading)
                    {
                        UnityEngine.SceneManagement.SceneManager.LoadScene(switchSceneName);
                    }
                    else
                    {
                        Loading.Level = switchSceneName;
                    }
                }
                if (quitGame)
                {
                    Application.Quit();
                }

            }

            uiImage.color = new Color(0f, 0f, 0f, alpha);
        }
	}

	void ActionOnSwitchScene()
	{
        // Saves through CControllerSave before leaving, when the active scene is
        // Scenes.NameClicker.
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == Scenes.NameClicker)
        {
            CControllerSave.Save(true);
        }
	}

    public static bool Playing
    {
        get {
            return _this.playAlpha;
        }
    }

    public static bool Fade
    {
        set {
            // Every assignment resets speed, which is why SwitchScene sets its own speed after
            // assigning Fade.
            _this.speed = ALPHA_SPEED;
            _this.fade = value;
            _this.playAlpha = true;
            if (value)
            {
                _this.alpha = 0;
            }
            else
            {
                _this.alpha = 1f;
            }
        }
    }

    public static void SwitchScene(string scene)
    {
        SwitchScene(scene, true);
    }

    public static void SwitchScene(string scene, bool loading)
    {
        SwitchScene(scene, loading, ALPHA_SPEED);
    }

    public static void SwitchScene(string scene, bool loading, float alphaSpeed)
    {
        // switchingScene is never cleared on this instance, so only the first switch or quit takes
        // effect.
        if (!_this.switchingScene)
        {
            Fade = true;
            _this.switchingScene = true;

            _this.speed = alphaSpeed;
            _this.switchScene = true;
            _this.switchSceneName = scene;
            _this.switchSceneInLoading = loading;
            _this.ActionOnSwitchScene();
        }
    }

    public static void QuitGame()
    {
        if (!_this.switchingScene)
        {
            ControllerMusic.ExitGame();
            Fade = true;
            _this.switchingScene = true;
            // Quitting fades at 1 per second, so the fade to black lasts 1 s.
            _this.speed = 1;
            _this.quitGame = true;
            _this.ActionOnSwitchScene();
        }
    }
}
