/*
 * A building on road roadID that hands goods to trains. Each frame it looks through
 * CControllerTrain._this.listTrains for a train on the same road within 1.3 units. On the first
 * frame of contact it adds Goods to that train and shows a "+n" number. firstContactTrain detects
 * the edge, so a train in range delivers once until it leaves. SetLevel doubles cost and goods
 * once per level.
 */
using UnityEngine;

public class CBuild : MonoBehaviour
{
    public int roadID;
    public GameObject fxUpdate;
    public MeshRenderer meshBuild;

    private int cost = 10;
    private int level;
    private int goods;
    private bool firstContactTrain;
    private JobPointer jobPointer;

	void Awake ()
    {
        jobPointer = GetComponentInChildren<JobPointer>();
	}
	void Start ()
    {
        jobPointer.RedMode = false;
    }

	void Update ()
    {
        ScanTrainContact();
    }
    private void ScanTrainContact()
    {
        bool contact = false;
        CTrain trainActive = null;
        // If several trains are in range, the last one in the list gets the goods.
        foreach (var item in CControllerTrain._this.listTrains)
        {
            if(item.GetRoadID == roadID)
            {
                if(Vector3.Distance(transform.position, item.GetTrainPos) < 1.3f)
                {
                    contact = true;
                    trainActive = item;
                }
            }
        }
        if(contact && !firstContactTrain)
        {
            firstContactTrain = true;
            Contact(trainActive);
        }
        // The building arms again only after no train is in range.
        if(!contact && firstContactTrain)
        {
            firstContactTrain = false;
        }
    }
    private void Contact(CTrain ct)
    {
        // A level‑0 building delivers nothing.
        if (Level >= 1)
        {
            ct.Goods += Goods;
            CNumFxController.Add("+" + this.Goods, Camera.main.WorldToScreenPoint(ct.GetTrainPos));
        }
    }
    public int Cost
    {
        get { return cost; }
        set { cost = value; }
    }
    public int Level
    {
        get { return level; }
        set { level = value; }
    }
    public int Goods
    {
        get { return goods; }
        set { goods = value; }
    }
    public void ClickFX()
    {
        GameObject go = Instantiate(fxUpdate);
        go.transform.position = transform.position;
    }
    public bool ShowPointer
    {
        set { jobPointer.Show = value; }
    }
    public void LevelUp()
    {
        // This raises level but leaves Cost and Goods unchanged.
        meshBuild.enabled = true;
        level++;
    }
    public void SetLevel(int lv)
    {
        level = lv;
        if(level > 0)
        {
            meshBuild.enabled = true;
        }
        
        // The doubling starts from the current values. From cost 10, SetLevel(3) gives 80. Goods
        // must be set before this call, or it stays 0, and each further call compounds the
        // doubling.
        for (int i = 0; i < level; i++)
        {
            Cost = Cost * 2;
            Goods = Goods * 2;
        }
    }
}
