/*
 * Unity component that hands Awake and OnDestroy to a syvelinGui3dEveRGBRowProController and
 * exposes it through its interface, with OnGUI layout turned off.
 */
using UnityEngine;

public class syvelinGui3dEveRGBRowPro : MonoBehaviour
{
    private syvelinGui3dEveRGBRowProController _controller = new syvelinGui3dEveRGBRowProController();

    public syvelinIGui3dEveRGBRowProController syvelinController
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
