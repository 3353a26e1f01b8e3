using UnityEngine;

/// <summary>
/// A train follows a randomly chosen path clip and delivers its goods when the clip ends.
/// </summary>
public class CTrain : MonoBehaviour
{
    public Transform trDirection;
    public Transform trTrain;
    public AnimationClip[] clipRoads;

    public GameObject prefTrainPanel;

    const string CLIP_NAME = "Direction";

    AnimationClip clipDirections; // выбранный путь
    int roadID; // число хранящие номер карты

    int goods; // количество товаров

    public float speedTrain = 1.5f; // скорость движения

    CTrainPanel trainPanel;

    Transform trCanvas;

    bool moving; // идт€ ли движение

    void Start()
    {
        // инициализируем панель товаров поезда
        trCanvas = GameObject.FindGameObjectWithTag("CanvasFX").transform;

        roadID = Random.Range(0, clipRoads.Length); // случайный выбор пути из числа
        clipDirections = clipRoads[roadID]; // присваиваем путь
        // The chosen clip is registered under one fixed name, so the rest of the code addresses it
        // without knowing which path was picked.
        trDirection.GetComponent<Animation>().AddClip(clipDirections, CLIP_NAME); // добавл€ем путь к анимациям
        Go(); // стартуем

        // The panel must exist before Goods is set, because the setter writes to it.
        AddPanel();
        // Carries 10 to 49 goods, because the int upper bound is exclusive.
        Goods = Random.Range(10, 50);
    }

    void Update()
    {
        Moving();
    }

    void Moving()
    {
        if (moving)
        {
            // переменна€ времени
            float timeAnim = trDirection.GetComponent<Animation>()[CLIP_NAME].time;
            // позиционирование элемента по анимации пути
            trTrain.position = new Vector3(trDirection.position.x, 0, trDirection.position.z);
            trTrain.rotation = trDirection.rotation;

            // The end of the clip is the arrival signal; the moving flag stops RemoveTrain from
            // running twice.
            if (!trDirection.GetComponent<Animation>().isPlaying)
            {
                moving = false;
                RemoveTrain();
            }
        }
    }

    void RemoveTrain()
    {
        ClickerController.Goods += Goods; // переносим товары

        CControllerTrain._this.RemoveTrainInList(this); // в контроллере поездов удал€ем из списка себ€
        // Every arrival saves, subject to the save throttle.
        CControllerSave.Save(); // попутно сохран€емс€

        // The panel lives on the canvas, not under the train, so it needs its own Destroy.
        Destroy(trainPanel.gameObject);
        Destroy(gameObject);
    }

    // управление состо€нием
    public void Go()
    {
        if (!moving)
        {
            moving = true;
            trDirection.GetComponent<Animation>().Play(CLIP_NAME);
            SetSpeed(speedTrain);
        }
    }

    public void SetSpeed(float s)
    {
        trDirection.GetComponent<Animation>()[CLIP_NAME].speed = s;
    }

    // возвращает позицию поезда в мире в данный момент
    public Vector3 GetTrainPos { get { return trTrain.position; } }

    // количество товаров в поезде
    public int Goods
    {
        get { return goods; }
        set
        {
            goods = value;
            trainPanel.SetNum(goods);
        }
    }

    public int GetRoadID { get { return roadID; } } // возвращает значени роадID

    void AddPanel()
    {
        GameObject go = Instantiate(prefTrainPanel, trCanvas);
        trainPanel = go.GetComponent<CTrainPanel>();
        trainPanel.SetTrain(trTrain);
        trainPanel.UpdPos();
    }
}
