/*
 * One line of the level's objective list, bound by blockID to a mission block. Start counts each
 * active objective of the block (jobs, goods or both) into the shared
 * Statistic.Instance.countMission and subscribes to each job's end event. UpdateJob, and Update
 * for goods held or sent, refresh the number shown and call EndMission when the objective is met.
 * EndMission decrements the shared counter; when it reaches zero the level timer stops and, after
 * pauzeShowingTimer seconds, the Congratulations panel loads. Hovering or clicking highlights jobs
 * that are not finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionBlockUI : MonoBehaviour {

 public int blockID;
 public Text text;
 public Image pixel;
 public Sprite pixelGreen;
 public GameObject prefArrowPointer;

 /// <summary>
 /// Jobs still to finish, or the current stage order when the block shows stage orders.
 /// </summary>
 int count;
 /// <summary>
 /// Last bank amount seen, so the text is rebuilt only when the amount changes.
 /// </summary>
 int oldCountGoods;
 int oldCountGoodsSend;
 public bool endMission;
 BalanceMissionBlock balance;

 bool showinhPointers;

 bool finished;
 public bool pauseShowing;
 /// <summary>
 /// Click cooldown in seconds; 0 means a click may spawn arrows.
 /// </summary>
 float pauseClick;

 public float pauzeShowingTimer = 2;

 void Start () 
 { balance = GameObject.FindGameObjectWithTag("BalanceMission").
   GetComponent<BalanceMission>().block[blockID];
  Show = false;
  // A block with both activate and activateGoods adds two to countMission, and each part must end
  // on its own.
  if(balance.activate)
  { Show = balance.activate;
   pixel.gameObject.SetActive(balance.activate);

   Statistic.Instance.countMission++;
   count = balance.jobs.Length;
   foreach(Job j in balance.jobs)
    j.eventEndJob += UpdateJob;
   SetText(0, false);
   // Later SetNumber calls overwrite earlier ones: goodsSend wins over stage order, which wins
   // over the jobs-left count.
   if(balance.showLeft)
    SetNumber(balance.jobs.Length);
   if(balance.showStadiaOrderInJob)
    SetNumber(balance.jobs[0].GetStadiaOrder);
   if(balance.goodsSend!= 0)
    SetNumber(balance.goodsSend);

   oldCountGoodsSend = JobGoodsBase.GetGoodsSend;
  }
  if(balance.activateGoods)
  { Statistic.Instance.countMission++;
   Show = true;
   pixel.gameObject.SetActive(true);
   oldCountGoods = Bank.GetValue(balance.goods);

   // Example: goodsCount 10 with 3 in the bank shows 7.
   SetNumber(balance.goodsCount-oldCountGoods);
  }
 }

 public void CursorOn()
 { if(!balance.notShowPointers && !showinhPointers)
  { showinhPointers = true;
   foreach(Job j in balance.jobs)
    if(j.Status != JobStatus.JobEnd)j.ShowPointer(true);
  
  }
 }
 public void CursorOut()
 { 
  // In touch mode the pointers stay until Update sees the touch end.
  if(!ControllerInput.TouchMode)
   HidePointers();
 }
 public void CursorClick()
 { if(!balance.notShowPointers && pauseClick==0)
  { pauseClick = 2;
   foreach(Job j in balance.jobs)
    if(j.Status != JobStatus.JobEnd)
     Instantiate(prefArrowPointer,
     j.jobPointer.transform.position+
     new Vector3(0,2,-3),
     new Quaternion());
  }
 }

 void HidePointers()
 { if(showinhPointers)
   { showinhPointers = false;
    foreach(Job j in balance.jobs)
     j.ShowPointer(false);
   
   }
 }

 void Update()
 { if(ControllerInput.TouchMode)
    if(ControllerInput.PushEnd)
      if(showinhPointers)HidePointers();
   
   if(!endMission && balance.activateGoods)
   { if(oldCountGoods != Bank.GetValue(balance.goods))
    { oldCountGoods = Bank.GetValue(balance.goods);
     int c = balance.goodsCount-oldCountGoods;
     // Negative remainders are not shown, so the text keeps the last non-negative number.
     if(c>=0)
     SetNumber(c);
    }
    if(Bank.IsGoods(balance.goods,balance.goodsCount))
    { Bank.DecGoods(balance.goods,balance.goodsCount);
     EndMission();
     balance.activateGoods = false;
     ControllerFx.Add(FxType.Framework,BuildingWorkCenter._this.GetPos); 
    }
   }

   
   if(!endMission && balance.goodsSend!= 0)
   { if(oldCountGoodsSend != JobGoodsBase.GetGoodsSend)
    {oldCountGoodsSend = JobGoodsBase.GetGoodsSend;
     // Example: goodsSend 5 with 2 sent shows 3.
     SetNumber(balance.goodsSend-JobGoodsBase.GetGoodsSend);
    }
    if(JobGoodsBase.GetGoodsSend >= balance.goodsSend)
    { EndMission();
     balance.activateGoods = false;
     ControllerFx.Add(FxType.Framework,
     JobGoodsBase.GetJob().GetPos);
    }
   }

   if(finished && pauseShowing)
   { pauzeShowingTimer -= Time.deltaTime;
    // Gives a pause before the Congratulations panel loads.
    if(pauzeShowingTimer<=0)
    { UIPanelLoader.LoadPanel(UIPanels.Congratulations);
     pauseShowing = false;
    }
   }
   if(pauseClick>0)
   { pauseClick -= Time.deltaTime;
    // Clamped to exactly 0 because CursorClick tests for equality with 0.
    if(pauseClick<=0)pauseClick = 0;
   }
 }
 
 /// <summary>
 /// In count mode each job unsubscribes on its first end event and the count drops by one, so 3
 /// jobs finish the mission on the third event. In stage mode the job's stage order is shown and
 /// becomes the count, and the job stays subscribed until that order reaches 0.
 /// </summary>
 void UpdateJob(Job j)
 {  if(!balance.showStadiaOrderInJob)
   { j.eventEndJob -= UpdateJob;
    count--;
    SetNumber(count);
   }
  if(balance.showStadiaOrderInJob)
   { SetNumber(j.GetStadiaOrder);
    count = j.GetStadiaOrder;
    if(count<=0) j.eventEndJob -= UpdateJob; 
   }
  if(count <=0)
   { ControllerFx.Add(FxType.Framework,j.transform.position); 
    EndMission();
   }
  

 }

 void EndMission()
 { Finish();
  Statistic.Instance.countMission--;
  endMission = true;
  // The level finishes when the last open objective across all mission blocks ends.
  if(Statistic.Instance.countMission <= 0)
   FinisedLevel();
 }
 
 void FinisedLevel()
 { finished = pauseShowing = true; 
  GUILevelTimer.StopTimer();
 }

 void Finish()
 { pixel.sprite = pixelGreen;
  balance.showLeft = false; 
  SetText(0, true);
 }

 void SetText(int i, bool end)
 {  
  string label = Localization.GetText(balance.textID);
  if(!end)
  { if(balance.showLeft || balance.showStadiaOrderInJob || balance.goodsSend!=0)
    label = label + " " + Localization.GetText("(LEFT)1") +  i + Localization.GetText("(LEFT)2");
  }
  
   if(end)
   { text.color = new Color(1,1,1,0.5f);
   }  
  text.text = label;
 }

 void SetNumber(int i)
 { SetText(i, false);
 }
 bool Show
 { set { gameObject.SetActive(value);}

 }
}
