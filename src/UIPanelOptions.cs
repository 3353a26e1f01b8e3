/*
 * Options panel for music and sound volume, full-screen mode and resolution. Show copies the saved
 * values from Profile into the toggle, the sliders and the resolution picker. Moving a slider
 * changes the volume at once so the player can hear it. Apply saves everything and changes the
 * display only when needed. Cancel reloads the saved volumes, while the window choices are dropped
 * because they were never applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelOptions : UIPanel
{
    public Text[] texts;

    public Text textResolution;
    public AudioClip clip;

    public Slider sliderVollumeMusic;
    public Slider sliderVollumeSound;
    public Toggle toggleFullScreen;

    private bool fullScreen;
    /// <summary>
    /// Full-screen state saved in Profile when the panel opened; Apply compares it with fullScreen
    /// to detect a mode switch.
    /// </summary>
    private bool oldFullScreen;

    private Resolution[] listResolutions;
    /// <summary>
    /// Index into listResolutions of the size currently shown in the picker.
    /// </summary>
    private int resolutionID;

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("OPTIONS");
        texts[1].text = Localization.GetText("MUSIC-LEVEL");
        texts[2].text = Localization.GetText("SOUND-LEVEL");
        texts[3].text = Localization.GetText("SCREEN-MODE");
        texts[4].text = Localization.GetText("FULL-SCREEN");
        texts[5].text = Localization.GetText("SCREEN-RESOLUTION");

        texts[6].text = Localization.GetText("APPLY");
        texts[7].text = Localization.GetText("CANCEL");

        Show();
    }

    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            ClickOnCANSEL();
        }
    }

    public void ClickOnAPPLY()
    {
        int w = listResolutions[resolutionID].width;
        int h = listResolutions[resolutionID].height;

        // Switching into full screen ignores the picker and uses the size stored the last time
        // full screen was left.
        if (fullScreen == true && oldFullScreen == false)
        {
            w = Profile.GetInt(Profile.Keys.ResolutionWidthInFullScreen);
            h = Profile.GetInt(Profile.Keys.ResolutionHeightInFullScreen);
        }

        // Switching out of full screen stores the picked size for later full-screen use and drops
        // to a fixed 800x600 window. For example, with the picker at 1920x1080 and the toggle
        // turned off, 1920x1080 is stored and the window becomes 800x600.
        if (fullScreen == false && oldFullScreen == true)
        {
            Profile.SetInt(Profile.Keys.ResolutionWidthInFullScreen, w);
            Profile.SetInt(Profile.Keys.ResolutionHeightInFullScreen, h);
            w = 800;
            h = 600;
        }
        
        // The resolution call is skipped when size and mode already match the current display.
        if (w != Display.Width || h != Display.Height || fullScreen != Screen.fullScreen)
            Display.SetResolution(w, h, fullScreen);

        // The size actually applied is saved, which is 800x600 after leaving full screen. The next
        // Show looks this size up in the list and falls back to index 0 if it is absent.
        Profile.SetInt(Profile.Keys.ResolutionWidth, w);
        Profile.SetInt(Profile.Keys.ResolutionHeight, h);
        Profile.SetBool(Profile.Keys.FullScreen, fullScreen);
        Profile.SetFloat(Profile.Keys.VolumeMusic, sliderVollumeMusic.value);
        Profile.SetFloat(Profile.Keys.VolumeSound, sliderVollumeSound.value);
        Hide();
    }

    /// <summary>
    /// The sliders have already changed the live volume, so cancelling reloads the saved values
    /// into the music, ambience and sound players. Screen choices were never applied and need no
    /// undo.
    /// </summary>
    public void ClickOnCANSEL()
    {
        float value = Profile.GetFloat(Profile.Keys.VolumeMusic);
        Music.GetMusic().SetVolume = value;
        MusicAmbience.Instance.SetVolume = value;
        Sound.SetVolume = Profile.GetFloat(Profile.Keys.VolumeSound);
        Hide();
    }

    /// <summary>
    /// Toggle callback: only the local field changes until Apply.
    /// </summary>
    public void ChickPointWinMode()
    {
        fullScreen = toggleFullScreen.isOn;
    }

    private void UpdateWinMode()
    {
        toggleFullScreen.isOn = fullScreen;
    }

    /// <summary>
    /// An id of 0 steps down and 1 steps up, clamped to the list; at index 0 a step down is
    /// ignored.
    /// </summary>
    public void ClickResolution(int id)
    {
        if (id == 0 && resolutionID - 1 >= 0)
        {
            resolutionID -= 1;
        }

        if (id == 1 && resolutionID + 1 < listResolutions.Length)
        {
            resolutionID += 1;
        }

        textResolution.text = GetTextResolution();
    }

    private void UpdateResolution()
    {
        // Falls back to the first listed resolution when the saved size matches no entry.
        resolutionID = 0;

        int w = Profile.GetInt(Profile.Keys.ResolutionWidth);
        int h = Profile.GetInt(Profile.Keys.ResolutionHeight);

        for (int i = 0; i < listResolutions.Length; i++)
        {
			if (w == listResolutions [i].width && h == listResolutions [i].height) 
			{
				resolutionID = i;
				break;
			}
        }
        textResolution.text = GetTextResolution();
    }

    private string GetTextResolution()
    {
        return listResolutions[resolutionID].width + "x" + listResolutions[resolutionID].height;
    }

    public void ClickVollumeSound()
    {
        Sound.SetVolume = sliderVollumeSound.value;
        // Plays the clip at the new level so the change can be heard.
        Sound.Play(clip);
    }

    public void ClickVollumeMusic()
    {
        float value = sliderVollumeMusic.value;
        Music.GetMusic().SetVolume = value;
        MusicAmbience.Instance.SetVolume = value;
    }

    private void UpdateVolume()
    {
        sliderVollumeMusic.value = Profile.GetFloat(Profile.Keys.VolumeMusic);
        sliderVollumeSound.value = Profile.GetFloat(Profile.Keys.VolumeSound);
    }

    protected override void Hide()
    {
        ControllerInput.Clear();
        base.Hide();
    }

    public override void Show()
    {
        fullScreen = Profile.GetBool(Profile.Keys.FullScreen);
        oldFullScreen = fullScreen;
        UpdateWinMode();
        UpdateVolume();
        // The list is fetched again on each Show, before UpdateResolution indexes into it.
        listResolutions = Display.Resolutions();
        UpdateResolution();
        base.Show();
    }
}
