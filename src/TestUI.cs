/*
 * Test UI that follows the mouse. It shows two localized strings and toggles go with the A key.
 * Each frame it moves to the pointer, then clamps itself inside the screen with the same half‑size
 * × canvas‑scale maths as the cloud panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestUI : MonoBehaviour
{
    public Text txt;
    public Text txt2;
    public RectTransform rt;
    public RectTransform rtc;
    public GameObject go;
    private string t1;
    private string t2;
    private bool bb;

    void Start ()
    {
        t1 = Localization.GetText("HELLO");
        t2 = Localization.GetText("HELLO_2");
        txt.text = t1;
        txt2.text = t2;
    }
    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            // bb starts false, so the first press turns go on.
            go.SetActive(bb = !bb);
        }
        transform.position = Input.mousePosition;
        // Half the width in pixels: width 200 at canvas scale 1.5 gives 150, so a mouse x of 40 is
        // moved to 150.
        float yy = (rt.sizeDelta.x / 2) * rtc.localScale.x;
        if (transform.position.x - yy < 0)
            transform.position = new Vector3(yy, transform.position.y, transform.position.z);
        if (transform.position.x + yy > Screen.width)
            transform.position = new Vector3(Screen.width - yy, transform.position.y, transform.position.z);
        yy = (rt.sizeDelta.y / 2) * rtc.localScale.y;
        if (transform.position.y - yy < 0)
            transform.position = new Vector3(transform.position.x, yy, transform.position.z);
        if (transform.position.y + yy > Screen.height)
            transform.position = new Vector3(transform.position.x, Screen.height - yy , transform.position.z);
    }
}
