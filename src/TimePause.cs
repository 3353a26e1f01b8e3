/*
 * Global pause switch: setting Pause sets Time.timeScale to 0 or 1, and deltaTime gives real
 * elapsed frame time while paused, because Time.deltaTime is zero then.
 */
using UnityEngine;
using System;

public class TimePause : MonoBehaviour
{
	private static Boolean pause;
	private static Single _deltaTime;
	private Single ltime;
	private Single dtime;
	
	private void Awake() {
		_deltaTime = 0;		
		Pause = false;
		useGUILayout = false;
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// Uses realtimeSinceStartup so the value keeps moving while timeScale is 0; on the first
		// Update ltime is still 0, so dtime equals the time since startup.
		dtime = (Time.realtimeSinceStartup - ltime);
		ltime = Time.realtimeSinceStartup;
		_deltaTime = dtime;
	}
	
	
	public static Single deltaTime
	{
		get {
			if (pause) {
				return (_deltaTime);
			} else {
				return (Time.deltaTime);				
			}
		}
	}
	
	public static Boolean Pause
	{
		get {
			return (pause);
		}
		
		set {
			if (value) {
				Time.timeScale = 0;
			} else {
				Time.timeScale = 1;
			}
			pause = value;
		}
	}
	
}
