/*
 * Shows the time since the level loaded, as minutes and seconds, in the top-left corner, and logs
 * it when the application quits.
 */
using UnityEngine;
using System;

public class TimerPlaying : MonoBehaviour
{
	// Use this for initialization
	private void Start () 
	{
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(10 , 10, 70 , 20), GetTime());
	}
	
	void OnApplicationQuit()
	{
		Debug.Log("Timer: " + GetTime());
	}
	
	private string GetTime ()
	{
		Single timer = Time.timeSinceLevelLoad;
		int m = (int)(timer / 60);
		int s = (int)(timer - (60 * m));
		// Pads seconds below ten: 125 seconds gives m 2 and s 5, shown as 2:05.
		if(s < 10) return string.Empty + m + ":0" + s;
		return string.Empty + m + ":" + s;
	}
}
