using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns a train every 5–10 s at random; the first one appears after 5 s.
/// </summary>
public class CControllerTrain : MonoBehaviour
{
    public GameObject prefTrain;

    public List<CTrain> listTrains = new List<CTrain>(); // список поездов
    static public CControllerTrain _this; // ссылка на себя

    float timer = 0;
    float time_to_start = 5;

    void Awake()
    {
        _this = this;
    }

    void Start ()
    {
		
	}

    void OnDestroy()
    {
        _this = null;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= time_to_start)
        {
            time_to_start = Random.Range(5f, 10f); // рандомим время через которое выедет следующий поезд
            CTrain ct = Instantiate(prefTrain).GetComponent<CTrain>(); // создаём экземпля поезда
            listTrains.Add(ct); // сохраняем в список
            timer = 0;
        }
    }

    /// <summary>
    /// Called by a train just before it destroys itself.
    /// </summary>
    public void RemoveTrainInList(CTrain ct) // удаляем поезд из списка
    {
        listTrains.Remove(ct);
    }
}
