using UnityEngine;

//
//  Scene component of the shared login2 item view: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dLogin2ItemView : MonoBehaviour
{
	private syvelinGui3dLogin2ItemViewController _controller = new syvelinGui3dLogin2ItemViewController();

	public syvelinIGui3dLogin2ItemViewController syvelinController { get { return _controller; } }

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
