using System.Collections.Generic;
using UnityEngine;

public class Train : MonoBehaviour
{

	// Статический экземпляр
	public static Train _this;

	// конст названия анимации direction
	private const string CLIP_NAME = "Direction";

	// тригер анимации для direction[0]
	public Transform trDirection;

	// тригер анимации для поезда
	public Transform trTrain;

	// тригер анимации для поезда
	public Transform trTrain2;

	// тригер анимации для вагонов [0]
	public Transform[] vagonsDirection;

	// тригер анимации для тепловоза
	public Transform[] vagons;

	// для рандома для последнего вагона
	public Transform[] vagonsRnd;

	// для уголного локомотива
	public Transform trTrain1Coal;

	// для яйцевидного локомотива
	public Transform trTrain2Coal;

	// скорость поезда
	public float speedTrain = 1.5f;

	// расстояние между вагонами
	public float distanceVagon = 0.45f;

	// анимации путей
	public AnimationClip[] clipDirections;

	// дым
	public ParticleSystem smokeBlack;
	public ParticleSystem smokeWhite;

	public ParticleSystem smokeBlack2;
	public ParticleSystem smokeWhite2;

	// меши для полключения и отключения дисого
	private Renderer[] renders;

	// AudioClip
	public AudioClip[] clipTootSmall;
	public AudioClip[] clipTootWaiting;
	public AudioClip clipStopVapor;
	public AudioClip clipTootBig;
	public AudioClip clipMove;
	public AudioClip clipStoping;

	// нет симафора потому что проехали его
	public bool noSimaphoreGo;

	// не выключать визуально вагоны
	public bool noVagon;

	// Новый ли поезд
	private bool newTrain;

	// ID пути на который движемся
	private int pachID = 0;

	// состояние движения
	private bool moving = false;

	// компонет ренты для контроля времени
	private ControllerRent rent;

	// прокручиваем вагоны
	private List<Transform> listVagonForRnd = new List<Transform> ();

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

	// переменная проигрыша звука
	private bool noSimphoreGoNoSound;

	// пауза перед показом
	private bool pauseToShow;
	private float timerPauseToShow;

	// светофоры
	private TrainStopper[] stopers;

	// какой локомотив используем
	private bool trainV2;

	//--

	void Awake ()
	{
		_this = this;
	}

	void OnDestroy ()
	{
		_this = null;
	}

	void Start ()
	{
		// для проигрыша звука света
		noSimphoreGoNoSound = noSimaphoreGo;

		// заполняем мессами поезд, для его оключения и включения
		renders = GetComponentsInChildren<Renderer> ();

		// регестрируем все треки как анимации
		for (int i = 0; i < clipDirections.Length; i++) {
			// для трека поезда
			trDirection.GetComponent<Animation> ().AddClip (clipDirections [i], CLIP_NAME + i.ToString ());

			// для трека вагонов
			for (int v = 0; v < vagonsDirection.Length; v++) {
				vagonsDirection [v].GetComponent<Animation> ().AddClip (clipDirections [i], CLIP_NAME + i.ToString ());
			}
		}

		// получаем ренту для контроля задержки поезда
		rent = ControllerRent.Get ();

		// получаем список светофоров
		stopers = TrainStopper.GetList ();

		// прячим поезд
		Show = false;
	}

