using UnityEngine;

public class SLTrain : MonoBehaviour {

	// Статический экземпляр
	public static SLTrain _this;

	// конст названия анимации direction
	private const string CLIP_NAME = "Direction";

	// тригер анимации для direction[0]
	public Transform trDirection;

	// тригер анимации для поезда
	public Transform trTrain;

	// скорость поезда
	public float speedTrain = 1.5f;

	// анимации путей
	public AnimationClip[] clipDirections;

	// дым
	public ParticleSystem smokeBlack;

	// меши для полключения и отключения дисого
	private Renderer[] renders;

	// ID пути на который движемся
	private int pachID = 0;

	// состояние движения
	private bool moving = false;

	// анимация контроля времени
	private Animation animTime;

	// традиционный КОСТЫЛЬ для нерегулярного появления поезда
	public float[] listTime;

	// время начало показа поезда
	private float startTrainTime;

	//  скорость движения
	private float speed = 0;

	// скорость к которой приближаемся
	private float slowSpeedTo;

	// нужна ли плавная остановка
	private bool slowSpeed;

	// скорость торможения
	private float speedStoping;



	// перемеая для дыма
	private bool fxSmokeBlack;

	// таймер для протсчета звука остановки
	private float timerStopingSound;

	// светофоры
	private TrainStopper[] stopers;

//--

	void Awake(){_this = this;}

	void OnDestroy(){_this = null;}

	void Start () {
		// заполняем мессами поезд, для его оключения и включения
		renders = GetComponentsInChildren<Renderer>();

		// регестрируем все треки как анимации
		for(int i = 0; i < clipDirections.Length; i ++) {
			// Each track clip is registered under "Direction" plus its index, so GetClipName can
			// find it by pachID; a missing clip for pachID 0 would make later lookups by that name
			// fail.
			trDirection.GetComponent<Animation>().AddClip(clipDirections[i], CLIP_NAME + i.ToString());
		}

		// получем универсальный компонет
		animTime = trDirection.GetComponent<Animation>();

		// получаем список светофоров
		stopers = TrainStopper.GetList();

		// сбрасываем и показываем поезд
		Show = true;
	}

	// установка времени отправления поезда
	public static void SetStartTrainTime (int level) {
		// Levels are 1-based and listTime is 0-based; level 0 or below leaves startTrainTime
		// unchanged, and level 3 reads listTime[2].
		if(level - 1 >= 0) {
			_this.startTrainTime = _this.listTime[level - 1];
		}
	}
	
	void Update () {
		// Go runs every frame, so as soon as a run ends and moving is cleared the train starts
		// again from startTrainTime.
		Go();

		// битная сирена от данных светофоров
		bool siren = false;

		if(moving) {
			// Проверка на контакт с козыряком светофора
			for(int i = 0; i < stopers.Length; i ++) {
				// Distance is measured in the ground plane only: both Y values are forced to 0, so
				// signal height never blocks a contact.
				if(Vector3.Distance(new Vector3(stopers[i].GetPosition.x, 0, stopers[i].GetPosition.z), new Vector3(trDirection.position.x, 0, trDirection.position.z)) <= stopers[i].radios) {
					// Выхов метода отвечающего за контакт с козырьком	
					stopers[i].TraunContactOn();

					// Only an activated signal slows the train; an inactive one still gets its
					// contact callbacks.
					if(stopers[i].activate){
						// Включаю первый контакт светофора
						stopers[i].SetFirstContact = true;

						// говорим что у нас был контакт
						siren = true;

						SetSpeedSlow(stopers[i].speedTrain);

						// обновляем скорость торможения
						speedStoping = stopers[i].speedStoping;
					}
				} else {
					// Выхов метода отвечающего за контакт с козырьком	
					stopers[i].TraunContactOff();
				}
			}

			// конец если была проверка на остановку
			if(!siren) {
				// With no active signal in range, the train eases back to cruise speed at a fixed
				// braking rate of 2, unless it is already heading there.
				if(slowSpeedTo != speedTrain) {
					speedStoping = 2f;
					
					// двигаемся далее
					SetSpeedSlow();
				}
			}
		}

		// плавно меняем скорость если надо
		if (slowSpeed) {
			// Lerp by speedStoping * deltaTime moves a share of the remaining gap each frame, so
			// speed nears the target and never quite reaches it; for example, 1.5 toward 0 at rate
			// 2 and 60 fps drops about 3% per frame.
			SetSpeed (Mathf.Lerp (speed, slowSpeedTo, speedStoping * Time.deltaTime));
			
			float s = speed - slowSpeedTo;
			
			if (s < 0)
				s *= -1;
			
			// Inside 0.1 of the target the speed snaps to it exactly and easing stops, since the
			// Lerp alone would never arrive.
			if (s < 0.1f) {
				SetSpeed (slowSpeedTo);
				slowSpeed = false;
			}
		}

		Moving();
	}

