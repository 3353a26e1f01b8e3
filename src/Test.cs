using UnityEngine;

/// <summary>
/// Pressing B toggles this object's activity.
/// </summary>
public class Test : MonoBehaviour
{
    bool bb = true;
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            // Once inactive, Update no longer runs, so B cannot turn it back on from here.
            this.gameObject.SetActive(bb = !bb);
        }
	}
}
