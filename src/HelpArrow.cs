/*
 * Places a help arrow on a target: SetArrowIn stores the target, a z rotation and an offset, and
 * hides the arrow for a null target. UpdatePosition maps the target through the main camera into
 * screen space, or uses it directly in GUI coordinates.
 */
using UnityEngine;

public class HelpArrow : MonoBehaviour {

 public Transform arrowTransform;

 Transform _transform;

 Transform pointIn;
 Vector3 moveV3 = new Vector3();
 bool guiPosition;

 void Awake()
 { useGUILayout = false;
  _transform = transform;
 }

 public void SetArrowIn(Transform tr, float a, Vector3 v3, bool guiPos)
 { guiPosition = guiPos;
  pointIn = tr;
  if(tr==null)
  { 
   Show = false; 
   return;
  }

  _transform.localEulerAngles = new Vector3(0,0,a);
  moveV3 = v3;
  Show = true;
  UpdatePosition();
 }

 public bool Show
 { set
   { gameObject.SetActive(value);
   }
 }

 public void UpdatePosition()
 { if(!guiPosition)
  _transform.position = 
   Camera.main.WorldToScreenPoint(pointIn.position + 
   moveV3);
  else _transform.position = 
   pointIn.position + moveV3;

  // GUI-space arrows are also shifted by -0.2 on z.
  if(guiPosition) //gui coord
  { _transform.position += new Vector3(0,0,-0.2f);
  }
 }

}
