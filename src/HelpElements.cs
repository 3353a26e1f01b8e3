/*
 * Holds the tutorial steps in order behind a static instance that HelpController reads at Start.
 */
using UnityEngine;

public class HelpElements : MonoBehaviour {

 public HelpElement[] elements;
 public static HelpElements _this;

 void Awake()
 { _this = this;
 }
 void OnDestroy()
 { _this = null;
 }

 public static void Remove()
 { if(_this!=null)
   Destroy(_this.gameObject);
 }
}
