/*
 * One row of the cloud: a title and up to icons.Length goods icons, each with a count.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudPanelLine : MonoBehaviour
{
    public Text text;
    public Image[] icons;
    public Text[] numbers;
    public Sprite[] spritesRes;

    public void SetLine(string title, Goods[] g, int[] c)
    {
        text.gameObject.SetActive(true);
        text.text = title;
        for (int i = 0; i < g.Length; i++)
        {
            icons[i].gameObject.SetActive(true);
            numbers[i].gameObject.SetActive(true);
            // g and c are parallel arrays, and g.Length must not exceed icons.Length. The sprite
            // index is the goods value minus 1, so value 1 uses spritesRes[0].
            icons[i].sprite = spritesRes[(int)g[i] -1];
            numbers[i].text = c[i] + "";
        }
    }
    public void HideAll()
    {
        text.gameObject.SetActive(false);
        // The loop uses icons.Length for numbers as well, so numbers must be at least as long.
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].gameObject.SetActive(false);
            numbers[i].gameObject.SetActive(false);
        }
    }
}
