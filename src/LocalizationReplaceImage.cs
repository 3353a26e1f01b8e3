/*
 * Swaps this object's Image sprite for the one matching the selected language, then removes the
 * component so the swap runs only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationReplaceImage : MonoBehaviour {
    public SystemLanguage[] localizations;
    public Sprite[] localizationImages;

    void Start()
    {
        Image img = GetComponent<Image>();
        if (img != null)
        {
            img.sprite = localizationImages[GetID(Localization.GetSelectLocalization)];
        }
        Destroy(this);
    }

    int GetID(SystemLanguage l)
    {
        // localizations and localizationImages pair by index; an unlisted language uses index 0.
        for (int i = 0; i < localizations.Length; i++)
        {
            if (l == localizations[i]) return i;
        }
        return 0;
    }
}
