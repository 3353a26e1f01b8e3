/*
 * Spawns effect prefabs at a world position through a static Add, which uses the listPref entry
 * whose index equals the FxType's integer value and needs the instance set in Awake.
 */
using UnityEngine;

public class ControllerFx : MonoBehaviour 
{
    public FxType[] listType;
    public GameObject[] listPref;

    private static ControllerFx _this;

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

    public static void Add(FxType t, Vector3 pos)
    {
        Instantiate(_this.listPref[(int)t], pos, default(Quaternion));
    }
}
