/*
 * Scene component that creates a pop-up pro controller, exposes it through the Eve pop-up
 * interface, starts it in Awake and forwards OnDestroy.
 */
using UnityEngine;

public class syvelinGui3dEvePopUpPro : MonoBehaviour
{
    private syvelinGui3dPopUpProController _controller = new syvelinGui3dPopUpProController();

    public syvelinIGui3dEvePopUpProController syvelinController
    {
        get { return _controller; }
    }

    private void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
    }

    private void OnDestroy()
    {
        _controller.onDestroy();
    }
}
