/*
 * Shows a progress bar at a worker's ground position. Activate resets the bar to zero width,
 * SetSize sets a target width, and Update eases the bar's x scale toward that target while active.
 */
using UnityEngine;

public class GUITimerWork : MonoBehaviour {

 public Renderer[] renders;
 public Transform line;
 
 bool activate;
 float sizeX;
 
 public void Activate(Worker worker)
 { Vector3 wPos = new Vector3();
  if(worker!=null) wPos = worker.transform.position;
  Show = true;
  activate = true;
  sizeX = 0;
  SetSize(0);
  if (worker != null)
   transform.position = new Vector3(wPos.x,0,wPos.z);
  line.localScale = new Vector3(0,1,1);
 }

 public void SetSize(float size)
 { sizeX = size;
 }

 void Update()
 { if(activate)
   { line.localScale = new 
    Vector3(Mathf.Lerp(line.localScale.x,sizeX,3*
    Time.deltaTime),1,1);
   }
 }

 public bool Show //renderer
 { set
   { foreach(Renderer r in renders)
    r.enabled = value;
    // Hiding clears activate, but showing does not set it, so only Activate restarts the easing.
    if(!value)activate = value;
   }
 }
}
