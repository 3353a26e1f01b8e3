/*
 * Keeps its GameObject alive across scene loads from Start onward.
 */
using UnityEngine;

public class NoDestroy : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
