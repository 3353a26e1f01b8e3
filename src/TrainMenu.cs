/*
 * Runs a decorative train along a randomly chosen path. The path is an animation clip played on
 * trDirection and on one helper per wagon. Each frame, Moving copies trDirection's XZ position and
 * rotation to the locomotive and samples each wagon's helper a set time behind it. When the clip
 * stops, the train is reset and a new path is drawn, and if loop is set, Update starts it again
 * through Go. SetSpeed scales every clip at once, and SetSpeedSlow eases toward a target speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainMenu : MonoBehaviour {
	private const string CLIP_NAME = "Direction";
	public Transform trDirection;
	public Transform trTrain;
	public Transform trTrain2;
	public Transform[] vagonsDirection;
	public Transform[] vagons;
	public Transform[] vagonsRnd;
	public float speedTrain = 1.5f;
	public float distanceVagon = 0.45f;
	public AnimationClip[] clipDirections;
	private Renderer[] renders;
	public bool loop = true;
	public bool noVagon;
	public float stopInTime;
	public float startTrainTime;
	private bool newTrain;

	public Transform trTrain1Coal;
	public Transform trTrain2Coal;

	public ParticleSystem smokeBlack;
	public ParticleSystem smokeWhite;
	public ParticleSystem smokeBlack2;
	public ParticleSystem smokeWhite2;

	private List<Transform> listVagonForRnd = new List<Transform>();
	private List<AnimationClip> directionsList = new List<AnimationClip>();

	private int pachID;
	private bool moving;
	
	private bool startGo = true;
	private float speed;
	private float slowSpeedTo;
	private bool slowSpeed;
	private bool fxSmokeBlack;
	
	private float timerStopingSound;
	private bool trainV2;

	void Start () {
		renders = GetComponentsInChildren<Renderer>();
		RandomDirection();
	}

	void Update () {
		// Go does nothing while the train is moving, so this only restarts it after a run ends, or
		// starts it once when loop is off.
		if (loop || startGo) {
			startGo = false;
			Go();
		}
		// Once the path clip reaches stopInTime, the train eases toward a halt.
		if (stopInTime != 0) {
			if (trDirection.GetComponent<Animation>()[GetClipName()].time >= stopInTime) {
				SetSpeed( Mathf.Lerp(speed, 0, Time.deltaTime) );
			}
		}
		if (slowSpeed) {
			SetSpeed( Mathf.Lerp(speed, slowSpeedTo, Time.deltaTime) );
			float result = speed - slowSpeedTo;
			if (result < 0) {
				result *= -1;
			}
			// Speed snaps to the target once within 0.1 of it, because Lerp only ever approaches
			// the target.
			if (result < 0.1f) {
				SetSpeed( slowSpeedTo );
				slowSpeed = false;
			}
		}
		Moving();
	}

	private void RandomDirection() {
		// Paths are drawn without repeats until all are used, and then the list refills. Each clip
		// is registered under Direction plus its list position at draw time, and GetClipName
		// rebuilds that name from pachID.
		if (directionsList.Count == 0) {
			for (int i = 0; i < clipDirections.Length; i++) {
				directionsList.Add(clipDirections[i]);
			}
		}
		int randomD = Random.Range(0, directionsList.Count);
		pachID = randomD;
		trDirection.GetComponent<Animation>().AddClip(directionsList[randomD], CLIP_NAME + randomD);
		for (int i = 0; i < vagonsDirection.Length; i++) {
			vagonsDirection[i].GetComponent<Animation>().AddClip(directionsList[randomD], CLIP_NAME + randomD);
		}
		directionsList.Remove(directionsList[randomD]);
	}

	private void Moving() {
		if (moving) {
			Transform tr = trTrain;
			if (trainV2) {
				tr = trTrain2;
			}
			float time = trDirection.GetComponent<Animation>()[GetClipName()].time;
			tr.position = new Vector3(trDirection.position.x, 0, trDirection.position.z);
			tr.rotation = trDirection.rotation;
			// Wagons trail the locomotive by distanceVagon of clip time each, with the first gap
			// 0.05 shorter. For example, time 2 with 0.45 puts the wagons at 1.55, 1.15 and 0.70.
			// Wagons whose time would be negative are not moved yet.
			float timeV = time - distanceVagon;
			for (int i = 0; i < vagons.Length; i++) {
				if (timeV >= 0) {
					vagonsDirection[i].GetComponent<Animation>()[GetClipName()].time = timeV;
					vagons[i].position = new Vector3(vagonsDirection[i].position.x, 0, vagonsDirection[i].position.z);
					vagons[i].rotation = vagonsDirection[i].rotation;
					if (i == 0) {
						timeV += 0.05f;
					}
					timeV -= distanceVagon;
				}
			}
			FxSmoke();
			// When the path clip finishes, the run ends and a new path is readied.
			if (!trDirection.GetComponent<Animation>().isPlaying) {
				smokeBlack.Stop();
				smokeWhite.Stop();
				smokeBlack2.Stop();
				smokeWhite2.Stop();
				TrainResetPosition();
				RandomDirection();
				moving = false;
			}
		}
	}

	private void TrainResetPosition() {
		// Both locomotives and all wagons are parked at x = -100, and every path clip is rewound.
		trTrain.position = new Vector3(-100, 0, 0);
		trTrain2.position = new Vector3(-100, 0, 0);
		trDirection.GetComponent<Animation>()[GetClipName()].time = 0;
		for (int i = 0; i < vagons.Length; i++) {
			vagons[i].position = new Vector3(-100, 0, 0);
			vagonsDirection[i].GetComponent<Animation>()[GetClipName()].time = 0;
		}
		smokeBlack.Clear(true);
		smokeWhite.Clear(true);
		smokeBlack2.Clear(true);
		smokeWhite2.Clear(true);
	}

	private void FxSmoke() {
		ParticleSystem smokeB = this.smokeBlack;
		ParticleSystem smokeW = this.smokeWhite;
		if (trainV2) {
			smokeB = this.smokeBlack2;
			smokeW = this.smokeWhite2;
		}
		// Above speed 0.1 the active locomotive emits black smoke, and at or below it white. A
		// system is switched only when the wanted one is idle.
		if (speed > 0.1f) {
			if (!smokeB.isPlaying) {
				if (smokeW.isPlaying) {
					smokeW.Stop();
				}
				smokeB.Play();
			}
		}
		if (speed <= 0.1f) {
			if (!smokeW.isPlaying) {
				if (smokeB.isPlaying) {
					smokeB.Stop();
				}
				smokeW.Play();
			}
		}
	}

	public void Go() {
		if (!moving) {
			newTrain = true;
			moving = true;
			// Show resets positions and turns the renderers back on before the new wagons are
			// chosen.
			Show = true;
			RandomLastVagon();
			trDirection.GetComponent<Animation>().Play(GetClipName());
			// A non-zero startTrainTime lets the run begin partway along the path.
			if (startTrainTime != 0) {
				trDirection.GetComponent<Animation>()[GetClipName()].time = startTrainTime;
			}
			for (int i = 0; i < vagonsDirection.Length; i++) {
				vagonsDirection[i].GetComponent<Animation>().Play(GetClipName());
			}
			SetSpeed();
			// The wagons are hidden again here because RandomLastVagon has refilled vagons after
			// Show ran. Only the coal wagon at index 0 stays visible.
			if (noVagon) {
				for (int lastVager = 1; lastVager < vagons.Length; lastVager++) {
					Transform trLast = vagons[lastVager];
					for (int i = 0; i < trLast.childCount; i++) {
						trLast.GetChild(i).GetComponent<Renderer>().enabled = false;
					}
				}
			}
		}
	}
	private void RandomLastVagon() {
		if (Random.Range(0, 2) == 0) {
			trainV2 = false;
		}
		else {
			trainV2 = true;
		}
		listVagonForRnd.Clear();
		foreach (Transform tr in vagonsRnd) {
			listVagonForRnd.Add(tr);
		}
		if (!trainV2) {
			// Slot 0 always holds the coal wagon that matches the chosen locomotive.
			vagons[0] = trTrain1Coal;
		}
		else {
			vagons[0] = trTrain2Coal;
		}
		// The remaining slots take distinct entries from vagonsRnd, which needs at least
		// vagons.Length - 1 of them.
		for (int i = 1; i < vagons.Length; i++) {
			vagons[i] = listVagonForRnd[Random.Range(0, listVagonForRnd.Count)];
			listVagonForRnd.Remove(vagons[i]);
		}
		// Half the time the last wagon's child renderers are hidden, shortening the train.
		if (Random.Range(0, 2) == 0) {
			Transform trLast = vagons[vagons.Length - 1];
			for (int i = 0; i < trLast.childCount; i++) {
				trLast.GetChild(i).GetComponent<Renderer>().enabled = false;
			}	
		}
	}
	
	public bool IsMoving() {
		return moving;
	}

	/// <summary>
	/// Go sets this to true. Nothing in this class clears it, which leaves that to the setter.
	/// </summary>
	public bool NewTrain {
		set { newTrain = value; }
		get { return newTrain; }
	}

	public void SetSpeed() {
		SetSpeed(speedTrain);
	}

	public void SetSpeed(float s) {
		speed = s;
		trDirection.GetComponent<Animation>()[GetClipName()].speed = s;
		// The locomotives' Moving clips and each wagon's Take 001 clip run at five times the path
		// speed, so 1.5 gives 7.5.
		trTrain.GetComponent<Animation>()["Moving"].speed = s*5;
		trTrain2.GetComponent<Animation>()["Moving"].speed = s*5;
		for (int i = 0; i < vagons.Length; i++) {
			vagons[i].GetComponent<Animation>()["Take 001"].speed = s*5;
		}
		for (int i = 0; i < vagonsDirection.Length; i++) {
			vagonsDirection[i].GetComponent<Animation>()[GetClipName()].speed = s;
		}
	}
	public void SetSpeedSlow() {
		SetSpeedSlow(speedTrain);
	}
	public void SetSpeedSlow(float to) {
		slowSpeed = true;
		slowSpeedTo = to;
	}

	private string GetClipName() {
		return (CLIP_NAME + pachID);
	}

	public bool Show {
		set { 
			if (value) {
				TrainResetPosition();
			}
			foreach (Renderer r in renders) {
				r.enabled = value;
			}
			if (value) {
				if (noVagon) {
					for (int lastVager = 1; lastVager < vagons.Length; lastVager++) {
						Transform trLast = vagons[lastVager];
						for (int i = 0; i < trLast.childCount; i++) {
							trLast.GetChild(i).GetComponent<Renderer>().enabled = false;
						}
					}
				}
			}
		}
	}
}