	// движение и анимация поезда
	private void Moving () {
		if (moving) {
			// передаем поезду значения с точки отправки
			trTrain.position = new Vector3(trDirection.position.x, 0, trDirection.position.z);
			trTrain.rotation = trDirection.rotation;
			
			// дым
			FxSmoke();
			
			// The track clip stops playing when it reaches its end; only then is the run reset, so
			// the next Go starts a new run from time 0.
			if (!trDirection.GetComponent<Animation>().isPlaying) {
				// обнуляем время
				startTrainTime = 0f;
				
				// сбрасываем поезд в исходное положение
				TrainResetPosition();
				
				// стоп дым
				smokeBlack.Stop();
				
				// выкл движения
				moving = false;

				// выкл первые контакты с светофорами
				for(int i = 0; i < stopers.Length; i ++) {
					stopers[i].SetFirstContact = false;
				}
			} 
		}
	}

	// Сброс позиции поезда
	private void TrainResetPosition () {
		// сброс поезда в начало
		trTrain.position = new Vector3(-100f, 0, 0);
		
		// сброс анимации трека
		trDirection.GetComponent<Animation>()[GetClipName()].time = 0;
		
		// сброс старого дыма
		smokeBlack.Clear(true);
    }
	
	// фх эффекты передвижения
	private void FxSmoke () {
		// дым
		if (speed > 0.05f && !smokeBlack.isPlaying) {
			smokeBlack.Play();
		}
	}

	// отправиться в путь
	public void Go () {
		if(!moving) {
			moving = true;

			// играем анимацию пути
			trDirection.GetComponent<Animation>().Play(GetClipName());

			// указываем время старта анимации
			animTime[GetClipName()].time = startTrainTime;

			// ставим скорость
			SetSpeed();
		}
	}

	// состояние движения
	public bool IsMoving () {
		return moving;
	}

	// установить скорость нормально
	public void SetSpeed () {
		SetSpeed(speedTrain);
    }

	// установить скорость
	public void SetSpeed (float s) {
		speed = s;
		trDirection.GetComponent<Animation>()[GetClipName()].speed = s;
		// The wheel animation runs five times the track speed, so a track speed of 1.5 turns the
		// wheels at 7.5.
		trTrain.GetComponent<Animation>()["Moving"].speed = s * 5f;
	}

	// установить медленную скорость
	public void SetSpeedSlow () {
		SetSpeedSlow(speedTrain);
	}

	// установить медленную скорость
	public void SetSpeedSlow (float to) {
		slowSpeed = true;
		slowSpeedTo = to;
	}

	// Возвращает ID анимации
	private string GetClipName() {
    	return CLIP_NAME + pachID.ToString();
    }

	// Получить поезд
	public static Train Get () {
		// Looks up the object tagged "Train" and returns its Train component, not an SLTrain.
		return GameObject.FindGameObjectWithTag ("Train").GetComponent<Train> ();
	}
	
	// спрятать показать поезд
	public bool Show	 {
		set {
			if(value) {
				// Showing first resets the train to the start, so it never reappears mid-track.
				TrainResetPosition();
			}
			foreach(Renderer r in renders) {
				r.enabled = value;
			}
		}
	}
}
