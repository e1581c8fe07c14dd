using UnityEngine;

//
//  Scene component of the Eve pulse row: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dEveRowPulsePro : MonoBehaviour
{
    private syvelinGui3dEveRowPulseProController _controller = new syvelinGui3dEveRowPulseProController();

    public syvelinIGui3dEveRowPulseProController syvelinController { get { return _controller; } }

    private void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
    }
    private void OnDestroy() { _controller.onDestroy(); }
}
