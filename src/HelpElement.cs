/*
 * One tutorial step, configured in the inspector. Activate pushes its job-click settings into the
 * HelpController, shows or hides faces, dialog and buttons, places arrows and toggles block zones.
 * While it is active and the game is not paused, Update checks each end condition every frame: a
 * timer, a press, a job status, a bank amount, a free worker, a train at the signal, bonus events
 * or a jump. EndHelpElement hides dialog and face as configured, resets the controller through
 * Deactivate, and then lets the controller activate the next step. The static _this points at the
 * active step for the static event entry points.
 */
using UnityEngine;

public class HelpElement : MonoBehaviour {

 public enum TipEvent 
 { None = 0, 
  buidSelectBuilding, 
  clickInBuildBuilding, 
  eventUpOldBuilding, 
  startBuidRoad, 
  homePopulationFoundStructure, 
  eventWorkFarm, 
  clickInBuildingOfArrow, 
  eventIsFlour, 
  firstFire, 
  firstBandits, 
  takeArmor
 }

 public bool waitingEventBonus;

 /// <summary>
 /// Values are one-based: n makes the controller continue at elements[n-1].
 /// </summary>
 public int gotoElementId = 0; //0-none
 public bool showGUI;
 public string textTag;
 public Faces face;
 public UICharactersPosition facePos;
 public bool hideDialog;
 public bool hideDialogOnEnd;
 public bool hideFace;
 public bool hideFaceOnEnd;
 public bool allHideFace;
 public bool showButtonNext; //show but next
 /// <summary>
 /// Seconds left before the step ends; 0 disables the timer. Deactivate restores it from
 /// startPause, so a later activation waits the full time again.
 /// </summary>
 public float pause;
 public bool blockClickOnJob;
 public Job job;
 public bool clickOnJob;
 public JobStatus waitingJobStatus;
 public Jobs waitingClickOnJobs;
 public bool waitingFreeWorker;
 public bool fastTrainShow;
 public bool skipIsNoTimer;
 public bool endOnSimaphoreStopTrain;

 public Goods goodsWaiting;
 public int goodsCount;
 public bool goodsIs;


 public JobMail showMail;

 public bool arrowOnGUI; //arrow in GUI coord
 public Transform[] arrowIn;
 public Vector3 arrowMoveCeter;
 public Vector3 arrowMoveCeter2;
 public float[] arrowAngle;

 public bool endInActivate;

 public TipEvent tipEvent;
 public bool playFx;
 public bool showClickToStart;
 public bool skipClickToStart;
 public bool hideScipButton;

 HelpController helpController;
 public bool activate;
 /// <summary>
 /// Counted down by ClickButton; the step ends when it reaches 0 or below, so both 0 and 1 end the
 /// step on the first click.
 /// </summary>
 public int cClickOnCenter;
 public GameObject[] showBlockZoneClick, hideBlockZoneClick;

 static HelpElement _this;

 float startPause;
 bool allLevelsComlited;
 /// <summary>
 /// One flag per first-time bonus hint, loaded from Profile in Start and set as each hint fires.
 /// </summary>
 bool[] bonusShowingHelp = new bool[6];
 bool helpShowButUp;

 void Start () 
 { bool[] res = Profile.GetLineBool(Profile.Keys.LevelEnd);
  int count = 0;
  for(int i=0; i<res.Length; i++)
   if(res[i])count++;
  // Levels count as complete only when every LevelEnd flag up to Profile.MAX_LEVEL is set.
  if(count==Profile.MAX_LEVEL)
   allLevelsComlited = true;
  bonusShowingHelp[0] = Profile.GetBool(Profile.Keys.HelpBonusFirstShow1);
  bonusShowingHelp[1] = Profile.GetBool(Profile.Keys.HelpBonusFirstShow2);
  bonusShowingHelp[2] = Profile.GetBool(Profile.Keys.HelpBonusFirstShow3);
  bonusShowingHelp[3] = Profile.GetBool(Profile.Keys.HelpBonusFirstShow4);
  bonusShowingHelp[4] = Profile.GetBool(Profile.Keys.HelpBonusFirstShow5);
  bonusShowingHelp[5] = Profile.GetBool(Profile.Keys.HelpBonusFirstShow6);

  startPause = pause;
  // The sixth hint's condition is read only while that hint has not yet been shown, and it uses
  // the LevelEnd entry at index 1.
  if(!bonusShowingHelp[5])
   helpShowButUp = Profile.GetLineBool(Profile.Keys.LevelEnd)[1];
 }

