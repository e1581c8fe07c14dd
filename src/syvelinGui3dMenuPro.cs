using UnityEngine;

//
//  Scene component of the menu: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dMenuPro : MonoBehaviour
{
	private syvelinGui3dMenuProController _controller = new syvelinGui3dMenuProController();

	public syvelinIGui3dMenuProController syvelinController { get { return _controller; } }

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
