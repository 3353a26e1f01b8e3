/*
 * Shows the localized LEVEL label followed by the current level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUINumberLevel : MonoBehaviour 
{
    public Text num;

	void Start()
    {
        num.text = Localization.GetText("LEVEL") + " " + Scenes.GetNomberLevel();
    }
}