	void Update ()
	{
		// проверка активной учавствующей симафоры
		if (noSimaphoreGo) {
			// Setting noSimaphoreGo starts a run on the next frame; it is cleared right away, so
			// it works as a one-shot trigger.
			Go ();
			noSimaphoreGo = false;
		}

		// таймер для задержки показа
		if (moving && pauseToShow) {
			timerPauseToShow += Time.deltaTime;
			// A new run stays hidden for 0.5 s, and signal checks wait until it is visible.
			if (timerPauseToShow > 0.5f) {
				pauseToShow = false;
				timerPauseToShow = 0;

				// включаем показ поезда
				Show = true;
			}
		}

		// битная сирена от данных светофоров
		bool siren = false;
	
		// если едем проверяем на стопер
		if (moving && !pauseToShow) {
			// Проверка на контакт с козыряком светофора
			for (int i = 0; i < stopers.Length; i++) {
				// Here the raw signal position is used, with only the train's Y flattened, unlike
				// SLTrain, which flattens both.
				if (Vector3.Distance (stopers [i].GetPosition, new Vector3 (trDirection.position.x, 0, trDirection.position.z)) <= stopers [i].radios) {
					// Выхов метода отвечающего за контакт с козырьком	
					stopers [i].TraunContactOn ();

					if (stopers [i].activate) {	
						// Включаю первый контакт светофора
						stopers [i].SetFirstContact = true;

						// Проигрываем сирену если светофор с сиреной и скорость болше одного
						if (stopers [i].playSound && !siren && speed > 1f)
							Sound.Play (clipStoping);

						// го под колеса сирены (ограждения)
						if (stopers [i].speedTrain == 0 && speed != 0)
							Sound.Play (clipStoping);

						// говорим что у нас был контакт
						siren = true;

						SetSpeedSlow (stopers [i].speedTrain);

						// обновляем скорость торможения
						speedStoping = stopers [i].speedStoping;

						// проверка на бинарный светофор
						if (stopers [i].simaphore)
							break;
					}
				} else {
					// Выхов метода отвечающего за контакт с козырьком	
					stopers [i].TraunContactOff ();
				}
			}

			// случайное проигрывание маневрового гудка для тишины
			if (speed == 0 && !ControllerRent._this.IsFinishedLevel() && !noSimphoreGoNoSound) {
				// While stopped, a waiting toot plays at random intervals of 3 to 10 s; this is
				// skipped once the level is finished or when the train was started without a
				// signal.
				if ( (timerStopingSound -= Time.deltaTime) <= 0) {
						timerStopingSound = UnityEngine.Random.Range (3f, 10f);
						Sound.Play (clipTootWaiting);	
					}
			}

			// конец если была проверка на остановку
			if (!siren) {
				if (slowSpeedTo != speedTrain) {
					// The start-up sounds play only when pulling away from a full stop.
					if (speed == 0) {
						// проигрываем звук маневрировки
						Sound.Play (clipMove);
						Sound.Play (clipTootSmall);
					}
					speedStoping = 2f;
			
					// двигаемся далее
					SetSpeedSlow ();
				}
			}
		}

		// плавно меняем скорость если надо
		if (slowSpeed) {
			// Same easing as SLTrain: Lerp toward the target, then snap once within 0.1.
			SetSpeed (Mathf.Lerp (speed, slowSpeedTo, speedStoping * Time.deltaTime));
	
			float s = speed - slowSpeedTo;
	
			if (s < 0)
				s *= -1;
	
			if (s < 0.1f) {
				// ставим для верности последнюю скорость
				SetSpeed (slowSpeedTo);
		
				slowSpeed = false;
			}
		}

		Moving ();
	}

