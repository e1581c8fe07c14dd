using UnityEngine;

//
//  Scene component of the title bar: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dTitleBarPro : MonoBehaviour
{
	private syvelinGui3dTitleBarProController _controller = new syvelinGui3dTitleBarProController();

	public syvelinIGui3dTitleBarProController syvelinController { get { return _controller; } }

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
