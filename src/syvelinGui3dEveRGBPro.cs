/*
 * Unity component that hands Awake and OnDestroy to a color wheel picker controller, exposes it
 * through its interface and turns off OnGUI layout.
 */
using UnityEngine;

public class syvelinGui3dEveRGBPro : MonoBehaviour
{
    private syvelinGui3dEveRGBProController _controller = new syvelinGui3dEveRGBProController();

    public syvelinIGui3dEveRGBProController syvelinController
    {
        get
        {
            return _controller;
        }
    }

    void Awake()
    {
        this.useGUILayout = false;
        this._controller.onAwake(this);
    }

    void OnDestroy()
    {
        this._controller.onDestroy();
    }
}
