/*
 * Applies the saved screen resolution once per application run, then hands each frame to Display's
 * resolution-replacement update.
 */
using UnityEngine;

/// <summary>
/// Точка входа в игру.
/// </summary>
public class GameInitializing : MonoBehaviour
{
    /// <summary>
    /// Static, so the block below runs only for the first instance that wakes, even when scenes are
    /// reloaded.
    /// </summary>
    private static bool  isOneLoad;

    public static bool firstQuit;

    private void Awake()
    {
        if (!isOneLoad)
        {
            isOneLoad  = true;

            // If Display.ResolutionIs rejects the saved width and height, 800 by 600 is stored and
            // applied instead.
            if (!Display.ResolutionIs(Profile.GetInt(Profile.Keys.ResolutionWidth),
                                      Profile.GetInt(Profile.Keys.ResolutionHeight)))
            {
                Profile.SetInt(Profile.Keys.ResolutionWidth,  800);
                Profile.SetInt(Profile.Keys.ResolutionHeight, 600);
            }

            Display.SetResolution(Profile.GetInt(Profile.Keys.ResolutionWidth),
                                  Profile.GetInt(Profile.Keys.ResolutionHeight),
                                  Profile.GetBool(Profile.Keys.FullScreen));
        }
        
        Display.DoReplaceResalution();
    }

    private void Update()
    {
        Display.UpdateReplaceResolution();
    }
}
