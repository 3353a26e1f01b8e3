/*
 * Toggles renderers. ShowChildrens switches every Renderer in the hierarchy, including this
 * object's own, and Show switches only this object's. Both act only when the value changes.
 */
using UnityEngine;

public class MGUIElement : MonoBehaviour 
{
	
	private	Transform		_transform;
	
	private	bool			showChildren		=	true;
	private	bool			show				=	true;
	
	public	bool			startShow			=	true;
	
	
	void Awake() {
		useGUILayout		=	false;	
		
		
		_transform			=	transform;
		
		
		// A false startShow hides the whole hierarchy at Awake.
		if (!startShow) ShowChildrens	=	startShow;
	}
	
	
	public bool ShowChildrens {
		get {
			return showChildren;
		}
		set {
			if (showChildren != value) {
				showChildren	=	value;
				Transform[]	tr	=	GetComponentsInChildren<Transform>();
				foreach (Transform t in tr) {
					if (t.GetComponent<Renderer>() != null) t.GetComponent<Renderer>().enabled	=	value;
				}
			}
		}
	}
	
	public bool Show {
		get {
			return show;
		}
		set {
			if (show != value) {
				show	=	value;
				if (_transform.GetComponent<Renderer>() != null) _transform.GetComponent<Renderer>().enabled = value;
			}
		}
	}
	
}
