using UnityEngine;

//
//  Scene component of the event: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dEventPro : MonoBehaviour
{
	private syvelinGui3dEventProController _controller = new syvelinGui3dEventProController();

	public syvelinIGui3dEventProController syvelinController { get { return _controller; } }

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