 void Update () 
 { if(activate && !TimePause.Pause)
   { if(pause>0)
    { pause -= Time.deltaTime;
     if(pause<=0)EndHelpElement();
    }
    if(showButtonNext)
    {  if(! HelpController.GetCurrsorOnSkipBut &&
        ControllerInput.Push)
     EndHelpElement();
    }
    // Ends only when the step has a job and that job reaches the status being waited for.
    if(waitingJobStatus!=JobStatus.None && job!=null 
     && job.Status==waitingJobStatus)
    { EndHelpElement();
    }
    if(goodsWaiting!=Goods.None)
    { if(Bank.IsGoods(goodsWaiting,goodsCount)==goodsIs)
      EndHelpElement();
    }
    if(waitingFreeWorker)
    { if(BuildingWorkCenter._this.IsFreeWorker)
     EndHelpElement();
    }
    // Runs once: the flag is cleared after rent activates, so it does not fire every frame.
    if(fastTrainShow)
    { ControllerRent._this.ActivateRent();
     fastTrainShow = false;
    }
    if(endOnSimaphoreStopTrain)
    { if(JobSimaphore.IsTrain)EndHelpElement();
    }

    if(waitingEventBonus)
     CiklWaitingEventBonus();

    if(gotoElementId!=0)
    { helpController.SetIdElement = gotoElementId-1;
     EndHelpElement();
    }
   }
 }

 /// <summary>
 /// Each first-time bonus hint is saved to Profile so it shows once, then jumps to its fixed
 /// element index. Only one hint fires a frame; the others wait for their turn.
 /// </summary>
 public void CiklWaitingEventBonus()
 { if(!bonusShowingHelp[0]) //first event bonus
   { bonusShowingHelp[0] = true;
    Profile.SetBool(Profile.Keys.HelpBonusFirstShow1, true);
    // SetIdElement 1 makes the following NextElement activate elements[1]; the other branches use
    // their fixed indices the same way.
    helpController.SetIdElement = 1;
    EndHelpElement();
   }
   else if(!bonusShowingHelp[1] && 
     BonusPanels.GetCoutComplitet() == 49)
   { bonusShowingHelp[1] = true;
    Profile.SetBool(Profile.Keys.HelpBonusFirstShow2, true);
    helpController.SetIdElement = 12;
    EndHelpElement();
   }
    else if(!bonusShowingHelp[2] && 
     BonusPanels.GetCoutComplitet() >0 && 
     BonusPanels.GetCoutComplitet() != 99 && 
     BonusPanels.GetCoutUp() == 0 &&
     allLevelsComlited)
   { bonusShowingHelp[2] = true;
    Profile.SetBool(Profile.Keys.HelpBonusFirstShow3, true);
    helpController.SetIdElement = 17;
    EndHelpElement();
   }
    else if(!bonusShowingHelp[3] && 
     BonusPanels.GetCoutComplitet() == 75)
   { bonusShowingHelp[3] = true;
    Profile.SetBool(Profile.Keys.HelpBonusFirstShow4, true);
    helpController.SetIdElement = 21;
    EndHelpElement();
   }
   else if(!bonusShowingHelp[4] && 
     BonusPanels.GetCoutComplitet() == 99)
   { bonusShowingHelp[4] = true;
    Profile.SetBool(Profile.Keys.HelpBonusFirstShow5, true);
    helpController.SetIdElement = 26;
    EndHelpElement();
   }
   else if(!bonusShowingHelp[5] && helpShowButUp)
   { bonusShowingHelp[5] = true;
    Profile.SetBool(Profile.Keys.HelpBonusFirstShow6, true);
    helpController.SetIdElement = 31;
    EndHelpElement();
   }
 }

 public void Deactivate()
 { pause = startPause;
  ControllerInput.Clear();
  _this = null;
  activate = false;
  helpController.BlockClickOnJob = false;
  helpController.SetClickOnJob = false;
  helpController.SetJob(null);
  HelpController.WaitingClickOnJobs = Jobs.None;
 }

