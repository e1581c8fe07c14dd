/*
 * Unity component that owns a loader controller, exposes it through its interface, and forwards
 * Awake and OnDestroy to the controller's onAwake and onDestroy, so the controller lives and dies
 * with the GameObject.
 */
using syvelin.Unity.Gui;
using UnityEngine;

/// Unity component
public class syvelinGui3dEveLoaderPro : MonoBehaviour
{
    /*********/
    /* field */
    /*********/
    private syvelinGui3dEveLoaderProController _controller = new syvelinGui3dEveLoaderProController();

    /****************/
    /* Button class */
    /****************/
    public syvelinIGui3dEveLoaderProController syvelinController
    {
        get { return _controller; }
    }

    /******************/
    /* Event Function */
    /******************/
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
