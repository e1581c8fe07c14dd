/*
 * Unity component that creates a chronothermostat slider controller, wakes it with this host with
 * the OnGUI layout pass off, and tears it down on destroy.
 */
using UnityEngine;
using syvelin.core.Extensions;

public class syvelinGui3dEveChronothermostatSliderPro : MonoBehaviour
{
    syvelinGui3dEveChronothermostatSliderProController _controller = new syvelinGui3dEveChronothermostatSliderProController();

    public syvelinIGui3dEveChronothermostatSliderProController syvelinController => _controller;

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
