/*
 * Scene component for the switch row: it creates its controller up front, starts it from Awake
 * with itself as host, and forwards OnDestroy.
 */
using UnityEngine;

public class syvelinGui3dEveRowSwitchPro : MonoBehaviour
{
    //Eve RowSwitch
    private syvelinGui3dEveRowSwitchProController _controller = new syvelinGui3dEveRowSwitchProController();

    public syvelinIGui3dEveRowSwitchProController syvelinController { get { return _controller; } }

    //Behaviour Functions
    private void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
    }
    private void OnDestroy() { _controller.onDestroy(); }
}
