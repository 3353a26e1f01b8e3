using UnityEngine;

public class SceneSelectLevelCamFx : MonoBehaviour {

	// трансформ обьекта
	private Transform _tr;

	// направление вращения
	private bool to = false;

	// значение для позиций, в какую точку вращения ммы будем смотреть
	private float rotateTo = 0;

	// значение для позиций
	private float rotate = 0;


	// инициализация
	void Start () {
		// инициализация полей
		_tr = transform;
		Generate ();
	}

	// ансимация просто фейковая нам не важна
	void Update () {
		// The camera swings back and forth at deltaTime/30 per second until it passes a random
		// limit, then reverses direction.
		if (!to) { // смотрим в одну сторону
			// увеличиваем ротейт
			rotate += Time.deltaTime / 30f;

			// проверяем может быть пора в другую сторону вращаться
			if (rotate >= rotateTo) {

				// меняем направление
				to = !to;

				// обновляем данные
				Generate ();
			}
		} else {
			// уменьшаем ротейт
			rotate -= Time.deltaTime / 30f;
			
			// проверяем может быть пора в другую сторону вращаться
			if (rotate <= rotateTo) {
				
				// меняем направление
				to = !to;
				
				// обновляем данные
				Generate ();
			}
		}



		// устанавливжаем значения
		_tr.eulerAngles = new Vector3 (0, 0, rotate * 10);
		// The same value drives both roll (times 10 in degrees) and height, so they move together.
		_tr.position = new Vector3 (0, rotate, 0);
	}

	// генерация развернутого значения
	private void Generate () {
		// A new limit between 0.002 and 0.005 is picked, and its sign is flipped when heading
		// down.
		rotateTo = Random.Range (0.002f, 0.005f);
		if (to) rotateTo *= -1;
	}
}
