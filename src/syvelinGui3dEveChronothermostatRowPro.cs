using UnityEngine;

//
//  Scene component of the Eve chronothermostat row: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dEveChronothermostatRowPro : MonoBehaviour
{
    private syvelinGui3dEveChronothermostatRowProController _controller = new syvelinGui3dEveChronothermostatRowProController();

    public syvelinIGui3dEveChronothermostatRowProController syvelinController { get { return _controller; } }

    private void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
    }
    private void OnDestroy() { _controller.onDestroy(); }
}
