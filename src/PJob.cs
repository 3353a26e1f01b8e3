using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drag and click handlers that only write to the log.
/// </summary>
public class PJob : MonoBehaviour, IDragHandler
{
	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    public void OnJob()
    {
        Debug.Log("!!!");
    }
    public void OnDrag(PointerEventData eventData)
    {
        Debug.Log("!!!");
    }
}
