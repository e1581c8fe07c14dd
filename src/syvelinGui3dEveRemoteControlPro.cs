/*
 * Unity component that owns a remote-control controller, starts it in Awake with itself as
 * behaviour, and shuts it down in OnDestroy.
 */
using UnityEngine;

public class syvelinGui3dEveRemoteControlPro : MonoBehaviour
{
    syvelinGui3dEveRemoteControlProController _controller = new syvelinGui3dEveRemoteControlProController();
    public syvelinIGui3dEveRemoteControlProController syvelinController { get { return _controller; } }

    void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
    }

    void OnDestroy()
    {
        _controller.onDestroy();
    }
}