	// движение и анимация поезда
	private void Moving ()
	{
		if (moving) {
			// Wagons sample the same track clip at earlier times, so they trail the locomotive
			// along the path.
			float time = trDirection.GetComponent<Animation> () [GetClipName ()].time;

			// указываем локомотив по которуму перемещаем
			Transform v = trTrain;
			if (trainV2)
				v = trTrain2;

			// передаем поезду значения с точки отправки
			v.position = new Vector3 (trDirection.position.x, 0, trDirection.position.z);
			v.rotation = trDirection.rotation;

			// указываем время для вагонов в первом и последнем вагоне
			float timein = time - distanceVagon;
			for (int i = 0; i < vagons.Length; i++) {
				vagonsDirection [i].GetComponent<Animation> () [GetClipName ()].time = timein;

				// передаем вагонам значения с точки отправки
				vagons [i].position = new Vector3 (vagonsDirection [i].position.x, 0, vagonsDirection [i].position.z);
				vagons [i].rotation = vagonsDirection [i].rotation;

				// The first car, the tender, sits 0.05 closer to the loco than the regular
				// spacing; for example, at time 3 with a spacing of 0.45, the cars sit at 2.55,
				// 2.15, 1.70 and so on.
				if (i == 0)
					timein += 0.05f;

				// сдвигаем вагоны
				timein -= distanceVagon;
			}

			// дым
			FxSmoke ();
	
			// проверка пройден путь или нет
			if (!trDirection.GetComponent<Animation> ().isPlaying) {
				// инит часов на 0
				rent.StartTimer ();
		
				// стоп дым (только активный делаем стоп)
				smokeBlack.Stop ();
				smokeWhite.Stop ();
				smokeBlack2.Stop ();
				smokeWhite2.Stop ();

				// выкл движения
				moving = false;

				// отключаем видимость сбросив на 0
				Show = false;

				// выкл первые контакты с светофорами
				for (int i = 0; i < stopers.Length; i++) {
					stopers [i].SetFirstContact = false;
				}
			} 
		}
	}

	// для просроченных
	public void PlaySoundGo ()
	{
		Sound.Play (clipMove);
		Sound.Play (clipTootSmall);
	}

	// Сброс позиции поезда
	private void TrainResetPosition ()
	{
		// сброс поезда в начало
		trTrain.position = new Vector3 (-100f, 0, 0);
		trTrain2.position = new Vector3 (-100f, 0, 0);
		
		// сброс анимации трека
		trDirection.GetComponent<Animation> () [GetClipName ()].time = 0;
			
		// сброс вагонов в начало и сброс трека анимации для них
		for (int i = 0; i < vagons.Length; i++) {
			vagons [i].position = new Vector3 (-100f, 0, 0);
			vagonsDirection [i].GetComponent<Animation> () [GetClipName ()].time = 0;	
		}
		
		// сброс старого дыма
		smokeBlack.Clear (true);
		smokeWhite.Clear (true);
		smokeBlack2.Clear (true);
		smokeWhite2.Clear (true);
	}
	
	// фх эффекты передвижения
	private void FxSmoke ()
	{
		ParticleSystem a = smokeBlack;
		ParticleSystem b = smokeWhite;
		if (trainV2) {
			a = smokeBlack2;
			b = smokeWhite2;
		}
		// дым
		if (speed > 0.1f && !a.isPlaying) {
			// останавливаем белый если он воспроизводиться
			if (b.isPlaying)
				b.Stop ();

			// Black smoke means moving and white steam means standing; only one plays at a time,
			// and the steam hiss plays each time the train stops.
			a.Play ();
		}
	
		if (speed <= 0.1f && !b.isPlaying) {
			// останавливаем черный если он воспроизводиться
			if (a.isPlaying)
				a.Stop ();

			b.Play ();
			Sound.Play(clipStopVapor);
		}
	}

	// отправиться в путь
	public void Go ()
	{
		if (!moving)
		{
			Sound.Play (clipMove);
			newTrain = true;

			moving = true;

			// делаем задержку
			pauseToShow = true;
			timerPauseToShow = 0;

			// рандомим вагоны последние
			RandomLastVagon ();
			
			// играем анимацию пути
			trDirection.GetComponent<Animation> ().Play (GetClipName ());
	
			// играем анимацию пути для вагонов
			for (int i = 0; i < vagonsDirection.Length; i++) {
				vagonsDirection [i].GetComponent<Animation> ().Play (GetClipName ());
			}
	
			// ставим скорость
			SetSpeed ();

			// ставим невидимыми вагоны если флаг вкл
			if (noVagon) {
				// не трогаем локомотив оптимизация рандома
				for (int i = 1; i < vagons.Length; i++) {
					// vagons[0] is the tender, chosen together with the loco, so it is never
					// hidden.
					Transform v = vagons [i];
					for (int m = 0; m < v.childCount; m++) {
						v.GetChild (m).GetComponent<Renderer> ().enabled = false;
					}
				}
			}
		}
	}

