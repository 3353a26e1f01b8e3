using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A number shown in a UI Text, in the colour that MGUINumberColor names; Clear empties it.
/// </summary>
public class MGUINumberCollectionLine : MonoBehaviour
{
    public Text number;

    public void SetNumber(int i)
    {
        number.text = i.ToString();
    }

    public void SetNumber(int i, MGUINumberColor col)
    {
        SetNumber(i);
        SetColor(col);
    }

    public void SetColor(MGUINumberColor col)
    {
        if (col == MGUINumberColor.Red) number.color = Color.red;
        else if (col == MGUINumberColor.Gray) number.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        else number.color = Color.white;
    }

    public void Clear()
    {
        number.text = string.Empty;
    }
}
