/*
 * Polls the keyboard each frame, running the cheat key checks first and then opening the menu
 * panel on Escape unless TimePause reports the game paused.
 */
using UnityEngine;

public class ControllerGameInput : MonoBehaviour
{
	void Start () {
	
	}

    void Update()
    {
        Cheatcode();

        if (!TimePause.Pause && Input.GetKeyDown(KeyCode.Escape))
        {
            UIPanelLoader.LoadPanel(UIPanels.Menu);
        }
    }

    void Cheatcode()
    {
        if (!Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.Alpha1))
        {
        }

        if (!Input.GetKey(KeyCode.N) && Input.GetKey(KeyCode.Alpha2))
        {
        }
    }
}
