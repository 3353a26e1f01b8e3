/*
 * Destroys the game object it is attached to whenever a caller invokes End.
 */
using UnityEngine;

public class ArrowPointer : MonoBehaviour 
{
    public void End()
    {
        Destroy(gameObject);
    }
}
