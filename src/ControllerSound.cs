/*
 * Keeps an inspector-filled clip array reachable through the static _this while the instance is
 * alive.
 */
using UnityEngine;

public class ControllerSound : MonoBehaviour 
{
	public AudioClip[] soundBase;
			
	public static ControllerSound _this;
	
	void Awake()
	{		
		_this = this;
	}
	
	void OnDestroy()
	{
		_this = null;
	}
}
