/*
 * Exposes the FXGoodsAdd prefab through a static reference that is set in Awake and cleared on
 * destroy.
 */
using UnityEngine;

public class ControllerGamePref : MonoBehaviour {

    public GameObject prefFXGoodsAdd;

    public static ControllerGamePref _this;

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }
}
