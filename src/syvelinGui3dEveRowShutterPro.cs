/**
  * Use this component as a custom component for the Prefab syvelinGui3d EveRow Shutter. 
  * 
  * When creating the object use the functions syvelinGui3dEveRowShutterProController.onAwake and onDestroy on the 
  * unity script functions Awake and OnDestroy to correctly initialize the component.
 */
using UnityEngine;

public class syvelinGui3dEveRowShutterPro : MonoBehaviour 
{
	private syvelinGui3dEveRowShutterProController _controller = new syvelinGui3dEveRowShutterProController();
	public syvelinIGui3dEveRowShutterProController syvelinController
	{
		get
		{
			return(_controller);
		}
	}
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
