using UnityEngine;

//
//  Scene component of the Eve scenario row: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dEveRowScenarioPro : MonoBehaviour
{
    private syvelinGui3dEveRowScenarioProController _controller = new syvelinGui3dEveRowScenarioProController();

    public syvelinIGui3dEveRowScenarioProController syvelinController { get { return _controller; } }

    private void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
    }
    private void OnDestroy() { _controller.onDestroy(); }
}
