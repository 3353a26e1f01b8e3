/*
 * Screen-space label that follows a train. Each frame it projects the assigned transform through
 * the main camera and places itself 25 pixels above that point, and SetNum shows the goods count.
 * Nothing moves until SetTrain has been called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CTrainPanel : MonoBehaviour
{
    Transform train;
    public Text txt;

	void Start ()
    {
	
	}
	
	void Update ()
    {
        UpdPos();
	}

    public void SetTrain(Transform tr)
    {
        train = tr;
    }

    public void SetNum(int num)
    {
        txt.text = string.Empty + ClickerController.GetStringNum(num);
    }

    public void UpdPos()
    {
        if (train != null)
        {
            transform.position = Camera.main.WorldToScreenPoint(train.position) + new Vector3(0, 25, 0);
        }
    }
}