	// рандомим последний вагон в зависимости от какой локо пошел
	private void RandomLastVagon ()
	{
		// рандомим локо
		if (Random.Range (0, 2) == 0) {
			// The two locomotives are equally likely, and each has its own matching tender in
			// vagons[0].
			trainV2 = false;	
		} else {
			trainV2 = true;	
		}

		// инитим определенный локомотив
		listVagonForRnd.Clear ();
		foreach (Transform t in vagonsRnd) {
			listVagonForRnd.Add (t);
		}
		if (!trainV2) {
			vagons [0] = trTrain1Coal;
		} else
			vagons [0] = trTrain2Coal;

		// заносим вагоны в список для поезда
		for (int i = 1; i < vagons.Length; i++) {
			// Cars are drawn without repeats, so vagonsRnd must hold at least vagons.Length - 1
			// entries.
			vagons [i] = listVagonForRnd [Random.Range (0, listVagonForRnd.Count)];
			listVagonForRnd.Remove (vagons [i]);
		}

		// некоторые вагоны отключаем
		if (Random.Range (0, 2) == 0) {
			// Half of the time the last car's meshes are hidden, shortening the train by one.
			Transform last = vagons [vagons.Length - 1];
			for (int m = 0; m < last.childCount; m++) {
				last.GetChild (m).GetComponent<Renderer> ().enabled = false;
			}
		}
	}

	// симафор открыт
	public void SimaphoreOpen ()
	{
		Sound.Play (clipMove);
		Sound.Play (clipTootSmall);
	}

	// состояние движения
	public bool IsMoving ()
	{
		return moving;
	}

	// выпадаем поезд
	public bool NewTrain {
		get { return newTrain;}
		set { newTrain = value;}
	}

	// установить скорость нормально
	public void SetSpeed ()
	{
		SetSpeed (speedTrain);
	}

	// установить скорость
	public void SetSpeed (float s)
	{
		speed = s;
		trDirection.GetComponent<Animation> () [GetClipName ()].speed = s;
		trTrain.GetComponent<Animation> () ["Moving"].speed = s * 5f;
		trTrain2.GetComponent<Animation> () ["Moving"].speed = s * 5f;

		// вагоны для оптимизации
		for (int i = 0; i < vagons.Length; i++) {
			// Every wagon must have a clip named "Take 001", or this indexer fails.
			vagons [i].GetComponent<Animation> () ["Take 001"].speed = s * 5f;
		}

		for (int i = 0; i < vagonsDirection.Length; i++) {
			vagonsDirection [i].GetComponent<Animation> () [GetClipName ()].speed = s;
		}
	}

	// установить медленную скорость
	public void SetSpeedSlow ()
	{
		SetSpeedSlow (speedTrain);
	}

	// установить медленную скорость
	public void SetSpeedSlow (float to)
	{
		slowSpeed = true;
		slowSpeedTo = to;
	}
	
	// Возвращает ID анимации
	private string GetClipName ()
	{
		return CLIP_NAME + pachID.ToString ();
	}

	// Получить поезд
	public static Train Get ()
	{
		return GameObject.FindGameObjectWithTag ("Train").GetComponent<Train> ();
	}
	
	// спрятать показать поезд

	public bool Show {
		set {
			if (value) {
				// Showing resets positions first; the random hiding in RandomLastVagon is undone
				// here when all renderers are turned back on, because Go calls it before
				// Show(true) runs.
				TrainResetPosition();
			}
			foreach (Renderer r in renders) {
				r.enabled = value;
			}

			// если надо спрятать вагоны
			if (value && noVagon) {
				// не трогаем локомотив оптимизация рандома
				for (int i = 1; i < vagons.Length; i++) {
					Transform v = vagons [i];
					for (int m = 0; m < v.childCount; m++) {
						v.GetChild (m).GetComponent<Renderer> ().enabled = false;
					}
				}
			}
		}
	}
}
