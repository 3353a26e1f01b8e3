/*
 * Tutorial skip button. Start localizes its label and shows it only while a tutorial is active. A
 * click skips the tutorial, and hover state is passed on so the click does not also advance a
 * step.
 */
using UnityEngine;

public class HelpSkipBut : MonoBehaviour {

 static HelpSkipBut _this;

 public UnityEngine.UI.Text text;

 void Awake()
 { _this = this;
 }

 void OnDestroy()
 { _this = null;
 }

 void Start()
 { text.text = Localization.GetText("SKIP");
  Show = HelpController.Activate();
 }

 public void SkipHelp()
 { HelpController.Skip();
  Show = false;
 }

 public void CursorOnBut(bool f)
 { HelpController.CursorOnSkipBut(f);
 }

 public static bool Show
 { set
   { if(_this!=null)
    _this.gameObject.SetActive(value);
   }
 }

 public static void Hide()
 { if(_this!=null)
    Show = false;
 }
}
