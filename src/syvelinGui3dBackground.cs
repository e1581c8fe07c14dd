using UnityEngine;

//
//  Scene component of the background: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dBackground : MonoBehaviour
{
	private syvelinGui3dBackgroundController _controller = new syvelinGui3dBackgroundController();

	public syvelinIGui3dBackgroundController syvelinController { get { return _controller; } }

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
