using UnityEngine;

//
//  Scene component of the window: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dWindowPro : MonoBehaviour
{
	private syvelinGui3dWindowProController _controller = new syvelinGui3dWindowProController();

	public syvelinIGui3dWindowProController syvelinController { get { return _controller; } }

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