 public void EndHelpElement()
 {
  if(hideDialogOnEnd)
   UICharactersGame._this.HideDialog(facePos);
  if(hideFaceOnEnd)
   UICharactersGame._this.HideFace(facePos);

  // Deactivate must come before NextElement. In the reverse order it would wipe the settings that
  // the next step's Activate just wrote into the controller.
  Deactivate();
   
  helpController.NextElement();
 }

 public void Activate(HelpController hc)
 { activate = true;
  _this = this;

  helpController = hc;
  // Show toggles the controller's whole GameObject, so showGUI false deactivates it.
  helpController.Show = showGUI;
  helpController.BlockClickOnJob = blockClickOnJob;
  helpController.SetClickOnJob = clickOnJob;
  helpController.SetJob(job);
  HelpController.WaitingClickOnJobs = waitingClickOnJobs;

  if(face!=Faces.None)
   UICharactersGame._this.ShowFace(face, facePos);
  if(textTag!=string.Empty)
   UICharactersGame._this.ShowDialog(textTag, facePos);

  // These run after the show calls, so hideDialog and hideFace override a dialog or face shown
  // above in the same activation.
  if(hideDialog)
   UICharactersGame._this.HideDialog(facePos);
  if(hideFace)
   UICharactersGame._this.HideFace(facePos);
  if(facePos!= UICharactersPosition.None)
  { if(showButtonNext)
    UICharactersGame._this.ShowButtonNext(facePos);
    else 
    UICharactersGame._this.HideButtonNext(facePos);
  }
  if(showClickToStart)
  {
   GUILevelTimer.ActivateClickToStart();
  }
  if(skipClickToStart)
  {
   GUILevelTimer.SkipClickToStart();
  }

  if(allHideFace)
   UICharactersGame._this.HideAll();

  // Arrows from the previous step are hidden first. Entry i of arrowIn uses controller arrow i and
  // arrowAngle i, so both arrays need at least arrowIn.Length entries.
  helpController.ArrowsHide();
  for(int i=0; i<arrowIn.Length; i++)
  { helpController.arrow[i].SetArrowIn(arrowIn[i],
    arrowAngle[i],arrowMoveCeter,arrowOnGUI);
   // The second arrow is placed again with arrowMoveCeter2 when that offset is non-zero, which
   // replaces its first placement.
   if(i==1 && arrowMoveCeter2!= Vector3.zero)
   {
    helpController.arrow[i].SetArrowIn(arrowIn[i],
     arrowAngle[i],arrowMoveCeter2,arrowOnGUI);
   }
  }

  // Finishes at once when the level runs without a timer, and returns so that the later steps do
  // not act on the next element, which has already activated.
  if(skipIsNoTimer)
  { if(GUILevelTimer.IsGameModeNoTime ||
    !BalanceLevel._this.isTimer)
   { EndHelpElement();

     playFx = false;    
     return;
   }
  }
  // Zones listed in showBlockZoneClick are enabled and those in hideBlockZoneClick are disabled; a
  // zone in both lists ends up disabled.
  if(showBlockZoneClick!=null)
  { foreach(GameObject go in showBlockZoneClick)
    go.SetActive(true);
  }
  if(hideBlockZoneClick!=null)
  { foreach(GameObject go in hideBlockZoneClick)
    go.SetActive(false);
  }

  if(playFx)helpController.PlayFX();

  if(showMail!=null)
  { ControllerJobMail.ShowInHelp(showMail);
  }

  // The skip button is shown on every activation unless this step hides it.
  HelpSkipBut.Show = !hideScipButton;

  // With endInActivate the step ends right after its setup, so it acts as a one-shot action.
  if(endInActivate) EndHelpElement();

 }

 public static void Events(MGUIButton button)
 { if(_this!=null)
   { 
    }
 }

 /// <summary>
 /// Ends whichever step is active, and does nothing when no step is active.
 /// </summary>
 public static void EventEndHelpElement()
 { if(_this!=null)
   _this.EndHelpElement();
 }

 public void ClickButton()
 { if(activate)
   { if(cClickOnCenter>0)cClickOnCenter--;
    if(cClickOnCenter<= 0)
     EndHelpElement();
   }
 }

}
