/*
 * For Japanese, turns off best-fit resizing on this object's Text and, if offCursif is set, resets
 * its font style to normal.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationBigLineOffBestFit : MonoBehaviour {
    public bool offCursif;

    void Start()
    {
        Text t = GetComponent<Text>();
        if (Localization.GetSelectLocalization == SystemLanguage.Japanese)
        {
            t.resizeTextForBestFit = false;
            if (offCursif)
                t.fontStyle = FontStyle.Normal;
        }
    }
}
