/*
 * Holds per-stopper settings and flags. TraunContactOn and TraunContactOff set IsTrain, and the
 * first-contact flag is read and written through separate get-only and set-only properties.
 */
using UnityEngine;

public class TrainStopper : MonoBehaviour {
	public float		speedTrain;	
	public float 		radios = 1f;
	public float 		speedStoping = 1f;
	public bool			activate;
	public bool			playSound;
	public bool 		simaphore;
	
	private Transform	_transform;
	private	bool		isTrain;
	private	bool		firstContact;

	void Awake() {
		_transform = transform;
	}

	public Vector3 GetPosition {
		get {
			return _transform.position;
		}
	}

	public static TrainStopper[] GetList() {
		// Only active objects with the TrainStopper tag are found.
		GameObject[] listGo = GameObject.FindGameObjectsWithTag("TrainStopper");
		TrainStopper[] list = new TrainStopper[listGo.Length];
		// An entry is null when a tagged object has no TrainStopper component.
		for (int n = 0;n < listGo.Length;n++) list[n] = listGo[n].GetComponent<TrainStopper>();
		return list;	
	}

	public void TraunContactOn() {
		isTrain 	= 	true;
	}

	public void TraunContactOff() {
		isTrain		=	false;
	}

	public bool IsTrain {
		get {
			return isTrain;
		}
	}

	public bool GetFirstContact {
		get {
			return firstContact;
		}
	}

	public bool SetFirstContact {
		set {
			firstContact 	= 	value;
		}
	}
}
