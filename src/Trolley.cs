/*
 * Animates a trolley and its wagons along path clips. Start registers the clips, Show parks them
 * at startPositionTrolley and Go plays them, while each frame the train and wagon transforms copy
 * the animated pivots with y set to 0. If Train reports it is moving, Go waits and Update starts
 * the run once it stops. When the lead clip ends, the smoke stops and every renderer hides.
 */
using UnityEngine;

public class Trolley : MonoBehaviour {
	private const	string		CLIP_NAME = "Direction";
	public	Transform	trDirection;
	public	Transform	trTrain;
	public	Transform	vagonsDirection;
	public	Transform	vagons;
	public	AnimationClip[]	clipDirections;
	public	ParticleSystem 	smokeBlack;
	
	private	Renderer[] 	renders;	
	
	public	float		speedTrain = 1.5f;
	public	float		distanceVagon = 0.45f;
	public	AudioClip 	clipTootSmall;
	public	AudioClip	clipStoping;
	public	Renderer[]	cargoBoxes;
	public	float		startPositionTrolley;
	
	public	IcoPingPong	icoIsTrain;
	public	bool		noTestIsTrain;
	
	public static 	Trolley 	_this;
	
	private int		pachID;
	
	private	bool		moving;
	
	private	float		speed;
	
	private	float		speedStoping;
	
	private	bool		fxSmokeBlack;
	
	private	float		timerStopingSound;
	
	
	private	bool	isTrain;
	

	void Awake() {
		_this 		= 	this;
	}
	
	void OnDestroy() {
		_this		=	null;
	}
	
	void Start () {
		renders	=	GetComponentsInChildren<Renderer>();
		for (int n = 0;n < clipDirections.Length;n++) {
			// Each clip is registered as "Direction" plus its index on both pivots, so GetClipName
			// picks the same path for the train and the wagons.
			trDirection.GetComponent<Animation>().AddClip(clipDirections[n],CLIP_NAME + n);
			vagonsDirection.GetComponent<Animation>().AddClip(clipDirections[n],CLIP_NAME + n);
		}
		Show = true;
		ShowCargoBoxes(0);
		icoIsTrain.Play	=	false;
	}

	void Update () {
		if (!moving) {
			trTrain.position = new Vector3(trDirection.position.x, 0 ,trDirection.position.z);
			trTrain.rotation = trDirection.rotation;
			
			vagons.position = new Vector3(vagonsDirection.position.x, 0 ,vagonsDirection.position.z);
			vagons.rotation = vagonsDirection.rotation;
		} 
		
		// A run that Go put off starts here once the Train stops moving.
		if ( isTrain && !Train.Get().IsMoving() ) {
			icoIsTrain.Play	=	false;
			isTrain				=	false;
			Go();
		}

		
		
		Moving();
	}
	
	void Moving() {
		if (moving) {		
			float timer = trDirection.GetComponent<Animation>()[GetClipName()].time;
			
			trTrain.position = new Vector3(trDirection.position.x, 0 ,trDirection.position.z);
			trTrain.rotation = trDirection.rotation;
			
			
			// Wagons trail the train by distanceVagon seconds of clip time. With the lead at 1.0
			// and distanceVagon 0.45, the wagon pivot is set to 0.55; while the lead is below
			// 0.45, the wagons keep their previous pose.
			float timerVagon = timer - distanceVagon;
			if (timerVagon >= 0) {
				vagonsDirection.GetComponent<Animation>()[GetClipName()].time = timerVagon;
				
				vagons.position = new Vector3(vagonsDirection.position.x, 0 ,vagonsDirection.position.z);
				vagons.rotation = vagonsDirection.rotation;
				
				timerVagon -= distanceVagon;
			} 
			

			
			FxSmoke();
		
			
			// The run ends when the lead clip stops playing, and this also hides the whole
			// trolley.
			if (!trDirection.GetComponent<Animation>().isPlaying) {
				smokeBlack.Stop();
			
				moving = false;
				Show = false;
			}
		} 
	}
		
	void FxSmoke() {
		// Smoke plays only while speed is above 0.1.
		if (speed > 0.1f && !smokeBlack.isPlaying) smokeBlack.Play();
		if (speed <= 0.1f && smokeBlack.isPlaying) smokeBlack.Stop();
	}
	
	public void Go() {
		// Unless noTestIsTrain is set, a moving Train makes Go only flag the wait and show the
		// icon; Update starts the run later.
		if ( !noTestIsTrain && Train.Get().IsMoving() ) {
			isTrain				=	true;
			icoIsTrain.Play	=	true;		
		}
		
		if (!moving && !isTrain) {
			moving = true;
			trDirection.GetComponent<Animation>().Play(GetClipName());
			vagonsDirection.GetComponent<Animation>().Play(GetClipName());
			Sound.Play(clipTootSmall);
			vagons.GetComponent<Animation>().Play();
			SetSpeed();
		}
	}
	
	
	public void SetSpeed() {
		SetSpeed(speedTrain);	
	}
	
	public void SetSpeed(float s) {
		speed = s;
		trDirection.GetComponent<Animation>()[GetClipName()].speed = s;
		vagonsDirection.GetComponent<Animation>()[GetClipName()].speed = s;
		// The wagon clip "Take 001" plays five times faster than the path clips.
		vagons.GetComponent<Animation>()["Take 001"].speed = s * 5;
	}
	
	public void SetSpeedSlow() {
		SetSpeedSlow(speedTrain);	
	}
	
	public void SetSpeedSlow(float to) {
	}
	
	
	private string GetClipName() {
		return CLIP_NAME + pachID;	
	}

	
	public bool Show {
		set {
			if (value) {
				smokeBlack.Stop();
				// Speed 0 freezes both clips, so they hold the pose set from startPositionTrolley.
				trDirection.GetComponent<Animation>()[GetClipName()].speed = 0;
				vagonsDirection.GetComponent<Animation>()[GetClipName()].speed = 0;
				
				trDirection.GetComponent<Animation>().Play(GetClipName());
				vagonsDirection.GetComponent<Animation>().Play(GetClipName());
				
				float timer	=	startPositionTrolley;
				
				trDirection.GetComponent<Animation>()[GetClipName()].time = timer;
				
				float timerVagon	=	timer - distanceVagon;
				if (timerVagon >= 0) {
					vagonsDirection.GetComponent<Animation>()[GetClipName()].time = timerVagon;
				}
			}
			foreach (Renderer re in renders) re.enabled = value;
		}
	}
	
	
	public void ShowCargoBoxes(int count) {
		for (int n = 0;n < cargoBoxes.Length;n++) {
			cargoBoxes[n].enabled = false;
		}
		// Only the first count boxes are shown, so count must not exceed cargoBoxes.Length.
		for (int n = 0;n < count;n++) {
			cargoBoxes[n].enabled = true;	
		}
	}
	
}
