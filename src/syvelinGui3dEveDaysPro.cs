/*
 * Unity host for a days controller: wakes it in Awake with GUI layout off, destroys it in
 * OnDestroy, and exposes it through its interface.
 */
using UnityEngine;
using syvelin.core.Extensions;

public class syvelinGui3dEveDaysPro : MonoBehaviour
{
    syvelinGui3dEveDaysProController _controller = new syvelinGui3dEveDaysProController();

    public syvelinIGui3dEveDaysProController syvelinController => _controller;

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
