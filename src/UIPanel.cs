/*
 * Base for UI panels. Show activates the panel and restarts its animator, and Hide deactivates it.
 * One static flag, shared by all panels, reports whether a panel is showing; Hide clears it unless
 * openOldPanel reopens the previous panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel : MonoBehaviour {

 static bool showing;
 public int paramID;
 public bool openOldPanel;
 public Animator anim;

 protected virtual void Awake()
 { useGUILayout = false; 

 }

 protected virtual void Start () {
 }
	
	protected virtual void Update () {
  
 }

 protected virtual void Hide()
 { if(openOldPanel) UIPanelLoader.OpenOldPanel();
  else
   showing = false;
  gameObject.SetActive(false);
 }
 
 public virtual void Show()
 { showing = true;
  gameObject.SetActive(true);
  if(anim!=null)anim.Play(0);
 }

 public static bool IsShow
 { get {   return showing; }
 }

}
