using UnityEngine;

//
//  Scene component of the login: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dLoginPro : MonoBehaviour
{
	private syvelinGui3dLoginProController _controller = new syvelinGui3dLoginProController();

	public syvelinIGui3dLoginProController syvelinController { get { return _controller; } }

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
