/*
 * Runs the tutorial as an ordered list of HelpElement steps, which Start reads from HelpElements.
 * NextElement activates the step at idElement and then increments it, and destroys the controller
 * when the list runs out. The active step writes its job-click settings into this controller, and
 * the static accessors expose them only while a controller exists and is active. The static
 * activate flag is set in Awake and cleared on skip, completion and OnDestroy. Skipping ends the
 * current step, applies the skip options and destroys the object.
 */
using UnityEngine;

public class HelpController : MonoBehaviour {
 
 public HelpArrow[] arrow;
 public AudioClip fxClip;
 public bool showClickToStartOnSkip = true;
 public GameObject blockZoneClick;
 public bool showRentOnSkip;
 public bool showMailOnSkip;
 public bool skipShowClickToStartOnSkip;
 //MGUI
 int idElement;
 MGUIButton clickOnlyInButton;
 MGUIButton skipHelp;

 HelpElement[] elements;
 
 public static HelpController _this;
 /// <summary>
 /// Static, so the skip button and other code can ask whether a tutorial is running without holding
 /// a reference.
 /// </summary>
 static bool activate = false;
 bool cursorOnSkipBut;

 //edit job
 bool blockClickOnJob; //HelpElement
 bool clickOnJob; //HelpElement
 Job job; //HelpElement
 Jobs waitingClickOnJobs; //HelpElement

 void Awake()
 { _this = this;
  activate = true;
 }

 void OnDestroy()
 { _this = null;
  activate = false;
 }

 void Start () 
 { Show = false;
  if(HelpElements._this!=null)
  { elements = HelpElements._this.elements;
   NextElement();
  }
 }

 void SkipHelp(MGUIButton b)
 { if(!activate)return;
  // idElement was incremented when the step was activated, so the running step sits at
  // idElement-1; at 0 no step has started.
  if(idElement-1 >= 0)
  { elements[idElement-1].Deactivate();
  }
  if(showRentOnSkip)
   ControllerRent._this.ActivateRent();
  if(showMailOnSkip)
   ControllerJobMail.HelpModeOff();
  if(skipShowClickToStartOnSkip)
  {
   GUILevelTimer.SkipClickToStart();
  }
  if (showClickToStartOnSkip)
  {
   GUILevelTimer.ActivateClickToStart();
  }
  UICharactersGame._this.HideAll();
  if(blockZoneClick!=null)blockZoneClick.SetActive(false);
  activate = false;
  Destroy(gameObject);
 }

 public static void CursorOnSkipBut(bool f)
 { _this.cursorOnSkipBut = f;
 }

 public static bool GetCurrsorOnSkipBut
 { get
   { return _this.cursorOnSkipBut;
   }
 }

 
 public static void Skip()
 { _this.SkipHelp(null);
 }

 public bool Show
 { set
   { gameObject.SetActive(value);
   }
 }

 public void ArrowsHide()
 { for(int i=0; i<arrow.Length; i++)
   { arrow[i].Show = false;
   }
 } 

 public bool BlockClickOnJob
{ get { return blockClickOnJob; }
 set { blockClickOnJob = value;}
}
 public void SetJob(Job j)
 { job = j;
 }
 public bool SetClickOnJob
 { set { clickOnJob = value;}
 }

 /// <summary>
 /// A step may set SetIdElement first to redirect the jump; for example, SetIdElement = 4 makes
 /// this call activate elements[4].
 /// </summary>
 public void NextElement()
 { if(idElement < elements.Length)
   { elements[idElement++].Activate(this);
   } else //complite
   { HelpSkipBut.Hide();
    activate = false;
    Destroy(gameObject);
   }
 }
 public int SetIdElement
 {
  set { idElement = value; }
 }
 public HelpElement GetElement
 { get
   { if(activate)return elements[idElement];
    else return null;
   }
 }

 public void PlayFX()
 { Sound.Play(fxClip);
 }

 public static bool Activate()
 { return activate;
 }

 /// <summary>
 /// All three must hold: a controller exists, it is active, and the current step blocks job clicks.
 /// </summary>
 public static bool IsBlockClickOnJob()
 { if(_this!=null && activate && _this.blockClickOnJob)
    return true;
   return false;

 }
 public static Job ClickOnJob()
 { if(_this!=null && activate && _this.clickOnJob)
    return _this.job;
   else return null;
 }
 /// <summary>
 /// With no controller, reads give Jobs.None and writes are dropped.
 /// </summary>
 public static Jobs WaitingClickOnJobs
 { get
   { if(_this!=null)return _this.waitingClickOnJobs;
    return Jobs.None;
   }
   set
   { if(_this!=null)
     _this.waitingClickOnJobs = value;
   }
 }
}
