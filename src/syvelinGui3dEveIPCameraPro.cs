using UnityEngine;

//
//  Scene component of the Eve IP camera: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dEveIPCameraPro : MonoBehaviour
{
    private syvelinGui3dEveIPCameraProController _controller = new syvelinGui3dEveIPCameraProController();

    public syvelinIGui3dEveIPCameraProController syvelinController { get { return _controller; } }

    private void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
    }
    private void OnDestroy() { _controller.onDestroy(); }
}
