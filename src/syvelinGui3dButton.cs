using UnityEngine;

//
//  Scene component of the older button: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dButton : MonoBehaviour
{
	private syvelinGui3dButtonController _controller = new syvelinGui3dButtonController();

	public syvelinIGui3dButtonController syvelinController { get { return _controller; } }

	void Awake()
	{
		useGUILayout = false;
		_controller.onAwake(gameObject);
	}

	void OnDestroy()
	{
		_controller.onDestroy();
	}
}
