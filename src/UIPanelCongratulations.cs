/*
 * End-of-level score panel. Start localizes the labels, notifies rent and music, reads the
 * previous best score, saves the level data and shows the panel. Showing loads six score targets,
 * then Update counts each displayed number up toward its target. Outside easy mode, when the level
 * timer is not in its red zone, an "excellent" star shrinks in and the panel pulses. Click hides
 * the panel and loads the next level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelCongratulations : UIPanel {

 public Text[] numbers;
 public AudioClip clipShock;
 public GameObject fxConfit;

 public Image starImage;
 public RectTransform starTransform;
 public Image starRender;
 public GameObject prefFxFireworksOnScreen;

 /// <summary>
 /// The panel's resting scale, which the shock pulse eases back to.
 /// </summary>
 Vector3 starStartSizePan;
 bool starShow;
 bool shock;
 /// <summary>
 /// The star animation starts only after this reaches 1 second.
 /// </summary>
 float timerShowStar;

 public RectTransform rectPanel;
 
 /*
  texts[ 0 ] - good job
  texts[ 1 ] - your score :
  texts[ 2 ] - resourees bonus
  texts[ 3 ] - speed bonus
  texts[ 4 ] - remain time bonus
  texts[ 5 ] - level totall
  texts[ 6 ] - game  totall
  texts[ 7 ] - hingh score
  texts[ 8 ] - congratilation
  texts[ 9 ] - continue
 */
 public Text[] texts;

 bool easyMode;
 bool activate;

 public Image foneExelent;

 GameObject confit;

 /// <summary>
 /// Best score before this level's data is saved, so IsLevelRecord compares against the old value.
 /// </summary>
 int oldScore;

 string txtGoogJob;
 string txtExcellentJob;

 protected override void Start()
 { base.Start();

  txtGoogJob = Localization.GetText("GOOD-JOB");
  txtExcellentJob = Localization.GetText("EXCELLENT-JOB");
  texts[0].text = txtGoogJob;
  texts[1].text = Localization.GetText("YOUR-SCORE");
  texts[2].text = Localization.GetText("RESOURCES-BONUS");
  texts[3].text = Localization.GetText("SPEED-BONUS");
  texts[4].text = Localization.GetText("REMAINING-TIME-BONUS");
  texts[5].text = Localization.GetText("LEVEL-TOTAL");
  texts[6].text = Localization.GetText("GAME-TOTAL");
  texts[7].text = Localization.GetText("HIGH-SCORE-FOR-THIS-LEVEL");
  texts[8].text = Localization.GetText("CONGRATULATIONS");
  texts[9].text = Localization.GetText("CONTINUE");

  ControllerRent._this.FinishedLevel();

  ControllerMusic.Win();

  starStartSizePan = rectPanel.localScale;
  // The star starts at twice its size and shrinks down to 1.
  starTransform.localScale = starTransform.localScale * 2;
  starRender.enabled = false;

  oldScore = Scores.GetScoresOnLevel(Scenes.GetNomberLevel());
  Scenes.SaveDataLevel();

  Show();
 }
 


 /// <summary>
 /// The target and the displayed value for each number slot; index i drives numbers[i].
 /// </summary>
 float[] numberTo = new float[6];
 float[] numberTic = new float[6];

 public void Click()
 { Hide();
  Scenes.NextLevelScene();
 }

 protected override void Update()
 { if(activate)
   { for(int i=0; i< numberTo.Length; i++)
    { if(easyMode && i>=2 && i<=3)
     continue;
     if(numberTic[i] < numberTo[i])
     { numberTic[i] = Mathf.Lerp(numberTic[i],numberTo[i],3*Time.deltaTime);
      numbers[i].text = Mathf.RoundToInt(numberTic[i]).ToString();
     }
    }

    if(starShow)
    { if((timerShowStar += Time.deltaTime)>= 1f)
      { if(starTransform.localScale.x >1)
       {  if(!starRender.enabled)starRender.enabled = true;
          // Shrinks 5 units per second, so going from scale 2 to 1 takes about 0.2 seconds, and
          // Shock fires once when x reaches 1.
          float c = 5*Time.deltaTime;
          starTransform.localScale-=new 
          Vector3(c,c,c);
          if(starTransform.localScale.x <= 1)
          { Shock();
          }
       }
       // After the shock the panel eases back to its resting scale at 2*deltaTime per frame.
       if(shock)
        rectPanel.localScale = Vector3.Lerp(rectPanel.localScale,starStartSizePan,2*
         Time.deltaTime);
      }
    }
   }

   base.Update(); 
 }
 void Shock()
 { Sound.Play(clipShock);
  shock = true;
  starImage.enabled =  true;
  // Shrinks the panel by 0.1 on each axis; Update then eases it back, which makes the pulse.
  rectPanel.localScale= starStartSizePan - new Vector3(0.1f,0.1f,0.1f);
 }

 bool ShowPan
 { set { 
  activate = value;

  if(value)
   ScanScores();
  else CleraScores();

  // Hiding empties the numbers and showing resets them to "0" before they count up.
  if(!value)
  { foreach(Text t in numbers)
  { t.text = string.Empty;
 }
  } else 
  { foreach(Text t in numbers)
  { t.text = "0";
  }
  }

  if(value && easyMode)
  {
   EasyMode();
   texts[0].text = txtGoogJob;
  }

  foneExelent.enabled = false;
  // The "excellent" title, background and fireworks appear only outside easy mode when the level
  // timer is not in its red zone.
  if(value && !easyMode && !GUILevelTimer.GetRedZone())
  { starShow = true;
   texts[0].text =  txtExcellentJob;
   foneExelent.enabled = true;
   Instantiate(prefFxFireworksOnScreen);
  }
  // The record label is hidden first and shown again only for a new record.
  texts[7].gameObject.SetActive(false);
  if(value)
  { 
   if(Scores.IsLevelRecord(oldScore))
    texts[7].gameObject.SetActive(true); 
  }

  if(value)
   confit = Instantiate(fxConfit);
  else if(confit!=null) Destroy(confit);
  }
 }
 public override void Show()
 {  // Read here: the loader shows the panel before its Start runs.
  easyMode = Profile.GetBool(Profile.Keys.GameModeNoTime);
  ShowPan = true;
  base.Show();
 }
 protected override void Hide()
 { ShowPan = false;
  base.Hide();
 }


 void CleraScores()
 { for(int i=0; i<numberTo.Length; i++)
   { numberTo[i]=0; numberTic[i]=0;
   }
 }

 void ScanScores()
 { numberTo[0] = Scores.GetScores(ScoresType.Level);
  numberTo[1] = Scores.GetScores(ScoresType.FreeGoods);
  numberTo[2] = Scores.GetScores(ScoresType.FastGame);
  numberTo[3] = Scores.GetScores(ScoresType.FreeTime);
  // Slot 4 uses the no-time score calculation in easy mode.
  if(!easyMode)
  numberTo[4] = Scores.GetScores(ScoresType.NewCalcLevel);
  else numberTo[4] = Scores.GetScores(ScoresType.NewCalcLevelNoTime);
  numberTo[5] = Scores.GetScores(ScoresType.Global);
  for(int i=0; i<numberTo.Length; i++)
  { numbers[i].text = Mathf.RoundToInt(numberTic[i]).ToString();
  }

 }

 /// <summary>
 /// Hides labels 3 and 4, the record label and number slots 2 and 3.
 /// </summary>
 void EasyMode()
 { texts[3].gameObject.SetActive(false);
  texts[4].gameObject.SetActive(false);
  texts[7].gameObject.SetActive(false);
  numbers[2].gameObject.SetActive(false);
  numbers[3].gameObject.SetActive(false);
 }

}
