using UnityEngine;

//
//  Scene component of the Eve chronothermostat: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dEveChronothermostatPro : MonoBehaviour
{
    private syvelinGui3dEveChronothermostatProController _controller = new syvelinGui3dEveChronothermostatProController();

    public syvelinIGui3dEveChronothermostatProController syvelinController { get { return _controller; } }

    private void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
    }
    private void OnDestroy() { _controller.onDestroy(); }
}
