/*
 * Floating click label: each frame it lowers the text alpha by half the frame time, so text
 * starting fully opaque vanishes in about two seconds. It also rises 50 units per second, and it
 * destroys its own object once alpha reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CClickText : MonoBehaviour
{
    public Text txt;
    RectTransform rt; 

	void Start()
    {
        rt = GetComponent<RectTransform>();
	}
	
	void Update()
    {
        if (txt.color.a > 0)
        {
            txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, txt.color.a - (Time.deltaTime/2));
            rt.position += new Vector3(0, 50 * Time.deltaTime, 0);
        }
        else
        {
            Destroy(gameObject);
        }
	}

    public void SetText(string s)
    {
        txt.text = s;
    }
}
